/*
 * Holds the client's shared names and numbers: asset bundle folder segments; prefab, sprite,
 * texture, sound, animation, layer, method, game object and transform names; and small enums and
 * int constants that put local names on values from the game tables (H_ITEM_TYPE, H_ADVENTURE,
 * H_BLOCK and others). Nearly every member is a const or an enum, so most of it holds no state and
 * needs no call order. The exceptions are a handful of static string fields and the static Vector3
 * BUTTON_TWEENSCALEVALUE, which any code may reassign. AssetBundlePathes builds folder paths from
 * its segment constants with Utility.CombinePath, and each deeper property reuses the one above it
 * and lowercases the result. StreamingAssetPaths builds paths the same way but keeps their case.
 * GetFxAssetNameFromEffectKind is the only method, and it turns three effect kind numbers into fx
 * asset names declared later in the class.
 */
using System;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// Because the class is static, it cannot be instantiated, and its members are reached as
	/// Global.Name or through a nested class such as Global.AssetBundlePathes.Name. The compiler
	/// copies const values into the code that reads them, so a change to a const value reaches its
	/// users only when they are rebuilt.
	/// </summary>
	public static class Global
	{
		/// <summary>
		/// The cap is an exact multiple of the step (160 × 5 = 800). Repeated steps that start from
		/// any multiple of 5 therefore meet the cap exactly and never pass it.
		/// </summary>
		public const int INNER_ADVENTURE_DIRECT_INCREASE_VALUE = 5;
		public const int INNER_ADVENTURE_DIRECT_MAX_VALUE = 800;

		/// <summary>
		/// Both high-grade thresholds are 4, the same number as GradeIdx.S. A comparison against
		/// them is purely numeric, so renumbering GradeIdx would not move these thresholds.
		/// </summary>
		public const int INNER_CHARACTER_HIGH_GRADE = 4;
		public const int INNER_OOPATRS_HIGH_GRADE = 4;

		//인게임 주사위 제어 증가 
		public const int INNER_STAT_DICE_CONTROLLER_UP = 100;
		/// <summary>
		/// The six dice stat constants all hold 100, and the six character stat constants below all
		/// hold 120. Each one is a separate const, so changing one value leaves the others in its
		/// group as they are.
		/// </summary>
		public const int INNER_STAT_DICE_SALARY_UP = 100; //주사위 연봉뻥튀기
		public const int INNER_STAT_DICE_GOLD_BONUS_UP = 100;
		public const int INNER_STAT_DICE_LOAN_BONUS_UP = 100; //대출금액수정
		public const int INNER_STAT_DICE_ISLAND_ESCAPE_UP = 100; //무인도 탈출확률
		public const int INNER_STAT_DICE_DOUBLE_UP = 100; //도블하게되는확률

		public const int INNER_STAT_CHARACTER_START_EVENT_UP = 120;
		public const int INNER_STAT_CHARACTER_DICE_CONTROLL_UP = 120; //주사위조작률
		public const int INNER_STAT_CHARACTER_START_MONEY_UP = 120;
		public const int INNER_STAT_CHARACTER_BUILD_COST_DC = 120;
		public const int INNER_STAT_CHARACTER_TOLLCOSE_DC = 120; //통행료할인률
		public const int INNER_STAT_CHARACTER_TAKEOVER_DC = 120;

		/// <summary>
		/// Holds one reward as three int auto-properties with public setters and no checks. An
		/// instance made with new RewardItems() has ItemType, ItemIdx and ItemCount all 0 until
		/// they are set.
		/// </summary>
		public class RewardItems
		{
			public int ItemType { get; set; }
			public int ItemIdx { get; set; }
			public int ItemCount { get; set; }
		}

		#region Constants
		/// <summary>
		/// Holds animation state keys as text. Idle here holds the same "idle" as the top-level
		/// AnimationKey_Idle, so either constant matches the same state.
		/// </summary>
		public static class AnimationKies
		{
			public const string BoardObjectColumbiastIdle = "board_obj_columbiast_idle";
			public const string BoardObjectSignIdle = "board_object_sign_idle";
			public const string ConstructionZoneBuild = "construction_zone_build";
			public const string ConstructionZoneDemolition = "construction_zone_demolition";
			/// <summary>
			/// Takes one format argument. For example, string.Format(Dice3DFormat, 5) gives
			/// "dice3d_5".
			/// </summary>
			public const string Dice3DFormat = "dice3d_{0}";
			public const string Idle = "idle";
			public const string Happy = "happy";
			public const string Sad = "sad";
			public const string GameUIResultChestWaiting = "gameui_result_chest_waiting";
		}

		/// <summary>
		/// The five goods codes run consecutively from 100001 to 100005. Shop_TYPE_GOLD and
		/// Shop_TYPE_ITEM below form a separate set (1 and 2), so comparing a value from one set
		/// with a member of the other never matches.
		/// </summary>
		public const int Shop_GOODS_TYPE_GEM = 100001;
		public const int Shop_GOODS_TYPE_GOLD = 100002;
		public const int Shop_GOODS_TYPE_BALLOON = 100003;
		public const int Shop_GOODS_TYPE_CASH = 100004;
		public const int Shop_GOODS_TYPE_KEY = 100005;
		public const int Shop_TYPE_GOLD = 1;
		public const int Shop_TYPE_ITEM = 2;

		/// <summary>
		/// Maps an effect kind number to an fx asset name with an exact switch. The values 10, 16
		/// and 14 each return one of the Fx_ constants declared further down. Every other value,
		/// including 0 and negatives, falls to default. For example, 14 returns "fx_capital_up".
		/// Reading those constants before their declaration works because C# resolves const fields
		/// at compile time, not in textual order.
		/// </summary>
		public static string GetFxAssetNameFromEffectKind(int effectKind)
		{
			switch(effectKind)
			{
				case 10:
					return Fx_18_Support_Money;
				case 16:
					return Fx_Capital_Ravin;
				case 14:
					return Fx_Capital_Up;
				// Unmapped kinds get string.Empty rather than null, so a caller can use
				// string.IsNullOrEmpty or a length check to tell them apart from a named asset.
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// The Ballooning keys keep a capital B inside their text ("board_obj_Ballooning_...").
		/// Ordinary string comparison is case-sensitive, so that casing must be kept exactly.
		/// </summary>
		public const string AnimationKey_Board_Ani_0 = "board_ani_0"; public const string AnimationKey_Board_Obj_Ballooning_Respawn = "board_obj_Ballooning_respawn";
		public const string AnimationKey_Board_Obj_Ballooning_Idle = "board_obj_Ballooning_idle";
		public const string AnimationKey_Move = "move";
		public const string AnimationKey_Idle = "idle";
		public const string AnimationKey_Island_Idle = "island_idle";
		/// <summary>
		/// The seven move keys share the prefix "adventure_apace_columbia_move" and differ only in
		/// their final digit, 1 to 7. No key exists for 0 or 8.
		/// </summary>
		public const string AnimationKey_Adventure_Apace_Columbia_Idle = "adventure_apace_columbia_idle";
		public const string AnimationKey_Adventure_Apace_Columbia_Move1 = "adventure_apace_columbia_move1";
		public const string AnimationKey_Adventure_Apace_Columbia_Move2 = "adventure_apace_columbia_move2";
		public const string AnimationKey_Adventure_Apace_Columbia_Move3 = "adventure_apace_columbia_move3";
		public const string AnimationKey_Adventure_Apace_Columbia_Move4 = "adventure_apace_columbia_move4";
		public const string AnimationKey_Adventure_Apace_Columbia_Move5 = "adventure_apace_columbia_move5";
		public const string AnimationKey_Adventure_Apace_Columbia_Move6 = "adventure_apace_columbia_move6";
		public const string AnimationKey_Adventure_Apace_Columbia_Move7 = "adventure_apace_columbia_move7";

		/// <summary>
		/// The seven ColorKey strings carry the same names, in lowercase, as the seven non-None
		/// members of ePlayerColorCode. This class defines no mapping between the two.
		/// </summary>
		public const string ColorKey_Blue = "blue";
		public const string ColorKey_Green = "green";
		public const string ColorKey_Mint = "mint";
		public const string ColorKey_Navy = "navy";
		public const string ColorKey_Orange = "orange";
		public const string ColorKey_Red = "red";
		public const string ColorKey_Yellow = "yellow";

		/// <summary>
		/// These names differ in style (PascalCase against snake_case), so each must be used
		/// exactly as written.
		/// </summary>
		public const string Transform_ConstructSlot = "ConstructSlot";
		public const string Transform_Character_Position = "character_position";

		/// <summary>
		/// The consts are raw folder segments, and the static properties further down combine them
		/// into paths. Capitalised segments such as ChinaLicensed, Chinease, Korea, Language and
		/// ServiceTarget reach a path only through a property, where ToLower turns them into
		/// lowercase.
		/// </summary>
		public static class AssetBundlePathes
		{
			public const string BGM = "bgm";
			public const string Block = "block";
			public const string BlockBuilding = "blockbuilding";
			public const string BlockLandmark = "blocklandmark";
			public const string BlockObject = "blockobject";
			public const string BlockTexture = "blocktexture";
			public const string BookCoverIcon = "bookcovericon";
			public const string Character2D = "character2d";
			public const string Character3D = "character";
			public const string Challenge = "challenge";
			public const string Common = "common";
			public const string Dice = "dice";
			public const string Dice3D = "dice3d";
			public const string Effect = "effect";
			public const string IconCharacter = "charactericon";
			public const string IconCollabo = "collabo";
			public const string IconCostume = "costumeicon";
			public const string IconDice = "diceicon";
			public const string IconEvent = "eventicon";
			public const string IconGoldkey = "goldkeyicon";
			public const string IconHero = "heroicon";
			public const string IconItem = "itemicon";
			public const string IconLandmark = "landmarkicon";
			public const string IconOoparts = "opartsicon";
			public const string IconPvpMap = "pvpmapicon";
			public const string IconSkill = "skillicon";

			public const string Etc = "etc";
			public const string FX = "fx";
			public const string Game = "game";
			public const string Image = "image";
			public const string InGame = "ingame";
			public const string Gacha = "gacha";
			public const string Lobby = "lobby";
			public const string Locale = "locale";
			public const string Loading = "loading";
			public const string LoadingTip = "loadingtip";
			public const string Map = "map";
			public const string Material = "material";
			public const string Materials = "materials";
			public const string Scene = "scene";
			public const string OutGame = "outgame";
			public const string Popup = "popup";
			public const string Prefab = "prefab";
			public const string PvP = "pvp";
			public const string Render = "render";
			public const string Sound = "sound";
			public const string Statue = "statue";
			public const string Story = "story";
			public const string Text = "text";
			public const string Texture = "texture";
			public const string Title = "title";
			public const string TextureAtlas = "atlas";
			public const string Textures = "textures";
			public const string Theme = "theme";
			public const string Tutorial = "tutorial";
			public const string UI = "ui";
			public const string Voice = "voice";

			/// <summary>
			/// Read directly, these capitalised segments keep their capitals. They are lowercased
			/// only when they pass through one of the ServiceTarget properties.
			/// </summary>
			public const string ChinaLicensed = "ChinaLicensed";
			public const string ChinaNoLicensed = "ChinaNoLicensed";

			public const string Chinease = "Chinease";
			public const string Korea = "Korea";
			public const string Korean = "Korean";
			public const string English = "English";
			/// <summary>
			/// Inside AssetBundlePathes, the bare name Global resolves to this constant rather than
			/// to the enclosing Global class, because member lookup searches the nearest type
			/// first. The later properties write AssetBundlePathes.Global, which names this same
			/// constant.
			/// </summary>
			public const string Global = "Global";

			public const string Language = "Language";

			public const string ServiceTarget = "ServiceTarget";

			public const string Simplify = "Simplify";
			public const string Thailand = "Thailand";
			public const string Traditional = "Traditional";

			#region Sound and Effect
			/// <summary>
			/// Each property recomputes its path on every read: Utility.CombinePath joins the two
			/// segments and ToLower lowercases the result. Repeated reads therefore build new
			/// strings rather than returning a cached one. Here the segments "sound" and "bgm" are
			/// combined.
			/// </summary>
			public static string Sound_Bgm
			{
				get { return Utility.CombinePath(Sound, BGM).ToLower(); }
			}

			public static string Sound_Challenge
			{
				get { return Utility.CombinePath(Sound, Challenge).ToLower(); }
			}

			public static string Sound_Fx
			{
				get { return Utility.CombinePath(Sound, FX).ToLower(); }
			}

			public static string Sound_Voice
			{
				get { return Utility.CombinePath(Sound, Voice).ToLower(); }
			}

			/// <summary>
			/// Uses the Dice segment ("dice"), not Dice3D ("dice3d").
			/// </summary>
			public static string Effect_Dice
			{
				get { return Utility.CombinePath(Effect, Dice).ToLower(); }
			}
			#endregion

			#region Map
			/// <summary>
			/// The three map paths share the Map segment and differ only in the second segment:
			/// challenge, pvp (PvP lowercased) and story.
			/// </summary>
			public static string Map_Challenge
			{
				get { return Utility.CombinePath(Map, Challenge).ToLower(); }
			}

			public static string Map_PvP
			{
				get { return Utility.CombinePath(Map, PvP).ToLower(); }
			}

			public static string Map_Story
			{
				get { return Utility.CombinePath(Map, Story).ToLower(); }
			}
			#endregion

			#region Lobby
			public static string Lobby_Theme
			{
				get { return Utility.CombinePath(Lobby, Theme).ToLower(); }
			}
			#endregion

			#region TextureAtlas
			/// <summary>
			/// TextureAtlas holds "atlas", so these paths begin with atlas; InGame and OutGame end
			/// up as ingame and outgame.
			/// </summary>
			public static string TextureAtlas_InGame
			{
				get { return Utility.CombinePath(TextureAtlas, InGame).ToLower(); }
			}

			public static string TextureAtlas_OutGame
			{
				get { return Utility.CombinePath(TextureAtlas, OutGame).ToLower(); }
			}

			public static string TextureAtlas_Text
			{
				get { return Utility.CombinePath(TextureAtlas, Text).ToLower(); }
			}
			#endregion

			#region UI
			/// <summary>
			/// Every Ui_ property puts the UI segment ("ui") first, so a change to UI moves all of
			/// them together.
			/// </summary>
			public static string Ui_Common
			{
				get { return Utility.CombinePath(UI, Common).ToLower(); }
			}

			public static string Ui_IconBookCover
			{
				get { return Utility.CombinePath(UI, BookCoverIcon).ToLower(); }
			}

			public static string Ui_IconEvent
			{
				get { return Utility.CombinePath(UI, IconEvent).ToLower(); }
			}

			public static string Ui_IconItem
			{
				get { return Utility.CombinePath(UI, IconItem).ToLower(); }
			}

			public static string Ui_IconCharacter
			{
				get { return Utility.CombinePath(UI, IconCharacter).ToLower(); }
			}

			public static string Ui_IconCollabo
			{
				get { return Utility.CombinePath(UI, IconCollabo).ToLower(); }
			}

			public static string Ui_IconCostume
			{
				get { return Utility.CombinePath(UI, IconCostume).ToLower(); }
			}

			public static string Ui_IconDice
			{
				get { return Utility.CombinePath(UI, IconDice).ToLower(); }
			}

			public static string Ui_IconGoldkey
			{
				get { return Utility.CombinePath(UI, IconGoldkey).ToLower(); }
			}

			public static string Ui_IconHero
			{
				get { return Utility.CombinePath(UI, IconHero).ToLower(); }
			}

			public static string Ui_IconLandmark
			{
				get { return Utility.CombinePath(UI, IconLandmark).ToLower(); }
			}

			public static string Ui_Icon_Ooparts
			{
				get { return Utility.CombinePath(UI, IconOoparts).ToLower(); }
			}

			public static string Ui_IconPvpMap
			{
				get { return Utility.CombinePath(UI, IconPvpMap).ToLower(); }
			}

			public static string Ui_IconSkill
			{
				get { return Utility.CombinePath(UI, IconSkill).ToLower(); }
			}

			/// <summary>
			/// Serves as the base for the Ui_Prefab_ properties below, which pass it back into
			/// CombinePath as their first segment. One read of Ui_Prefab_Game therefore runs
			/// CombinePath twice and ToLower twice.
			/// </summary>
			public static string Ui_Prefab
			{
				get { return Utility.CombinePath(UI, Prefab).ToLower(); }
			}

			public static string Ui_Prefab_Game
			{
				get { return Utility.CombinePath(Ui_Prefab, Game).ToLower(); }
			}

			public static string Ui_Prefab_Etc
			{
				get { return Utility.CombinePath(Ui_Prefab, Etc).ToLower(); }
			}

			public static string Ui_Prefab_Gacha
			{
				get { return Utility.CombinePath(Ui_Prefab, Gacha).ToLower(); }
			}

			public static string Ui_Prefab_Lobby
			{
				get { return Utility.CombinePath(Ui_Prefab, Lobby).ToLower(); }
			}

			public static string Ui_Prefab_Popup
			{
				get { return Utility.CombinePath(Ui_Prefab, Popup).ToLower(); }
			}

			public static string Ui_Prefab_Title
			{
				get { return Utility.CombinePath(Ui_Prefab, Title).ToLower(); }
			}

			public static string Ui_Prefab_Tutorial
			{
				get { return Utility.CombinePath(Ui_Prefab, Tutorial).ToLower(); }
			}

			public static string Ui_Render
			{
				get { return Utility.CombinePath(UI, Render).ToLower(); }
			}

			public static string Ui_Texture
			{
				get { return Utility.CombinePath(UI, Texture).ToLower(); }
			}

			/// <summary>
			/// Goes three levels deep: UI, then Texture ("texture", singular, not Textures), then
			/// Common.
			/// </summary>
			public static string Ui_Texture_Common
			{
				get { return Utility.CombinePath(Ui_Texture, Common).ToLower(); }
			}
			#endregion

			#region ServiceTarget
			/// <summary>
			/// The ServiceTarget properties form chains, where each link adds one segment to the
			/// link above it. Trace
			/// ServiceTarget_ChinaLicensed_Language_Chinease_Common_Sound_Voice: the segments come
			/// out as servicetarget, chinalicensed, language, chinease, common, sound, voice. Every
			/// level lowercases, and one read of that deepest property runs six CombinePath calls.
			/// </summary>
			public static string ServiceTarget_ChinaLicensed
			{
				get { return Utility.CombinePath(ServiceTarget, ChinaLicensed).ToLower(); }
			}

			public static string ServiceTarget_ChinaLicensed_Language
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaLicensed, Language).ToLower(); }
			}

			public static string ServiceTarget_ChinaLicensed_Language_Chinease
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaLicensed_Language, Chinease).ToLower(); }
			}

			public static string ServiceTarget_ChinaLicensed_Language_Chinease_Common
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaLicensed_Language_Chinease, Common).ToLower(); }
			}

			public static string ServiceTarget_ChinaLicensed_Language_Chinease_Common_Sound
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaLicensed_Language_Chinease_Common, Sound).ToLower(); }
			}

			public static string ServiceTarget_ChinaLicensed_Language_Chinease_Common_Sound_Voice
			{
				// AssetBundlePathes.Voice and the bare name Voice refer to the same constant here,
				// so the qualification does not change the result.
				get { return Utility.CombinePath(ServiceTarget_ChinaLicensed_Language_Chinease_Common_Sound, AssetBundlePathes.Voice).ToLower(); }
			}

			/// <summary>
			/// Matches the ChinaLicensed chain level for level; only the second segment differs
			/// (chinanolicensed).
			/// </summary>
			public static string ServiceTarget_ChinaNoLicensed
			{
				get { return Utility.CombinePath(ServiceTarget, ChinaNoLicensed).ToLower(); }
			}

			public static string ServiceTarget_ChinaNoLicensed_Language
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaNoLicensed, Language).ToLower(); }
			}

			public static string ServiceTarget_ChinaNoLicensed_Language_Chinease
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaNoLicensed_Language, Chinease).ToLower(); }
			}

			public static string ServiceTarget_ChinaNoLicensed_Language_Chinease_Common
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaNoLicensed_Language_Chinease, Common).ToLower(); }
			}

			public static string ServiceTarget_ChinaNoLicensed_Language_Chinease_Common_Sound
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaNoLicensed_Language_Chinease_Common, Sound).ToLower(); }
			}

			public static string ServiceTarget_ChinaNoLicensed_Language_Chinease_Common_Sound_Voice
			{
				get { return Utility.CombinePath(ServiceTarget_ChinaNoLicensed_Language_Chinease_Common_Sound, AssetBundlePathes.Voice).ToLower(); }
			}

			/// <summary>
			/// The Common target has language folders for Chinease, English, Korean and Thailand.
			/// Only the English branch goes on to sound and voice.
			/// </summary>
			public static string ServiceTarget_Common
			{
				get { return Utility.CombinePath(ServiceTarget, Common).ToLower(); }
			}

			public static string ServiceTarget_Common_Language
			{
				get { return Utility.CombinePath(ServiceTarget_Common, Language).ToLower(); }
			}

			public static string ServiceTarget_Common_Language_Chinease
			{
				get { return Utility.CombinePath(ServiceTarget_Common_Language, Chinease).ToLower(); }
			}

			public static string ServiceTarget_Common_Language_English
			{
				get { return Utility.CombinePath(ServiceTarget_Common_Language, English).ToLower(); }
			}

			public static string ServiceTarget_Common_Language_English_Sound
			{
				get { return Utility.CombinePath(ServiceTarget_Common_Language_English, Sound).ToLower(); }
			}

			public static string ServiceTarget_Common_Language_English_Sound_Voice
			{
				get { return Utility.CombinePath(ServiceTarget_Common_Language_English_Sound, Voice).ToLower(); }
			}

			public static string ServiceTarget_Common_Language_Korean
			{
				get { return Utility.CombinePath(ServiceTarget_Common_Language, Korean).ToLower(); }
			}

			public static string ServiceTarget_Common_Language_Thailand
			{
				get { return Utility.CombinePath(ServiceTarget_Common_Language, Thailand).ToLower(); }
			}

			/// <summary>
			/// Written with AssetBundlePathes.Global, the path starts servicetarget then global.
			/// Its language folders are English and Korean, and only the Korean branch goes on to
			/// sound and voice.
			/// </summary>
			public static string ServiceTarget_Global
			{
				get { return Utility.CombinePath(ServiceTarget, AssetBundlePathes.Global).ToLower(); }
			}

			public static string ServiceTarget_Global_Language
			{
				get { return Utility.CombinePath(ServiceTarget_Global, Language).ToLower(); }
			}

			public static string ServiceTarget_Global_Language_English
			{
				get { return Utility.CombinePath(ServiceTarget_Global_Language, English).ToLower(); }
			}

			public static string ServiceTarget_Global_Language_Korean
			{
				get { return Utility.CombinePath(ServiceTarget_Global_Language, Korean).ToLower(); }
			}

			public static string ServiceTarget_Global_Language_Korean_Sound
			{
				get { return Utility.CombinePath(ServiceTarget_Global_Language_Korean, Sound).ToLower(); }
			}

			public static string ServiceTarget_Global_Language_Korean_Sound_Voice
			{
				get { return Utility.CombinePath(ServiceTarget_Global_Language_Korean_Sound, Voice).ToLower(); }
			}

			/// <summary>
			/// Korea has the most branches: language (English, and Korean with sound and voice),
			/// loading, tutorial (image and outgame) and ui/loading. ServiceTarget_Korea_Loading
			/// and ServiceTarget_Korea_UI_Loading end in the same segment but sit at different
			/// depths, so they are different paths.
			/// </summary>
			public static string ServiceTarget_Korea
			{
				get { return Utility.CombinePath(ServiceTarget, Korea).ToLower(); }
			}

			public static string ServiceTarget_Korea_Language
			{
				get { return Utility.CombinePath(ServiceTarget_Korea, Language).ToLower(); }
			}

			public static string ServiceTarget_Korea_Language_English
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_Language, English).ToLower(); }
			}

			public static string ServiceTarget_Korea_Language_Korean
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_Language, Korean).ToLower(); }
			}

			public static string ServiceTarget_Korea_Language_Korean_Sound
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_Language_Korean, Sound).ToLower(); }
			}

			public static string ServiceTarget_Korea_Language_Korean_Sound_Voice
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_Language_Korean_Sound, Voice).ToLower(); }
			}

			public static string ServiceTarget_Korea_Loading
			{
				get { return Utility.CombinePath(ServiceTarget_Korea, Loading).ToLower(); }
			}

			public static string ServiceTarget_Korea_Tutorial
			{
				get { return Utility.CombinePath(ServiceTarget_Korea, Tutorial).ToLower(); }
			}

			public static string ServiceTarget_Korea_Tutorial_Image
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_Tutorial, Image).ToLower(); }
			}

			public static string ServiceTarget_Korea_Tutorial_OutGame
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_Tutorial, OutGame).ToLower(); }
			}

			/// <summary>
			/// AssetBundlePathes.UI is the same constant as the bare name UI inside this class.
			/// </summary>
			public static string ServiceTarget_Korea_UI
			{
				get { return Utility.CombinePath(ServiceTarget_Korea, AssetBundlePathes.UI).ToLower(); }
			}

			public static string ServiceTarget_Korea_UI_Loading
			{
				get { return Utility.CombinePath(ServiceTarget_Korea_UI, Loading).ToLower(); }
			}

			/// <summary>
			/// Thailand appears twice in this chain, once as the target and once as the language.
			/// The voice path therefore reads servicetarget, thailand, language, thailand, sound,
			/// voice.
			/// </summary>
			public static string ServiceTarget_Thailand
			{
				get { return Utility.CombinePath(ServiceTarget, Thailand).ToLower(); }
			}

			public static string ServiceTarget_Thailand_Language
			{
				get { return Utility.CombinePath(ServiceTarget_Thailand, Language).ToLower(); }
			}

			public static string ServiceTarget_Thailand_Language_English
			{
				get { return Utility.CombinePath(ServiceTarget_Thailand_Language, English).ToLower(); }
			}

			public static string ServiceTarget_Thailand_Language_Thailand
			{
				get { return Utility.CombinePath(ServiceTarget_Thailand_Language, Thailand).ToLower(); }
			}

			public static string ServiceTarget_Thailand_Language_Thailand_Sound
			{
				get { return Utility.CombinePath(ServiceTarget_Thailand_Language_Thailand, AssetBundlePathes.Sound).ToLower(); }
			}

			public static string ServiceTarget_Thailand_Language_Thailand_Sound_Voice
			{
				get { return Utility.CombinePath(ServiceTarget_Thailand_Language_Thailand_Sound, AssetBundlePathes.Voice).ToLower(); }
			}
			#endregion
		}
		/// <summary>
		/// Unlike AssetBundlePathes, these properties do not call ToLower, so the results keep
		/// their capitals. StreamingDatas_Korea_UI_Loading traces StreamingDatas, Korea, UI,
		/// Loading in that case, over three CombinePath calls.
		/// </summary>
		public static class StreamingAssetPaths
		{
			public const string StreamingDatas = "StreamingDatas";
			public const string Common = "Common";

			public const string Korea = "Korea";

			public const string Loading = "Loading";
			public const string UI = "UI";

			public const string Video = "Video";

			/// <summary>
			/// Global.StreamingAssetPaths.Common is this class's own Common, so the qualified form
			/// gives the same value as the bare name.
			/// </summary>
			public static string StreamingDatas_Common
			{
				get { return Utility.CombinePath(StreamingDatas, Global.StreamingAssetPaths.Common); }
			}

			public static string StreamingDatas_Korea
			{
				get { return Utility.CombinePath(StreamingDatas, Global.StreamingAssetPaths.Korea); }
			}

			public static string StreamingDatas_Korea_UI
			{
				get { return Utility.CombinePath(StreamingDatas_Korea, Global.StreamingAssetPaths.UI); }
			}

			public static string StreamingDatas_Korea_UI_Loading
			{
				get { return Utility.CombinePath(StreamingDatas_Korea_UI, Loading); }
			}

			public static string StreamingDatas_Korea_Video
			{
				get { return Utility.CombinePath(StreamingDatas_Korea, Global.StreamingAssetPaths.Video); }
			}
		}

		/// <summary>
		/// The members have no explicit values, so they take 0, 1 and 2 in declaration order.
		/// Inserting a member earlier in the list would renumber every member after it wherever
		/// these numbers are stored or compared as ints.
		/// </summary>
		public enum CurrencyType
		{
			gold, // 0
			cash,   // 1
			temp  // 2
		}

		/// <summary>
		/// BoardIcon and BoardPan hold the same text as the top-level GameUiBoardIcon and
		/// GameUiBoardPan, so each pair names the same object.
		/// </summary>
		public static class GameObjects
		{
			public const string BoardIcon = "board_icon";
			public const string BoardPan = "board_pan";
			public const string ButtonBasicOrang = "btn_basic_orang";
			public const string Center_Panel = "Center_Panel";
			public const string Left = "Left";
			public const string Right = "Right";
			public const string Top_Center_Panel = "Top_Center_Panel";
			public const string Top_Left_Panel = "Top_Left_Panel";
			public const string Top_Right_Panel = "Top_Right_Panel";
			public const string Bottom_Right_Panel = "Bottom_Right_Panel";
			public const string Bottom_Left_Panel = "Bottom_Left_Panel";
			public const string Bottom_Center = "Bottom_Center";
			public const string Center = "Center";
			public const string PlayerNumber = "player_num";
			public const string Texture = "Texture";
		}

		/// <summary>
		/// No member has the value 0. default(GradeIdx), and any field left unset, is 0, which
		/// matches neither NONE (-1) nor C (1). The values rise by grade, so in numeric comparisons
		/// C &lt; B &lt; A &lt; S &lt; SS &lt; SSS.
		/// </summary>
		public enum GradeIdx
		{
			NONE = -1,
			C = 1,
			B = 2,
			A = 3,
			S = 4,
			SS = 5,
			SSS = 6
		}

		/// <summary>
		/// Costume kinds. As a costume's Type, MARBLE (1) is the card's own costume, which shows no
		/// costume icon; as its EquipType, ITEM (1) is a costume for its grade and above.
		/// </summary>
		public enum CostumeType
		{
			/// <summary>
			/// MARBLE and ITEM have the same value, so a stored 1 compares equal to both, and
			/// Enum.ToString on 1 may print either name.
			/// </summary>
			MARBLE = 1,
			ITEM = 1
		}

		/// <summary>
		/// A character card's Type: HERO (3) cards are kept out of the book and of adventure parties.
		/// </summary>
		public enum CharType
		{
			HERO = 3
		}

		/// <summary>
		/// The highest card grade, SSSS (eCharacterGrade.Grade7).
		/// </summary>
		public enum CharGradeIdx
		{
			MYTHIC = 7
		}

		/// <summary>
		/// A card's or dice's Adventure: 0 when free, IN_PROGRESS while away on an adventure.
		/// </summary>
		public enum AdventureStatus
		{
			IN_PROGRESS = 1
		}

		/// <summary>
		/// What an adventure yields, by its kind (H_ADVENTURE): space gives character material,
		/// historic sites oopart material, time travel hero material.
		/// </summary>
		public enum AdventureType
		{
			/// <summary>
			/// Each member takes its number from H_ADVENTURE, so casting an H_ADVENTURE kind to
			/// AdventureType keeps the number unchanged.
			/// </summary>
			AdultMaterial = H_ADVENTURE.ADV_SPACE,
			OopartMaterial = H_ADVENTURE.ADV_HISTORIC,
			HeroMaterial = H_ADVENTURE.ADV_TIME
		}

		/// <summary>
		/// Days as the tables give them (an adventure's OpenDay, a mission's UseWeekDay, where 0 is
		/// every day): Monday 1 to Sunday 7.
		/// </summary>
		public enum Day
		{
			/// <summary>
			/// System.DayOfWeek matches this enum for Monday to Saturday (1 to 6), but its Sunday
			/// is 0 where this enum's Sunday is 7. A conversion from DayOfWeek needs its own case
			/// for Sunday.
			/// </summary>
			Monday = 1,
			Tuesday = 2,
			Wednesday = 3,
			Thursday = 4,
			Friday = 5,
			Saturday = 6,
			Sunday = 7
		}

		public enum WeekdayType
		{
			/// <summary>
			/// Each short name takes its Day value, so a WeekdayType and a Day member with the same
			/// name are equal once both are cast to int (Mon and Monday are both 1).
			/// </summary>
			Mon = Day.Monday,
			Tue = Day.Tuesday,
			Wed = Day.Wednesday,
			Thu = Day.Thursday,
			Fri = Day.Friday,
			Sat = Day.Saturday,
			Sun = Day.Sunday
		}

		/// <summary>
		/// The buttons of the space adventure start popup (m_SettingUI): the dice, then the character
		/// slots in the order they fill.
		/// </summary>
		public enum SpaceAdventureSetting
		{
			/// <summary>
			/// Numbered from 0, so a member cast to int can index a four-element array. The
			/// character slots run R (1), C (2), L (3).
			/// </summary>
			Dice = 0,
			RCharacter = 1,
			CCharacter = 2,
			LCharacter = 3
		}

		/// <summary>
		/// Item types (H_ITEM_TYPE) as the adventure screens name them.
		/// </summary>
		public enum ItemType
		{
			/// <summary>
			/// ItemType, ITEMTYPE, ItemTypeIdx and eINVENTORY all take their numbers from
			/// H_ITEM_TYPE, so members built on the same H_ITEM_TYPE value are equal across the
			/// four enums. CHARACTER_CARD, ADV_SUMMON_CHAR, ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO
			/// and SKILLITEM all hold ITEM_CHAR_SYNTHESIS. A cast between these enums keeps the
			/// number and changes only the name.
			/// </summary>
			CHARACTER_CARD = H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS,
			OOPARTS_CARD = H_ITEM_TYPE.ITEM_OOPARTS_SYNTHESIS,
			HERO = H_ITEM_TYPE.ITEM_HERO_UPGRADE
		}

		public enum ITEMTYPE
		{
			ADV_SUMMON_CHAR = H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS,
			ADV_SUMMON_OOPARTS = H_ITEM_TYPE.ITEM_OOPARTS_SYNTHESIS,
			ADV_SUMMON_HERO = H_ITEM_TYPE.ITEM_HERO_UPGRADE,
			/// <summary>
			/// By value, COSTUME_PIECE and OOPARTS_PIECE equal ItemTypeIdx's
			/// ITEM_TYPE_IDX_CHARACTER_CARD_SOLO and ITEM_TYPE_IDX_OPARTS_HISTORY, and eINVENTORY's
			/// COSTUMEITEM and OOPARTSITEM.
			/// </summary>
			COSTUME_PIECE = H_ITEM_TYPE.CHAR,
			OOPARTS_PIECE = H_ITEM_TYPE.OOPARTS
		}

		/// <summary>
		/// Item types (H_ITEM_TYPE) as the item detail popup names them. The kinds below
		/// ITEM_TYPE_IDX_GOLD are not given by this game's tables, so their negative values match
		/// no item.
		/// </summary>
		public enum ItemTypeIdx
		{
			ITEM_TYPE_IDX_ADVENTURE_CHARACTER_SOLO = H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS,
			ITEM_TYPE_IDX_ADVENTURE_OOPARTS = H_ITEM_TYPE.ITEM_OOPARTS_SYNTHESIS,
			ITEM_TYPE_IDX_ADVENTURE_OTHER_HERO = H_ITEM_TYPE.ITEM_HERO_UPGRADE,
			ITEM_TYPE_IDX_CHARACTER_CARD_SOLO = H_ITEM_TYPE.CHAR,
			ITEM_TYPE_IDX_OPARTS_HISTORY = H_ITEM_TYPE.OOPARTS,
			ITEM_TYPE_IDX_SKILL_HERO = H_ITEM_TYPE.HERO,
			ITEM_TYPE_IDX_HERO_ITEM = H_ITEM_TYPE.HERO_PIECE,
			ITEM_TYPE_IDX_GOLD = H_ITEM_TYPE.GOODS,
			/// <summary>
			/// The six values count down from -1 to -6, one each. Any new member must keep its own
			/// number, because two members with the same value cannot both appear as case labels in
			/// one switch.
			/// </summary>
			ITEM_TYPE_IDX_GEM = -1,
			ITEM_TYPE_IDX_ENERGY = -2,
			ITEM_TYPE_IDX_SOUL_STONE = -3,
			ITEM_TYPE_IDX_LOPO = -4,
			ITEM_TYPE_IDX_LOPO_ITEM = -5,
			ITEM_TYPE_IDX_PET = -6
		}

		/// <summary>
		/// Item types (H_ITEM_TYPE) as the reward and select box items name them.
		/// </summary>
		public enum eINVENTORY
		{
			SKILLITEM = H_ITEM_TYPE.ITEM_CHAR_SYNTHESIS,
			WEAPONITEM = H_ITEM_TYPE.ITEM_OOPARTS_SYNTHESIS,
			ARMORITEM = H_ITEM_TYPE.ITEM_HERO_UPGRADE,
			COSTUMEITEM = H_ITEM_TYPE.CHAR,
			OOPARTSITEM = H_ITEM_TYPE.OOPARTS,
			/// <summary>
			/// DECO is the only member, among the item enums in this class, built on
			/// H_ITEM_TYPE.COSTUME.
			/// </summary>
			DECO = H_ITEM_TYPE.COSTUME
		}

		/// <summary>
		/// A shop product's Rarity: the 30-day (Rare), 15-day (Epic) and 7-day (NoGrade) daily packs.
		/// </summary>
		public enum ItemGrade
		{
			Rare = 1,
			Epic = 2,
			NoGrade = 3
		}

		/// <summary>
		/// The reward kind MainUI_Reward_Item shows (1 is the basic reward).
		/// </summary>
		public enum RewardType
		{
			adventure = 1,
			goldbar = 2
		}

		/// <summary>
		/// A friend entry's sType: a game friend or an SNS (Facebook) friend.
		/// </summary>
		public enum FriendType
		{
			FRIEND = 1,
			SNS = 2
		}

		/// <summary>
		/// A recommended user's friendInvate: FRIEND_INVITE_APPLICATION (1) when a request can be sent.
		/// </summary>
		public enum FriendInviteState
		{
			FRIEND_INVITE_APPLICATION = 1
		}

		public enum GameKind
		{
			/// <summary>
			/// The single member carries the number of H_PVPCHAPTER.CHAPTER_WORLDHERO. The
			/// CHAPTER_WORLDHERO string constant further down is separate text, not this value.
			/// </summary>
			FRIENDLY_CHAPTER_WORLDHERO = H_PVPCHAPTER.CHAPTER_WORLDHERO
		}

		/// <summary>
		/// An index field with nothing set, such as a costume's PRSkill.
		/// </summary>
		public enum INDEX
		{
			/// <summary>
			/// Uses -1, like GradeIdx.NONE, so a comparison with NONE does not treat index 0 as
			/// empty.
			/// </summary>
			NONE = -1
		}

		/// <summary>
		/// Input.GetMouseButton's button numbers.
		/// </summary>
		public enum MouseButton
		{
			LEFT = 0
		}

		/// <summary>
		/// The ObjectType of a block object the server removes.
		/// </summary>
		public enum eObstacle
		{
			Wall = 1
		}

		/// <summary>
		/// Clear-condition counters of a player (CPlayer.AddClearConditionProperty), keyed as H_CLEARCONDITIONS.
		/// </summary>
		public static class CLEAR_MISSION_TYPE
		{
			/// <summary>
			/// Declared const int, so H_CLEARCONDITIONS.WHAT_COUNT_OCCUPY_BASE must itself be a
			/// compile-time constant that converts to int, and its value is copied into each caller
			/// when that caller is compiled.
			/// </summary>
			public const int BASE_OCCUPATION = H_CLEARCONDITIONS.WHAT_COUNT_OCCUPY_BASE;
		}

		/// <summary>
		/// Block types (H_BLOCK, H_AI) as LandMGR names them.
		/// </summary>
		public static class BLOCK_TYPE
		{
			/// <summary>
			/// These are const ints in a static class rather than an enum, so they compare directly
			/// with plain ints without a cast. TOUR/TUR and CONQUER/CON are two names for one value
			/// each. Either name works in a comparison, but a switch cannot list both names of a
			/// pair as separate case labels.
			/// </summary>
			public const int START = H_BLOCK.TYPE_STARTPOINT;
			public const int TOUR = H_BLOCK.TYPE_TOUR;
			public const int TUR = H_BLOCK.TYPE_TOUR;
			public const int ISLAND = H_BLOCK.TYPE_ISLAND;
			public const int OLYMPICS = H_BLOCK.TYPE_HISTORICSITE;
			public const int CONQUER = H_BLOCK.TYPE_SPECIAL_ARMS;
			public const int CON = H_BLOCK.TYPE_SPECIAL_ARMS;
			public const int TRAP = H_BLOCK.TYPE_TRAP_MAGNET;
			public const int DICECHAOS = H_AI.TYPE_DICE_CHAOS;
		}

		/// <summary>
		/// These are layer names, not layer numbers. Unity's LayerMask.NameToLayer returns -1 for a
		/// name that no project layer has, so each string must match a layer name exactly,
		/// including the spaces in "2D Effect" and "3D Effect".
		/// </summary>
		public static class Layers
		{
			public const string Dice = "Dice";
			public const string Default = "Default";
			public const string Effect2D = "2D Effect";
			public const string Effect3D = "3D Effect";
			public const string Land = "Land";
			public const string PreviewCharacter = "PreviewCharacter";
			public const string UI = "UI";
			public const string PopupUI = "PopupUI";
			public const string PersistentUI = "PersistentUI";
			public const string Water = "Water";
		}

		/// <summary>
		/// These are plain strings, so the compiler does not tie them to any method, and renaming a
		/// handler leaves its string here unchanged. OnClickHeroInfo and OnClickHeroItemInfo hold
		/// the same text.
		/// </summary>
		public static class MethodNames
		{
			public const string OnClickArena = "OnClickArena";
			public const string OnClickAuto = "OnClickAuto";
			public const string OnClickBlock = "OnClickBlock";
			public const string OnClickEventInfo = "OnClickEventInfo";
			public const string OnClickHeroInfo = "OnClickHeroItemInfo";
			public const string OnClickHeroItemInfo = "OnClickHeroItemInfo";
			public const string OnLimitItemClick = "OnLimitItemClick";
			public const string UnusedPacket = "UnusedPacket";
		}

		/// <summary>
		/// The members ending in Format take string.Format arguments; the rest are complete asset
		/// names used as they are.
		/// </summary>
		public static class PrefabAssets
		{
			public const string BoardObjectIsland = "Board_Object_Island";
			public const string BoardObjBallooningFbx = "board_obj_Ballooning_fbx";
			public const string BoardObjColumbiastFbx = "board_obj_columbiast_fbx";
			public const string BoardObjectMonkeyFbx = "board_obj_monkey_fbx";
			public const string BoardObjIcarusTarget = "board_obj_icarus_target";

			public const string BoardObjHeroAndersen = "board_obj_hero_andersen";
			public const string BoardObjHeroCaesar = "board_obj_hero_caesar";
			public const string BoardObjHeroCleopatra = "board_obj_hero_cleopatra";
			public const string BoardObjHeroColumbus = "board_obj_hero_columbus";
			public const string BoardObjHeroEinstein = "board_obj_hero_einstein";
			public const string BoardObjHeroElizabeth = "board_obj_hero_elizabeth";
			public const string BoardObjHeroLeesoonsin = "board_obj_hero_leesoonsin";
			public const string BoardObjHeroLincoln = "board_obj_hero_lincoln";
			public const string BoardObjHeroMozart = "board_obj_hero_mozart";
			public const string BoardObjHeroNapoleon = "board_obj_hero_napoleon";
			public const string BoardObjHeroNobel = "board_obj_hero_nobel";
			public const string BoardObjHeroShihhuang = "board_obj_hero_shihhuang";
			public const string BoardObjHeroTeresa = "board_obj_hero_teresa";
			public const string BoardObjHeroWilhelmtel = "board_obj_hero_wilhelmtel";

			/// <summary>
			/// string.Format(CharacterInfoFormat, 12) gives "chara_12_info".
			/// CharacterBoardPrefabFormat with 2 gives "character_board2_Prefab", with no separator
			/// before the number.
			/// </summary>
			public const string CharacterInfoFormat = "chara_{0}_info";
			public const string CharacterBoardPrefabFormat = "character_board{0}_Prefab";

			public const string ColorInfoManager = "color_info_manager";

			public const string GameUI_GoldKey = "GameUI_GoldKey";

			public const string Fx1EventCardLight = "Fx_1_event_card_light";
			public const string Fx15_02ChargingStar = "Fx_15_02_chargingStar";
			public const string FxBlessedCity = "fx_blessed_city";
			public const string FxCharacterShadow = "fx_character_shadow";
			public const string FxCharacterShadowDeselect = "fx_character_shadow_deselect";
			public const string FxCharacterShadowSelect = "fx_character_shadow_select";
			public const string FxGetMoney = "fx_get_money";
			/// <summary>
			/// With 3, this gives "fx_hero_grade3", with no underscore before the number.
			/// </summary>
			public const string FxHeroGradeFormat = "fx_hero_grade{0}";
			public const string FxLandBlockDiceCritical = "fx_landblock_dice_critical";
			public const string FxLineColor = "fx_line_color";
			public const string FxLineColorFinish = "fx_line_color_finish";
			public const string FxMeSign = "fx_me_sign";
			public const string FxObstacleWall = "fx_obstacle_wall";
			public const string FxTargetBlockSign = "fx_target_block_sign";
			public const string FxTollUp = "fx_toll_up";
			public const string FxTollDown = "fx_toll_down";
			public const string FxUnderConstruction = "fx_under_construction";
			public const string HeroLevelUpPopup = "hero_levelup_popup";
			public const string GameUIReplayResult = "GameUI_ReplayResult";
			public const string IngameMoney3D = "ingame_money3d";

			/// <summary>
			/// Joins two arguments with an underscore; for example, "a" and 2 give "a_2".
			/// </summary>
			public const string LandmarkNameFormat = "{0}_{1}";

			/// <summary>
			/// string.Format(LobbyThemeFormat, "christmas") gives "LobbyTheme-christmas". That text
			/// equals LobbyThemeChristmas only when compared without case or after ToLower.
			/// </summary>
			public const string LobbyThemeChristmas = "lobbytheme-christmas";
			public const string LobbyThemeDefault = "lobbytheme-default";
			public const string LobbyThemeFormat = "LobbyTheme-{0}";

			public const string LoadingTipGuidesChina = "LoadingTipGuides-China";
			public const string LoadingTipGuidesKorea = "LoadingTipGuides-Korea";
			public const string LoadingTipGuidesThailand = "LoadingTipGuides-Thailand";
			public const string LoadingTipGuidesVideo_Korea = "LoadingTipGuidesVideo-Korea";
			public const string LoadingTipVideo_00_Korea = "LoadingTipVideo-00-Korea";

			public const string MoneySoldiers = "money_soldiers";

			/// <summary>
			/// With 1, this gives "PlayerBar_1".
			/// </summary>
			public const string PlayerBarFormat = "PlayerBar_{0}";
			public const string SlotNapoleonCamp = "slot_napo_camp";

			/// <summary>
			/// With "x", this gives "tag_x". TagTransport and TagLandblockHeroBuff share the same
			/// "tag_" prefix.
			/// </summary>
			public const string TagFormat = "tag_{0}";
			public const string TagTransport = "tag_transport";
			public const string TagLandblockHeroBuff = "tag_landblock_hero_buff";

			public const string UiArenaPopup = "UI_Arena_Popup";
			public const string UiArenaPopupTodaysMap = "UI_Arena_Popup_TodaysMap";
			public const string UiAutoAlarm = "UI_AutoAlarm";
			public const string UiBankruptLose = "ui_bankrupt_lose";
			public const string UiBankruptWin = "ui_bankrupt_win";
			/// <summary>
			/// Several results come in a plain form and a _kr form (UiBankruptWin/UiBankruptWinKr,
			/// UiColorWin/UiColorWinKr, UiTurnWin/UiTurnWinKr). Nothing in this class chooses
			/// between them.
			/// </summary>
			public const string UiBankruptWinKr = "ui_bankrupt_win_kr";
			public const string UiButtonsRightSideReplay = "UI_Buttons_RightSideReplay";
			public const string UiButtonsRightSideNew = "UI_Buttons_RightSideNew";
			public const string UiChangeNickPopup = "UI_ChangeNickPopup";
			public const string UiChapterLose = "ui_chapter_lose";
			public const string UiChapterWin = "ui_chapter_win";
			public const string UiColorWin = "ui_color_win";
			public const string UiColorWinKr = "ui_color_win_kr";
			public const string UiCommonPopup = "UI_CommonPopup";
			public const string UiCommonPopupOut = "UI_CommonPopup_out";
			public const string UiDiceControlNumber = "ui_dice_control_num";
			public const string UiDiceCriticalNumber = "ui_dice_critical_num";
			public const string UiDiceNumber = "ui_dice_num";
			public const string UiEmergencyPopUp = "UIEmergencyPopUp";
			public const string UiEventWarning = "UI_EventWarning";
			public const string UiFirstSelectIconLeft = "ui_first_select_icon_left";
			public const string UiFirstSelectIconRight = "ui_first_select_icon_right";
			public const string UiFirstselect = "ui_firstselect";
			public const string UiGameResultCharacter2 = "ui_game_result_character2";
			public const string UiGameResultCharacter3 = "ui_game_result_character3";
			public const string UiGameResultCharacterTeam = "ui_game_result_character_team";
			public const string UiGameResultCharacterChall = "ui_game_result_character_chall";
			public const string UiHeroInfoPopupOut = "UI_HeroInfoPopup_out";
			public const string UiHeroSkillInfoPopup = "UI_HeroSkillInfoPopup";
			public const string UiIllustratedBookPlusPopup = "UI_Illustrated_book_plus_popup";
			public const string UiLobbyManagementMenuDefault = "uilobbymanagementmenu-default";
			public const string UiLobbyManagementMenuChristmas = "uilobbymanagementmenu-christmas";
			/// <summary>
			/// string.Format(UiLobbyManagementMenuFormat, "default") gives
			/// "UILobbyManagementMenu-default", which matches UiLobbyManagementMenuDefault only
			/// when case is ignored.
			/// </summary>
			public const string UiLobbyManagementMenuFormat = "UILobbyManagementMenu-{0}";
			public const string UiMessagePopup = "UI_MessagePopup";
			public const string UiNoticeChanceColor = "ui_notice_chance_color";
			public const string UiNoticeChanceTourist = "ui_notice_chance_tourist";
			public const string UiNoticeLoseColor = "ui_notice_lose_color";
			public const string UiNoticeLoseTurnEnd = "ui_notice_lose_turn_end";
			public const string UiNoticeTouristComplete = "ui_notice_tourist_complete";
			public const string UiNoticeWarningColor = "ui_notice_warnning_color";
			public const string UiNoticeWarningTourist = "ui_notice_warnning_tourist";
			public const string UiPackagePopup = "UI_PackagePopup";
			public const string UiPanelLobbyUiEventAttendance = "panel(lobby_ui_event_attendance)";
			public const string UiPanelLobyUiShopMenuGold = "panel(lobby_ui_shop_menu_Gold)";
			/// <summary>
			/// Inside PrefabAssets, the bare name UiSceneLoading means this lowercase
			/// "uisceneloading". The top-level Global.UiSceneLoading holds "UISceneLoading" and
			/// differs only in case.
			/// </summary>
			public const string UiSceneLoading = "uisceneloading";
			public const string UiSceneLoadingTodaysMap = "uisceneloadingtodaysmap";
			public const string UiChangeScene = "uichangescene";
			public const string UiShopPopup = "UI_ShopPopup";
			public const string UiSynchronizing = "UI_Synchronizing";
			public const string UiTitleMainThemeNormal = "uititlemaintheme-normal";
			public const string UiTitleMainThemeChristmas = "uititlemaintheme-christmas";
			public const string UiTutorialOutAdventure = "ui_tutorial_out_Adventure";
			public const string UiTutorialOutChallenge = "ui_tutorial_out_challenge";
			public const string UiTutorialOutChest = "ui_tutorial_out_chest";
			public const string UiTutorialOutDice = "ui_tutorial_out_dice";
			public const string UiTutorialOutHardNextQuest = "ui_tutorial_out_hardnext_quest";
			public const string UiTutorialOutLobbyCharacter = "ui_tutorial_out_lobbychar";
			public const string UiTutorialOutLobbyHeroManage = "ui_tutorial_out_lobbyheromanage";
			public const string UiTutorialOutLobbyOoparts = "ui_tutorial_out_lobbyooparts";
			public const string UiTutorialOutOpenIcon = "ui_tutorial_out_openicon";
			public const string UiTutorialOutPvP = "ui_tutorial_out_pvp";
			public const string UiTutorialOutQuest = "ui_tutorial_out_quest";
			public const string UiTutorialOutSocial = "ui_tutorial_out_social";
			public const string UiTutorialOutStory = "ui_tutorial_out_story";
			public const string UiTurnWin = "ui_turn_win";
			public const string UiTurnWinKr = "ui_turn_win_kr";
		}

		/// <summary>
		/// Textures and UI hold the same text as AssetBundlePathes.Textures and
		/// AssetBundlePathes.UI, but they are separate constants and can be changed independently.
		/// </summary>
		public static class ResourcesPaths
		{
			public const string String = "String";
			public const string Textures = "textures";
			public const string UI = "ui";
		}

		/// <summary>
		/// GetSalary holds "Salary_Get", the same text as the top-level Sound_Salary_Get.
		/// </summary>
		public static class SoundAssets
		{
			public const string BgmTitleLobby = "BGM_title_lobby";
			public const string BgmTitleLobby_en = "BGM_title_lobby_en";
			public const string BgmLobbyChristmas = "BGM_Lobby_Christmas";
			public const string DiceLucky = "DICE_LUCKY";
			public const string GetSalary = "Salary_Get";
			public const string InEffectSoundWin = "IN_EFFECT_SOUND_WIN";
			public const string InEffectSoundLose = "IN_EFFECT_SOUND_LOSE";
		}

		/// <summary>
		/// string.Format(GradeFormat, 4) gives "grade_4". That is the same text as
		/// CHARACTER_SPRITE_GRADE + 4 and as GAME_UI_SPRITE_GRADE_VARIANT formatted with 4.
		/// </summary>
		public static class SpriteNames
		{
			public const string ButtonRoundedOff = "btn_Rounded_off";
			public const string ButtonRoundedOn = "btn_Rounded_on";
			public const string ButtonTopPlusRed = "btn_top_plus_red";
			public const string ButtonTopPlus = "btn_top_plus";
			public const string DiceNumber_Double = "DiceNumber_Double";
			public const string DiceNumber_Triple = "DiceNumber_Triple";
			public const string DiceGauge = "dice_gauge";
			public const string DiceGaugeDanger = "dice_gauge_danger";
			public const string GradeFormat = "grade_{0}";
			public const string Lucky = "lucky";
			/// <summary>
			/// The three daily pack sprites differ only in the number inside the name (7, 15, 30).
			/// </summary>
			public const string TextShop7DailyPack = "txt_shop_7daily_pack";
			public const string TextShop15DailyPack = "txt_shop_15daily_pack";
			public const string TextShop30DailyPack = "txt_shop_30daily_pack";
			public const string ImgHeroskillStarFormat = "img_heroskill_star_{0}";
		}

		public static class TextureAssets
		{
			public const string CharacterSet = "CharacterSet";
			public const string LoadingBackground = "loading_bg";
			public const string LoadingBackgroundEvent = "loading_bg_event";
			/// <summary>
			/// With 7, this gives "number_7".
			/// </summary>
			public const string NumberGlyphFormat = "number_{0}";
			public const string ShopOopartsGradeC = "shop_ooparts_c";
			public const string ShopOopartsGradeB = "shop_ooparts_b";
			public const string ShopOopartsGradeA = "shop_ooparts_a";
			public const string ShopOopartsGradeS = "shop_ooparts_s";
			public const string ShopOopartsGradeSS = "shop_ooparts_ss";
			public const string ShopRuby01 = "shop_ruby_01";
			public const string ShopRuby02 = "shop_ruby_02";
			public const string ShopRuby03 = "shop_ruby_03";
			/// <summary>
			/// Argument 0 sits directly before "number_" with no separator, so "x" and 3 give
			/// "xnumber_3".
			/// </summary>
			public const string TagNumberFormat = "{0}number_{1}";
			public const string TitleBackground = "img_title_bg";
			public const string TitleBackgroundEvent = "img_title_event";
		}

		/// <summary>
		/// The values are implicit, 0 to 3. toast_default is 0, so default(ToastType) is
		/// toast_default.
		/// </summary>
		public enum ToastType
		{
			toast_default,
			toast_hero_skill,
			Emergency,
			MarbleShock,
		}

		public static class Transforms
		{
			public const string TrStepCounter = "TrStepCounter";
			public const string TrTollInfo = "TrTollInfo";
		}

		/// <summary>
		/// None is 0, so default(ePlayerColorCode) carries no color. The seven colors run 1 to 7 in
		/// the order Red, Blue, Green, Yellow, Orange, Mint, Navy, which differs from the
		/// alphabetical order of the ColorKey constants.
		/// </summary>
		public enum ePlayerColorCode
		{
			None = 0,
			Red = 1,
			Blue = 2,
			Green = 3,
			Yellow = 4,
			Orange = 5,
			Mint = 6,
			Navy = 7
		}

		/// <summary>
		/// Invalid is the first member and so has the value 0, which makes it the value of an unset
		/// field.
		/// </summary>
		public enum ePvPStageConfiguration
		{
			Invalid, ArenaGrade, TodaysMap
		}
		#endregion

		#region Prefab path
		/// <summary>
		/// Panel names must keep their exact capitals: some start "panel(" and others "Panel(", and
		/// ordinary string comparison treats those as different.
		/// </summary>
		public const string LOBBY_UI_STORYENTRY = "panel(story_chapter)";
		public const string GAME_UI_CHARACTER_HEAD_BALLOON = "character_head_balloon";


		#region 캐릭터 사용

		/// <summary>
		/// These two are static fields, not const. They are read at run time, any code can reassign
		/// them, and they cannot appear where a constant is required, such as a switch case label
		/// or an attribute argument.
		/// </summary>
		public static string LOBBY_UI_FRIEND_INFO = "Panel(lobby_ui_friend_info)";
		public static string UI_FRIENDSIMPLEINFO_POPUP = "UI_FriendSimpleInfo_Popup";

		public const string LOBBY_UI_CHARACTER_MENU = "panel(lobby_ui_character_menu)";
		public const string LOBBY_UI_BLACKSHOP_CHARACTER_DETAIL_INFO_POPUP = "panel(lobby_ui_blackshop_character_detail_info_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_DETAIL_INFO_POPUP = "panel(lobby_ui_character_menu_detail_info_popup)";
        public const string LOBBY_UI_CHARACTER_MENU_CHARACTER_ENCHANT_POPUP = "panel(lobby_ui_character_menu_character_enchant_popup)";
        public const string LOBBY_UI_CHARACTER_MENU_ENCHANT_RESULT_POPUP = "panel(lobby_ui_character_menu_character_enchant_result_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_COMPOSE_POPUP = "panel(lobby_ui_character_menu_character_compose_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_COMPOSE_RESULT_POPUP = "panel(lobby_ui_character_menu_character_compose_result_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_PROMOTION = "panel(lobby_ui_character_menu_character_promotion)";
		public const string LOBBY_UI_CHARACTER_MENU_CHARACTER_SELL_POPUP = "panel(lobby_ui_character_menu_character_sell_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_ABILITY_DETAIL_INFO = "panel(lobby_ui_character_menu_ability_detail_info)";
		public const string LOBBY_UI_CHARACTER_MENU_OOPARTS_DETAIL_INFO_POPUP = "panel(lobby_ui_character_menu_ooparts_detail_info_popup)";
        public const string LOBBY_UI_CHARACTER_MENU_OOPARTS_ENCHANT_POPUP = "panel(lobby_ui_character_menu_ooparts_enchant_popup)";
        public const string LOBBY_UI_CHARACTER_MENU_OOPARTS_ENCHANT_RESULT_POPUP = "panel(lobby_ui_character_menu_ooparts_enchant_result_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_OOPARTS_COMPOSE_POPUP = "panel(lobby_ui_character_menu_ooparts_compose_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_OOPARTS_SELL_POPUP = "panel(lobby_ui_character_menu_ooparts_sell_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_BLOCK_POPUP = "panel(lobby_ui_character_menu_block_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_HERO_SKILL_STAR_UP_POPUP = "panel(lobby_ui_character_menu_hero_skill_star_up_popup)";

		public const string LOBBY_UI_ILLUSTRARTED_BOOK = "Panel(lobby_ui_illustrated_book)";
		public const string LOBBY_UI_ILLUSTRARTED_BOOK_POPUP = "panel(lobby_ui_illustrated_book_popup)";
		public const string LOBBY_UI_COLLABO_EXCHANGE = "panel(lobby_ui_collabo_exchange)";
		public const string LOBBY_UI_COLLABO_GET_POPUP = "panel(lobby_ui_collabo_get_popup)";
		public const string LOBBY_UI_COLLABO_UPGRADE_POPUP = "panel(lobby_ui_collabo_upgrade_popup)";
		public const string LOBBY_UI_CHARACTER_MENU_ADVENTURE_ITEM_INFO_POPUP = "panel(lobby_ui_adventureItem_detail_info_popup)";

		#endregion

		#region 코스튬 사용

		/// <summary>
		/// This region's six names are assignable static fields, unlike the const members around
		/// them. UI_PACKAGEPOPUP holds the same text as PrefabAssets.UiPackagePopup but is a
		/// separate field.
		/// </summary>
		public static string LOBBY_UI_COSTUMESHOP_MENU = "panel(lobby_ui_costumeshop_menu)";
		public static string LOBBY_UI_CHARACTERCOSTUME_MENU = "panel(lobby_ui_charactercostume_menu)";
		public static string LOBBY_UI_COSTUME_DETAIL_INFO_POPUP = "panel(lobby_ui_costume_detail_info_popup)";
		public static string UI_COSTUMEOVERLAP_POPUP = "UI_CostumeOverLap_Popup";
		public static string UI_COSTUMEPACKAGEPOPUP = "UI_CostumePackagePopup";
		public static string UI_PACKAGEPOPUP = "UI_PackagePopup";

		#endregion

		#region 영웅 관리
		public const string LOBBY_UI_HERO_MANAGEMENT = "Panel(lobby_ui_hero_manage)";
		public const string LOBBY_UI_HERO_GET_POPUP = "Panel(lobby_ui_hero_get_popup)";
		public const string UI_HEROCOMBOPOPUP = "UI_HeroComboPopup";
		#endregion

		#region 주사위 관리
		public const string LOBBY_UI_DICE_MENU = "panel(lobby_ui_dice_menu)";
		public const string LOBBY_UI_DICE_MENU_DETAIL_POPUP = "panel(lobby_ui_dice_menu_detail_popup)";
		public const string LOBBY_UI_DICE_MENU_ENCHANT_POPUP = "panel(lobby_ui_dice_menu_enchant_popup)";

		#endregion

		#region 모험
		public const string LOBBY_UI_ADVENTURE_MENU = "panel(lobby_ui_adventure_menu)";
		public const string LOBBY_UI_ADVENTURE_MENU_RUINS = "panel(lobby_ui_adventure_menu_ruins)";
		public const string LOBBY_UI_ADVENTURE_MENU_TIME = "panel(lobby_ui_adventure_menu_time)";
		public const string LOBBY_UI_ADVENTURE_MENU_SPACE = "panel(lobby_ui_adventure_menu_space)";
		public const string LOBBY_UI_ADVENTURE_INVENTORY = "panel(lobby_ui_adventure_Inventory)";
		#endregion

		#region 대전
		public const string LOBBY_UI_PVP_MENU = "panel(lobby_ui_pvp_menu)";
		public const string LOBBY_UI_AI_RANKING_MENU = "panel(lobby_ui_ai_ranking_menu)";
		public const string LOBBY_UI_PVP_MENU_CHARACTER_DECK_INFO_POPUP = "panel(lobby_ui_pvp_menu_character_deck_info_popup)";
		public const string LOBBY_UI_PVP_MENU_CHARACTER_DECK_ABILITY_DETAIL_INFO = "panel(lobby_ui_pvp_menu_character_deck_ability_detail_info)";
		#endregion

		public const string LOBBY_UI_REPLAY = "panel(lobby_ui_replay)";
		public const string LOBBY_UI_WATCHING = "panel(lobby_ui_watching)";


		public const string MAIN_UI_TOAST = "panel(main_ui_toast)";
		public const string MAIN_UI_REQUESTINDICATOR = "panel(main_ui_loading)";
		public const string MAIN_UI_REWARD_ITEM = "panel(main_ui_reward_item)";

		public const string LobbyUI_Achievement = "panel(lobby_ui_Acheievment)";
		public const string LobbyUI_Mission = "panel(lobby_ui_mission)";


		/// <summary>
		/// Outside PrefabAssets, the bare name UiSceneLoading means this "UISceneLoading". The
		/// lowercase "uisceneloading" must be written as PrefabAssets.UiSceneLoading.
		/// </summary>
		public const string UiSceneLoading = "UISceneLoading";


		public const string LOBBY_UI_SELECT_ITEM = "panel(lobby_ui_select_item)";

		public const string UI_SEASONREWARDINFO_POPUP = "UI_SeasonRewardInfoPopup";
		public const string LOBBY_UI_SEASON_REWARD = "panel(lobby_ui_season_reward)";

		public const string UI_POPUP_GUIDE_DIALOGUE = "UI_GrowGuide";
		public const string UI_POPUP_GUIDE_SHOP = "UI_ShopGuide";
		public const string UI_LACKMATERIALPURCHASE_POPUP = "UI_LackMaterialPurchase_Popup";

		public const string UI_QUESTREFREASH_POPUP = "UI_RefreashQuestPopup";
		#endregion

		#region 강화 갯챠
		public const string ENCHANCE_RESULT = "img_combine_result";
		public const string ENCHANCE_SUCCESS = "img_enhance_success";
		public const string ENCHANCE_FAIL = "img_enhance_fail";
		public const string ENCHANCE_FULL_SUCCESS = "img_enhance_full_success";


		public const string GACHA_SCENE = "character_gacha_scene";
		public const string GACHA_OOPARTS = "ooparts_gacha_scene";
		public const string GACHA_RESULT = "panel(lobby_ui_shop_gacha)";
		public const string GACHA_OPEN = "Panel(gacha_open)";
		#endregion



		#region Sprite Grade Idx
		/// <summary>
		/// These prefixes end where a grade number can be appended. For example, "grade_" + 4 is
		/// "grade_4", the same text SpriteNames.GradeFormat gives when formatted with 4.
		/// </summary>
		public const string CHARACTER_SPRITE_GRADE = "grade_";
		public const string CHARACTER_SPRITE_GRADE_LINE = "img_character_frame_grade_";
		public const string CHARACTER_SPRITE_GRADE_BG = "img_character_bg_grade_";
		public const string CHARACTER_SPRITE_GRADE_DECK = "img_badge_grade_";
		public const string OOPARTS_SPRITE_GRADE = "oopart_grade_";
		public const string OOPARTS_SPRITE_GRADE_LINE = "img_ooparts_frame_grade_";
		public const string OOPARTS_SPRITE_GRADE_BG = "img_ooparts_back_";
		public const string HERO_SPRITE_STAR = "img_hero_star_";
		/// <summary>
		/// HERO_SKILL_SPRITE_STAR + 3 gives "img_heroskill_star_3", the same as
		/// string.Format(SpriteNames.ImgHeroskillStarFormat, 3).
		/// </summary>
		public const string HERO_SKILL_SPRITE_STAR = "img_heroskill_star_";

		public const string HERO_SKILL_SPRITE_BACK_BG_EMPTY = "img_character_heroskill_empty";
		public const string HERO_SKILL_SPRITE_BACK_BG_LOCK = "img_character_heroskill_lock";

		public const string HERO_SKILL_TOOLTIP = "TooltipUI_HeroSkillNew";

		/// <summary>
		/// Unlike the grade prefixes above, these two names end without an underscore.
		/// </summary>
		public const string ITEM_SPRITE_GRADE_LINE = "img_item_frame";
		public const string ITEM_SPRITE_GRADE_BG = "img_item_bg";

		#endregion

		#region Challenge
		public const string CHALLENGE = "Panel(Challenge)";
		public const string CHALLENGE_DETAILPOPUP = "Panel(ChallengeDetailPopup)";
		public const string CHALLENGE_START = "Panel(ChallengeStart)";
		public const string CHALLENGE_RETRY = "UI_ChallengeRetry_Popup";
		#endregion

		#region 퀘스트 / 일감
		public const string QUESTMENU = "Panel(lobby_ui_quest)";
		public const string TUTORIALQUESTMENU = "Panel(lobby_ui_quest_tutorial)";
		/// <summary>
		/// Holds the same text as PrefabAssets.UiTutorialOutQuest.
		/// </summary>
		public const string TUTORIALOUTQUEST = "ui_tutorial_out_quest";
		public const string TUTORIALNEXTQUEST = "Panel(lobby_ui_NextTutorialQuest)";
		#endregion

		public const string MATCH_RESPONSE_ALERT = "UI_MatchPopup";
		public const string UI_REMATCH_POPUP = "UI_RematchPopup";
		public const string UI_TEAMPLAY_POPUP = "UI_TeamplayPopup";
		public const string UI_TEAMPLAYFRIENDLIST_POPUP = "UI_Teamplay_friendlist_Popup";

		public const string ALERT_OBJ_TEAMINVITE = "Alert_obj(TeamInvite)";

		#region GameScene.
		public const string GAME_UI_STORY_SCRIPT = "ui_story_script";
		public const string GAME_UI_DICE_BUTTON = "GameUI_DiceButton";
		public const string GAME_UI_DESERT_ISLAND = "GameUI_MuIsland";
		public const string GAME_UI_SELECT_CANCEL = "SelectCancelPopup";
		public const string GAME_UI_OWNER_CARD = "GameUI_OwnerCard";
		public const string GAME_UI_FREE_PASS_CARD = "GameUI_FreePassCard";
		public const string GAME_UI_SELECT_PASS_CARD = "GameUI_SelectPassCard";
		public const string GAME_UI_TAKEOVER = "GameUI_TakeOver";
		public const string GAME_UI_TOLLLACK_CHOICE = "GameUI_TollLackChoice";
		public const string GAME_UI_LOANDESC = "GameUI_LoanDesc";
		public const string GAME_UI_BLOCK_INFO = "ui_blockinfo";
		public const string GAME_UI_SKILL_REVIVAL = "UI_SelectSkillRevival";

		public const string GAME_UI_TIP = "ui_story_tip_popup";
		public const string GAME_UI_MONEY_BALLOON = "MoneyBalloon";

		public const string GAME_UI_PVPRESULT = "GameUI_PVPResult";
		public const string GAME_UI_FRIENDRESULT = "GameUI_FriendResult";
		public const string GAME_UI_STORYRESULT = "GameUI_StoryResult";

		public const string GAME_UI_SELECT_HERO = "GameUI_Select_Hero";
		public const string GAME_UI_SELECT_OOPARTS = "GameUI_Select_Ooparts";
		public const string GAME_UI_SELECT_MUDO = "GameUI_Select_Mudo";
		public const string GAME_UI_DECIDE_LOSE = "GameUI_Decide_Lose";

		public const string GAME_UI_STORY_EXIT = "GameUI_StoryExit";

		//페이즈 & 턴 카운트.
		public const string GAME_UI_PHASE_MIDDLE = "ui_notice_phase_middle";
		public const string GAME_UI_PHASE_SECOND_HALF = "ui_notice_phase_second_half";

		public const string GAME_UI_EVENT = "GameUI_CornerEventToast";

		public const string GAME_UI_TURNCOUNT = "ui_notice_turn_count";

		public const string GAME_UI_MISSIONALERT = "UI_MissionAlert";

		public const string GAME_UI_SPRITE_MONEY_BG = "Sprite(MoneyBG)";
		public const string GAME_UI_LABEL_LEVEL = "Label(Level)";
		public const string GAME_UI_SPRITE_PLAYERBAR_GRADE = "playerbar_grade";
		public const string GAME_UI_SPRITE_ICON_MONEY = "icon_money";
		public const string GAME_UI_SPRITE_ICON_SOLDIER = "icon_soldier";
		/// <summary>
		/// Holds the same text as SpriteNames.GradeFormat, so both give "grade_5" for 5.
		/// </summary>
		public const string GAME_UI_SPRITE_GRADE_VARIANT = "grade_{0}";
		public const string GAME_UI_LABEL_RANK = "Label(Rank)";
		public const string GAME_UI_SPRITE_ARROW_INCREASE = "arrow_increase";
		public const string GAME_UI_SPRITE_ARROW_DECREASE = "arrow_decrease";
		public const string GAME_UI_SPRITE_TEAM_BLUE = "img_blue";
		public const string GAME_UI_SPRITE_TEAM_BLUE_BACKGROUND = "img_blue_bg";
		public const string GAME_UI_SPRITE_TEAM_MARBLE = "img_marble";
		public const string GAME_UI_SPRITE_TEAM_MARBLE_BACKGROUND = "img_marble_bg";

		public const string GameUiSpriteTollBG = "Sprite(TollBG)";
		public const string GameUiLabelToll = "Label(Toll)";
        /// <summary>
        /// GameUiBoardIcon and GameUiBoardPan hold the same text as GameObjects.BoardIcon and
        /// GameObjects.BoardPan.
        /// </summary>
        public const string GameUiBoardIcon = "board_icon";
        public const string GameUiBoardPan = "board_pan";
        public const string GameUiLandMarkRate = "LandMarkRate";
        public const string GameUiLabelRate = "Label(Rate)";
        public const string GameUi_Warning_Balloon = "Warning_balloon";

        public const string GameUI_LandBalloonMessage = "GameUI_LandBalloonMessage";
        public const string GameUI_GuideCritical = "GameUI_GuideCritical";

        public const string PrefabGameUiEmoticonNew = "EmoticonNew";
#endregion

		#region MainScene
		public const string MAIN_UI_PLAYER_INFO = "panel(main_ui_player_info_popup)";
		#endregion

		#region Common.
		public const string REGIST_USER_IDX = "regist_user_idx";
		#endregion

		/// <summary>
		/// These are strings whose text matches names such as H_PVPCHAPTER.CHAPTER_WORLDHERO. They
		/// do not hold that member's number, which GameKind carries instead.
		/// </summary>
		public const string CHAPTER_WORLDHERO = "CHAPTER_WORLDHERO";
		public const string CHAPTER_WORLDWAR = "CHAPTER_WORLDWAR";
		public const string CHAPTER_GODWAR = "CHAPTER_GODWAR";

		#region 퀵슬롯 매칭할 키.
		/// <summary>
		/// Each of the five keys has different text, and data_heroSkill is the only one with a
		/// capital letter. A case-sensitive match needs that casing exactly.
		/// </summary>
		public const string KEY_DATA_CHAR = "data_character";
		public const string KEY_DATA_OOPARTS = "data_ooparts";
		public const string KEY_DATA_HEROSKILL = "data_heroSkill";
		public const string KEY_DATA_DICE = "data_dice";
		public const string KEY_ADVENTURE_ITEM = "data_adventure_item";
		#endregion
		
		#region 인게임 서바이벌 정보 키

		public const string ICON_GEM = "icon_gem";
		public const string ICON_GOLD = "icon_gold";
		public const string ICON_BALLOON = "icon_balloon";

		#endregion

		#region 스토리 스크립트 관련 키

		public const string KEY_STORYSCRIPTREAD = "Key_StryScriptrReadHsitory";
		#endregion

		#region 보드 탈것 프리팹

		public const string Prefab_Vehicle_SpaceShuttle = "Vehicle_SpaceShuttle";
		public const string Prefab_Vehicle_QueenElizabeth = "Vehicle_QueenElizabeth";
		public const string Prefab_vehicle_Concord = "vehicle_concord";
		public const string Prefab_vehicle_Bus = "vehicle_bus";
		public const string Prefab_vehicle_Santamaria = "vehicle_santamaria";
		public const string Prefab_vehicle_Pinta = "vehicle_pinta";
		public const string Prefab_vehicle_Ballooning = "vehicle_ballooning";

		#endregion

		#region 코너랜드 비주얼 GO

		public const string Ani_Corner = "ani_corner";
		public const string Ani_Normal = "ani_normal";

		#endregion

		#region 코너랜드 이펙트 GO

		public const string BlockInfo = "BlockInfo";
		public const string BlockInfo_Corner = "BlockInfo_Corner";
		public const string Board_Effect_00 = "board_effect_00";
		public const string Board_Effect_00_Prefab = "board_effect_00_Prefab";
		public const string Board_Effect_01 = "board_effect_01";
		public const string Board_Effect_01_Prefab = "board_effect_01_Prefab";
		public const string Board_Obj_Cursor1_0_Prefab = "board_obj_cursor1_0_Prefab";
		public const string Board_Obj_Cursor1_1_Prefab = "board_obj_cursor1_1_Prefab";
		public const string Construction_Zone = "construction_zone";
		public const string Cursor_Block = "Cursor_Block";
		public const string Cursor_Corner = "Cursor_Corner";
		/// <summary>
		/// Fx_18_Support_Money, Fx_Capital_Ravin and Fx_Capital_Up are the three names
		/// GetFxAssetNameFromEffectKind returns, for kinds 10, 16 and 14 in that order.
		/// </summary>
		public const string Fx_18_Support_Money = "Fx_18_Support_money";
		public const string Fx_Capital_Ravin = "fx_capital_ravin";
		public const string Fx_Capital_Up = "fx_capital_up";
		public const string Fx_Createshield = "fx_createshield";
		public const string Fx_Drop_Dynamite = "fx_drop_dynamite";
		public const string Fx_Duel = "fx_duel";

		public const string Fx_Block_Shield_Loop = "fx_block_shield_loop";
		public const string Fx_Hero_Icon_Get = "fx_hero_icon_get";
		public const string Fx_Heroskill_Activate = "fx_heroskill_activate";
		public const string Fx_Island_Effect = "fx_island_effect";
		public const string Fx_Landmark_Finish = "fx_landmark_finish";
		public const string Fx_Line_Color_Block = "fx_line_color_block";
		public const string Fx_Oopats_Activate = "fx_oopats_activate";

		public const string Fx_Queenofsnow_Debuff = "fx_queenofsnow_debuff";
		public const string Fx_Siren_L = "fx_siren_l";
		public const string Fx_Skill_Area_Nomal = "fx_skill_area_nomal";
		public const string Fx_Skill_Area_Corner = "fx_skill_area_corner";
		public const string Fx_Team_Skill1 = "fx_team_skill1";
		public const string Fx_Tourist_Bless = "fx_tourist_bless";

		public const string Fx_Troops_Down = "fx_troops_down";
		public const string Fx_Troops_Up = "fx_troops_up";
		public const string Fx_Tour_Up = "fx_tour_up";
		public const string Fx_Tourist_Gain = "fx_tourist_gain";

		public const string Ui_Game_Start = "ui_game_start";
		public const string Ui_Stepcounter = "ui_stepcounter";

		#endregion

		#region 코너랜드 사운드 GO

		public const string Sound_Golden_Key = "Golden_key";
		public const string Sound_Historic_Site = "Historic_site";
		public const string Sound_In_Arrive_Toursite = "IN_ARRIVE_TOURSITE";
		public const string Sound_In_Hero_Use = "IN_HERO_USE";
		public const string Sound_Salary_Get = "Salary_Get";
		public const string Sound_Start_Point = "Start_point";

		/// <summary>
		/// These are eighteen clip names spelled out from One to Eighteen. Each whole number from 1
		/// to 18 has a matching name, and nothing here covers 0 or values above 18.
		/// </summary>
		public const string Sound_DiceNumber_One = "One";
		public const string Sound_DiceNumber_Two = "Two";
		public const string Sound_DiceNumber_Three = "Three";
		public const string Sound_DiceNumber_Four = "Four";
		public const string Sound_DiceNumber_Five = "Five";
		public const string Sound_DiceNumber_Six = "Six";
		public const string Sound_DiceNumber_Seven = "Seven";
		public const string Sound_DiceNumber_Eight = "Eight";
		public const string Sound_DiceNumber_Nine = "Nine";
		public const string Sound_DiceNumber_Ten = "Ten";
		public const string Sound_DiceNumber_Eleven = "Eleven";
		public const string Sound_DiceNumber_Twelve = "Twelve";
		public const string Sound_DiceNumber_Thirteen = "Thirteen";
		public const string Sound_DiceNumber_Fourteen = "Fourteen";
		public const string Sound_DiceNumber_Fifteen = "Fifteen";
		public const string Sound_DiceNumber_Sixteen = "Sixteen";
		public const string Sound_DiceNumber_Seventeen = "Seventeen";
		public const string Sound_DiceNumber_Eighteen = "Eighteen";

		public const string Sound_In_Move_Space_Shuttle = "IN_MOVE_SPACE_SHUTTLE";
		public const string Sound_In_Move_Ship_Elizaberh = "IN_MOVE_SHIP_ELIZABERH";
		public const string Sound_In_Move_Airplane_Concorde = "IN_MOVE_AIRPLANE_CONCORDE";
		public const string Sound_In_Move_Bus_Nasa = "IN_MOVE_BUS_NASA";
		public const string Sound_In_Move_Ship_Santa = "IN_MOVE_SHIP_SANTA";
		public const string Sound_In_Move_Ship_Pinta = "IN_MOVE_SHIP_PINTA";
		public const string Sound_Explore_Columbia = "EXPLORE_COLUMBIA";
		public const string Sound_Explore_Cruise = "EXPLORE_CRUISE";
		public const string Sound_Explore_Time = "EXPLORE_TIME";

		#endregion

		/// <summary>
		/// This is a static field, not readonly, so any code can assign a new Vector3 to it and
		/// every later reader sees the change. Vector3 is a struct, so a read hands out a copy, and
		/// changing x on that copy leaves the field alone. The value is (-0.2, -0.2, -0.2), which
		/// is Vector3.one scaled by -0.2.
		/// </summary>
		public static Vector3 BUTTON_TWEENSCALEVALUE = Vector3.one * -0.2f;

		/// <summary>
		/// Each of these five values is a single separate bit, so they can be combined with | and
		/// tested with &amp;. For example, SELECT_TYPE_CHAR | SELECT_TYPE_OOPARTS is 0x05, and 0x05
		/// &amp; SELECT_TYPE_HERO is 0.
		/// </summary>
		public const int SELECT_TYPE_CHAR = 0x01;
		public const int SELECT_TYPE_HERO = 0x02;
		public const int SELECT_TYPE_OOPARTS = 0x04;
		public const int SELECT_TYPE_DICE = 0x08;
		public const int SELECT_TYPE_MUDO = 0x10;

		/// <summary>
		/// Both limits are floats, and the Mudo limit (30) is twice the general one (15).
		/// </summary>
		public const float SELECT_TIMELIMIT = 15.0f;
		public const float SELECT_TIMELIMIT_MUDO = 30.0f;

		public const float TELEPORT_ANI_DURATION = 0.25f;

		public const int MAX_FRIENDLIST = 40;

		#region Adventure

		/// <summary>
		/// These plain ints run from 1 to 3 and are separate from the AdventureType enum, whose
		/// members take H_ADVENTURE values. Nothing in this class ties the two together.
		/// </summary>
		public const int SPACEADVENTURE = 1;
		public const int RUINSADVENTURE = 2;
		public const int TIMEADVENTURE = 3;

		#endregion

		public const int NICKNAMEPRODUCT = 93000;

		public const string CHAR_3D_MODEL_TEXTURE = "lobby_char_3d_model";

		public const string GooglePlayStoreURL = "com.google.android.play.games";

		/// <summary>
		/// 컨슈머 리서치 설문조사 페이지로 리다이렉션합니다.
		/// </summary>
		public const string ConsumerResearchURL = "https://forms.example/consumer-research";

		
	}
}
