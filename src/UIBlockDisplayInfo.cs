/*
 * Shows the details popup for a board block. SetDisplay copies the block, its resource type and
 * the game settings into m_RecData. SetEventDisplay overlays an event's index, type and name on
 * that record. Both then call ShowBlockInfo, which hides every panel in m_RootObjList and turns on
 * one: the bless panel at index 0 when an event type is set, otherwise the panel chosen by block
 * type. Each Show method fills its panel from StrMGR and TableMGR, reading m_RecData, SettingInfo
 * and m_FlagName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public sealed class UIBlockDisplayInfo : UIItemDisplayInfo
{
	/// <summary>
	/// Event artwork for the bless panel; shown for non-hero events and hidden for hero events.
	/// </summary>
	public UITexture m_BlockEventIcon;

	public BlessInfo					BlessBlock;
	public StartInfo					StartBlock;
	public GoldKeyInfo					GoldKeyBlock;
	public NormalInfo					NormalBlock;
	public TransportInfo				TransportBlock;
	public TourInfo						TourBlock;
	public StoryInfo					StoryBlock;

	/// <summary>
	/// Panel roots by position: 0 bless, 1 start, 2 gold key, 3 normal, 4 transport, 5 tour, 6
	/// story, 7 and 8 the extra panels SetDisplay opens for types 102 and 101, so reaching type 101
	/// needs at least nine entries.
	/// </summary>
	public List<GameObject> m_RootObjList;

	/// <summary>
	/// Working record shared by SetDisplay, SetEventDisplay and every Show method; an EventType
	/// above zero switches the popup to the bless panel.
	/// </summary>
	public sealed class stRecData
	{
		public int		BlockId;
		public int		BlockType;
		/// <summary>
		/// Transport codes from the settings, one per transport slot; slots past its length are
		/// hidden.
		/// </summary>
		public int[]	TransportOrder;
		public int		NameStr;
		public int		DescStr;
		public int		EventType;
		public int		EventId;
	}
	[Space(20f)]
	private stRecData m_RecData = new stRecData();

	[Space(20f)]
	[SerializeField] UI_GoldMonkeyBlockInfo goldMonkeyBlockInfo;
	[Space(20f)]
	[SerializeField] UI_AngelDevilBlockInfo angelDevilBlockInfo;
	[Space(20f)]
	[SerializeField] GameObject	heroStatue;

	CSettingInfo SettingInfo;

	/// <summary>
	/// Flag sprite name, refreshed by ShowBlockInfo and applied by ShowNormal.
	/// </summary>
	string m_FlagName;

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	public void SetDisplay(BlockInfo BlockInfo, CSettingInfo settingInfo, CResBlockTypeInfo ResBlockInfo)
	{
		// Clearing the event fields makes ShowBlockInfo take the non-event branch, so a popup last
		// used for an event shows the block itself.
		m_RecData.EventId	= 0;
		m_RecData.EventType	= 0;

		SettingInfo = settingInfo;

		m_RecData.BlockId			= BlockInfo.Idx;
		m_RecData.BlockType			= BlockInfo.Type;

		m_RecData.NameStr			= BlockInfo.NameStrIdx;
		m_RecData.DescStr			= ResBlockInfo.BlockTypeDescStrIdx;
		// ShowTransport reads this array's Length, so the setting must hold an array.
		m_RecData.TransportOrder	= SettingInfo.MultiTransport_Order;

		// ShowBlockInfo deactivates every root in m_RootObjList, so the extra panels below must be
		// turned on after it or they would be hidden again.
		ShowBlockInfo();

		gameObject.SetActive(true);

		// Types 101 to 103 have no case in ShowBlockInfo's switch, so for them only the panel or
		// statue activated here is shown.
		switch (m_RecData.BlockType)
		{
		case 101:
			m_RootObjList[8].SetActive(true);
			CBlock block = null;
			angelDevilBlockInfo.Set(block);
			break;
		case 102:
			m_RootObjList[7].SetActive(true);
			// The gold monkey panel is given a new block set to build level zero rather than a
			// board block.
			CBlock gmBlock = new CBlock();
			gmBlock.CurBuildLevel = CBlock.eBuildLevel.LEVEL0;
			goldMonkeyBlockInfo.Set(gmBlock);
			break;
		case 103:
			heroStatue.SetActive(true);
			break;
		default:
			string err = string.Format("UIBlockDisplayInfo.SetDisplay() : Land block information is nothing!" + Environment.NewLine +
						"[BlockIndex] = {0}" + Environment.NewLine +
						"[BlockType] = {1}" + Environment.NewLine, BlockInfo.Idx, BlockInfo.Type);
					Debug.LogError(err);
			break;
		}
	}

	/// <summary>
	/// BlockId, BlockType, DescStr and TransportOrder stay as the last SetDisplay left them;
	/// NameStr is replaced so the bless title shows the event's string.
	/// </summary>
	public void SetEventDisplay(CBlockEventInfo BlockEventInfo)
	{
		m_RecData.EventId = BlockEventInfo.EventIdx;
		m_RecData.EventType = BlockEventInfo.EventType;
		m_RecData.NameStr = BlockEventInfo.EventStrIdx;

		ShowBlockInfo();

		gameObject.SetActive(true);
	}

	private void ShowBlockInfo()
	{
		// Looked up before the panels are chosen so ShowNormal can use it; a resource row must
		// exist for BlockId, since its result is dereferenced.
		m_FlagName = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(m_RecData.BlockId).FlagName;
		for (int i = 0; i < m_RootObjList.Count; i++)
		{
			m_RootObjList[i].SetActive(false);
		}

		// Any positive event type takes priority over the block type; block types with no case
		// below leave every panel hidden.
		if (m_RecData.EventType > 0) //이벤트로 넘어온 경우
		{
			ShowBless();
		}
		else//이벤트가 아닌 경우
		{
			switch (m_RecData.BlockType)
			{
			case 1:
				ShowNormal();
				break;
			case 2:
				ShowTransport();
				break;
			case 3:
				ShowTour();
				break;
			case 4:
				ShowGoldKey();
				break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 18:
			case 28:
				ShowStart();
				break;
			case 10:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 27:
				ShowStory();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// EventType chooses the content. Types 1 to 4 and 10 show event art and the event's formatted
	/// text. Type 7 treats EventId as a hero index and shows that hero's first skill. Other types
	/// set only the name.
	/// </summary>
	private void ShowBless()
	{
		m_RootObjList[0].SetActive(true);

		BlessBlock.m_BlessName.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.NameStr);

		switch (m_RecData.EventType)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 10:
			m_BlockEventIcon.gameObject.SetActive(true);
			BlessBlock.m_BlessHeroIcon.gameObject.SetActive(false);

			CBlockEventInfo BlockEventInfo = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(m_RecData.EventId);
			if (BlockEventInfo != null)
			{
				BlessBlock.m_BlessHeroName.text = SingletonGO<StrMGR>.Instance.GetString(BlockEventInfo.EventStrIdx);
				// The description is formatted with the event's first three parameters, so Aparam
				// needs at least three entries.
				BlessBlock.m_BlessHeroInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(BlockEventInfo.EventDeStrIdx), BlockEventInfo.Aparam[0], BlockEventInfo.Aparam[1], BlockEventInfo.Aparam[2]);
			}

			CResBlockEventInfo ResBlockEventInfo = SingletonGO<TableMGR>.Instance.GetResBlockEventByIdx(m_RecData.EventId);
			if (ResBlockEventInfo != null)
			{
				m_BlockEventIcon.mainTexture = ComUtils.AssetBundles.GetEventIcon<Texture>(ResBlockEventInfo.EventIcon);
			}
			break;
		case 7:
			m_BlockEventIcon.gameObject.SetActive(false);
			BlessBlock.m_BlessHeroIcon.gameObject.SetActive(true);

			// 0번째 가지고 있음 캐릭터 스킬만 보여준다.
			CCharInfo CharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(m_RecData.EventId);
			CCharHeroInfo CharHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_RecData.EventId, true);

			if (CharInfo != null)
			{
				CResCharHeroInfo ResCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(CharInfo.ResIdx);
				if (ResCharHeroInfo != null)
				{
					BlessBlock.m_BlessHeroIcon.mainTexture = ComUtils.AssetBundles.GetHeroIcon<Texture>("character_" + ResCharHeroInfo.ImagePrefab);
				}

				BlessBlock.m_BlessHeroName.text = SingletonGO<StrMGR>.Instance.GetString(CharInfo.CharNameStrIdx);
				if(CharHeroInfo.Skill[0] > -1)
				{
					CCharHeroSkillInfo CharHeroSkillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(CharHeroInfo.Skill[0]);
					if (CharHeroSkillInfo != null)
					{
						// Condition text, a line break, then the action text after an NGUI color
						// tag, formatted with the skill's first three parameters.
						BlessBlock.m_BlessHeroInfo.text =
							SingletonGO<StrMGR>.Instance.GetString(CharHeroSkillInfo.ConditionStrIdx) + "\n" +
							"[Ffc82cff]" +
							string.Format(SingletonGO<StrMGR>.Instance.GetString(CharHeroSkillInfo.ActionStrIdx),
							              CharHeroSkillInfo.Aparam[0], CharHeroSkillInfo.Aparam[1], CharHeroSkillInfo.Aparam[2]);
					}
				}
				else	// 아보카르트같은 영웅 스킬이 없는 캐릭터를 위해 만든거임
				{
					BlessBlock.m_BlessHeroInfo.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
				}
			}
			break;
		}
	}

	/// <summary>
	/// Maps story block types to the event index whose text and icon ShowStory displays. For
	/// example, 15 gives 2204, and 14 to 17 all share it; any other type returns -1.
	/// </summary>
	private int TempBlockTypeConvert(int blockType)
	{
		int oldThemeIdx = -1;
		switch (blockType)
		{
		case 14: case 15: case 16: case 17:
			oldThemeIdx = 2204;
			break;
		case 10:
			oldThemeIdx = 2206;
			break;
		case 13:
			oldThemeIdx = 2205;
			break;
		case 27:
			oldThemeIdx = 2207;
			break;
		case 12:
			oldThemeIdx = 2208;
			break;
		}

		return oldThemeIdx;
	}

	private void ShowNormal()
	{
		m_RootObjList[3].SetActive(true);

		NormalBlock.m_NormalName.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.NameStr);
		NormalBlock.m_NormalFlag.spriteName = m_FlagName;
		NormalBlock.m_NormalLandMarkIcon.MakePixelPerfect(); //등록된 사진의 사이즈로 조정
		NormalBlock.m_NormalTakeOverTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 3);
		NormalBlock.m_NormalChangeBless.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 8);
		NormalBlock.m_NormalChangeTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 5);

		//건물 변경 뿐일때는 안보여준다.
		if (m_RecData.EventId > 0)
			NormalBlock.m_NormalToBless.SetActive(true);
		else
			NormalBlock.m_NormalToBless.SetActive(false);

		// Labels are found by name among each level object's children, inactive ones included. The
		// level label is the transform named like the level object, and GetComponentsInChildren
		// also returns that object itself.
		for (int i = 0; i < NormalBlock.m_NormalLevel.Count; i++)
		{
			UILabel levelLabel = null;
			UILabel priceLabel = null;
			foreach (Transform TransformObj in NormalBlock.m_NormalLevel[i].GetComponentsInChildren<Transform>(true))
			{
				if (levelLabel == null && TransformObj.name.Equals(NormalBlock.m_NormalLevel[i].name))
				{
					levelLabel = TransformObj.GetComponent<UILabel>();
				}
				else if (priceLabel == null && TransformObj.name.Equals("Label(Price)"))
				{
					priceLabel = TransformObj.GetComponent<UILabel>();
				}
				else
				{
					continue;
				}
			}

			// Only levels 0 to 2 get a title; further entries keep their text.
			switch (i)
			{
			case 0:
				levelLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 0);
				break;
			case 1:
				levelLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 1);
				break;
			case 2:
				levelLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 2);
				break;
			default:
				break;
			}
		}
	}

	private void ShowTransport()
	{
		m_RootObjList[4].SetActive(true);
		TransportBlock.m_TransportTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 14);
		TransportBlock.m_TransportBuyTitle.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr);

		// Slot i shows TransportOrder[i]. The serialized icon, name and info lists need an entry
		// for every slot that is shown.
		for (int i = 0; i < TransportBlock.m_TransportList.Count; i++)
		{
			if (i >= m_RecData.TransportOrder.Length)
			{
				TransportBlock.m_TransportList[i].SetActive(false);
			}
			else
			{
				UISprite IconSprite = TransportBlock.m_IconSpriteList[i];
				UILabel NameLabel = TransportBlock.m_NameLabelList[i];
				UILabel InfoLabel = TransportBlock.m_InfoLabelList[i];

				// Serialized references take priority; the search by child name only fills those
				// left null.
				foreach (Transform TransformObj in TransportBlock.m_TransportList[i].GetComponentsInChildren<Transform>(true))
				{
					if (IconSprite == null && TransformObj.name.Equals("Sprite"))
					{
						IconSprite = TransformObj.GetComponent<UISprite>();
					}
					else if (NameLabel == null && TransformObj.name.Equals("Label(Name)"))
					{
						NameLabel = TransformObj.GetComponent<UILabel>();
					}
					else if (InfoLabel == null && TransformObj.name.Equals("Label(Info)"))
					{
						InfoLabel = TransformObj.GetComponent<UILabel>();
					}
					else
					{
						continue;
					}
				}

				string IconStr			= string.Empty;
				int NameStrIndex		= -1;
				int InfoStrIndex		= -1;
				// The code picks the icon and strings. For example, 23 gives sprite
				// "icon_queen_elizabeth", BLOCK string 25 and INGAMEUI string 17. An unknown code
				// keeps the empty and -1 sentinels, so that slot's widgets are not written.
				switch (m_RecData.TransportOrder[i])
				{
				case 22:
					IconStr			= "icon_bus";
					NameStrIndex	= 24;
					InfoStrIndex	= 15;
					break;
				case 23:
					IconStr			= "icon_queen_elizabeth";
					NameStrIndex	= 25;
					InfoStrIndex	= 17;
					break;
				case 24:
					IconStr			= "icon_concorde";
					NameStrIndex	= 26;
					InfoStrIndex	= 16;
					break;
				case 1140:
					IconStr = "icon_pinta";
					NameStrIndex = 75;
					InfoStrIndex = 17;
					break;
				case 1141:
					IconStr = "icon_santamaria";
					NameStrIndex = 76;
					InfoStrIndex = 16;
					break;
				default:
					break;
				}

				if (string.IsNullOrEmpty(IconStr) == false)
				{
					IconSprite.spriteName = IconStr;
				}

				if (NameStrIndex != -1)
				{
					NameLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.BLOCK, NameStrIndex);
				}

				if (InfoStrIndex != -1)
				{
					InfoLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.INGAMEUI, InfoStrIndex);
				}
			}
		}
	}

	private void ShowTour()
	{
		m_RootObjList[5].SetActive(true);
		TourBlock.m_TourName.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 113);
		TourBlock.m_TourFlag.gameObject.SetActive(false);
		TourBlock.m_TourTypetitle.gameObject.SetActive(false);
		int BuffProbability = 1;
		// Each tour level's widgets are searched among its children, stopping once all three are
		// found. Level i is titled with i + 1, and buff text is set only for the first three
		// levels.
		for (int i = 0; i < TourBlock.m_TourLevel.Count; i++)
		{
			BuffProbability *= 2;
			UILabel LevelTitleLabel = null;
			UILabel BuffValueLabel = null;
			UISprite GradeIconSprite = null;
			Transform[] TransformList = TourBlock.m_TourLevel[i].GetComponentsInChildren<Transform>(true);
			for (int j = 0; j < TransformList.Length; j++)
			{
				if (LevelTitleLabel != null && BuffValueLabel != null && GradeIconSprite != null)
					break;

				Transform TransformObj = TransformList[j];
				if (LevelTitleLabel == null && TransformObj.name.Equals("Label(LevelTitle)"))
				{
					LevelTitleLabel = TransformObj.GetComponent<UILabel>();
				}
				else if (BuffValueLabel == null && TransformObj.name.Equals("Label(Buff)"))
				{
					BuffValueLabel = TransformObj.GetComponent<UILabel>();
				}
				else if (GradeIconSprite == null && TransformObj.name.Equals("Sprite"))
				{
					GradeIconSprite = TransformObj.GetComponent<UISprite>();
				}
				else
				{
					continue;
				}
			}

			LevelTitleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 11), (i + 1));
			switch (i)
			{
			case 0: BuffValueLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 245); break;
			case 1: BuffValueLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 246); break;
			case 2: BuffValueLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 247); break;
			}
		}
		TourBlock.m_TourDesc.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr);
	}

	private void ShowGoldKey()
	{
		m_RootObjList[2].SetActive(true);

		GoldKeyBlock.m_GoldKeyName.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 19);
		GoldKeyBlock.m_GoldKeyInfo.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr);
	}

	private void ShowStart()
	{
		m_RootObjList[1].SetActive(true);

		// NameLabel is optional; clearing it first leaves it blank for the types that never set
		// it: 5, 7, 18 and 28.
		if (StartBlock.NameLabel != null)
		{
			StartBlock.NameLabel.text = string.Empty;
		}

		// Each type gets its own icon. Types 5, 7, 8 and 28 insert a setting value into the
		// description: start money, island turns or trip cost. Type 6 uses the description as it
		// is. Type 18 gets only the name and change title set below.
		switch (m_RecData.BlockType)
		{
		case 5:
			StartBlock.m_StartIcon.spriteName = "icon_start";
			StartBlock.m_StartIcon.MakePixelPerfect(); //등록된 사진의 사이즈로 조정
			StartBlock.m_StartInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr), SettingInfo.StartPoint_GetMoney.ToString());
			break;
		case 6:
			StartBlock.m_StartIcon.spriteName = "icon_welfarefundreceive";
			StartBlock.m_StartIcon.MakePixelPerfect(); //등록된 사진의 사이즈로 조정
			StartBlock.m_StartInfo.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr);
			if (StartBlock.NameLabel != null)
			{
				StartBlock.NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.NameStr);
			}
			break;
		case 7:
			StartBlock.m_StartIcon.spriteName = "icon_island";
			StartBlock.m_StartIcon.MakePixelPerfect(); //등록된 사진의 사이즈로 조정
			StartBlock.m_StartInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr), SettingInfo.Island_Turns.ToString());
			break;
		case 8:
			StartBlock.m_StartIcon.spriteName = "icon_spacetravel";
			StartBlock.m_StartIcon.MakePixelPerfect(); //등록된 사진의 사이즈로 조정
			StartBlock.m_StartInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr), SettingInfo.SpaceTrip_Cost.ToString());
			if (StartBlock.NameLabel != null)
			{
				StartBlock.NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.NameStr);
			}
			break;
		case 28:
			StartBlock.m_StartIcon.spriteName = "icon_worldtravel";
			StartBlock.m_StartIcon.MakePixelPerfect(); //등록된 사진의 사이즈로 조정
			StartBlock.m_StartInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(m_RecData.DescStr), SettingInfo.SpaceTrip_Cost.ToString());
			break;
		default:
			break;
		}

		StartBlock.m_StartName.text = SingletonGO<StrMGR>.Instance.GetString(m_RecData.NameStr);
		StartBlock.m_StartChangeTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 21);

		// The change row appears only when an event index is set.
		if (m_RecData.EventId > 0)
			StartBlock.m_StartChange.SetActive(true);
		else
			StartBlock.m_StartChange.SetActive(false);
	}

	private void ShowStory()
	{
		m_RootObjList[6].SetActive(true);

		// Event and resource rows must exist for the mapped index, as both are dereferenced below.
		int EventIdx = TempBlockTypeConvert(m_RecData.BlockType);
		CBlockEventInfo Event = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(EventIdx);
		CResBlockEventInfo ResEvent = SingletonGO<TableMGR>.Instance.GetResBlockEventByIdx(EventIdx);

		StoryBlock.storyName.text = SingletonGO<StrMGR>.Instance.GetString(Event.EventStrIdx);
		// ComUtils.StringFormat receives the whole parameter array, unlike ShowBless, which passes
		// exactly three entries.
		StoryBlock.storyInfo.text = ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(Event.EventDeStrIdx), Event.Aparam);
		StoryBlock.storyIcon.mainTexture = ComUtils.AssetBundles.GetEventIcon<Texture>(ResEvent.EventIcon);
	}

	//==================================================================================================
	#region ClassSetting
	[Serializable]
	public class BlessInfo
	{
		/// <summary>
		/// Serializable widget groups for each panel, assigned in the inspector and reached through
		/// the public fields above.
		/// </summary>
		public UISprite			m_BlessFlag;
		public UILabel			m_BlessName;

		public UITexture		m_BlessHeroIcon;
		public UILabel			m_BlessHeroName;
		public UILabel			m_BlessHeroInfo;

		public UILabel			m_BlessChangeTitle;
	}

	[Serializable]
	public class StartInfo
	{
		public GameObject		m_StartChange;

		public UISprite			m_StartIcon;
		public UILabel			m_StartName;

		public UILabel			m_StartChangeTitle;
		public UILabel			m_StartInfo;

		/// <summary>
		/// Optional; ShowStart checks it for null before writing.
		/// </summary>
		public UILabel			NameLabel;
	}

	[Serializable]
	public class GoldKeyInfo
	{
		public UILabel			m_GoldKeyName;
		public UILabel			m_GoldKeyInfo;
	}

	[Serializable]
	public class NormalInfo
	{
		public GameObject		m_NormalToBless;

		public UILabel			m_NormalName;
		public UISprite			m_NormalFlag;

		public UILabel			m_NormalChangeTitle;
		public UILabel			m_NormalChangeBless;

		public UITexture		m_NormalLandMarkIcon;

		/// <summary>
		/// Level rows; ShowNormal titles the first three.
		/// </summary>
		public List<GameObject> m_NormalLevel;

		public UILabel			m_NormalTakeOverTitle;
		public UILabel			m_NormalTakeOverPrice;

		public UILabel			m_NormalTollTitle;
		public UILabel			m_NormalTollPrice;
		public UISprite			TollPercentIcon;
		public UILabel			TollPercentTxt;
	}

	[Serializable]
	public class TransportInfo
	{
		/// <summary>
		/// Slot roots; the three lists below are indexed in parallel with this one.
		/// </summary>
		public List<GameObject> m_TransportList;
		public List<UISprite>	m_IconSpriteList;
		public List<UILabel>	m_NameLabelList;
		public List<UILabel>	m_InfoLabelList;
		public UILabel			m_TransportBuyTitle;
		public UILabel			m_TransportTitle;
	}

	[Serializable]
	public class TourInfo
	{
		public UILabel			m_TourName;
		public UISprite			m_TourFlag;
		public UILabel			m_TourTypetitle;
		/// <summary>
		/// Level rows; ShowTour titles each one and sets buff text for the first three.
		/// </summary>
		public List<GameObject> m_TourLevel;
		public UILabel			m_TourDesc;
	}

	[Serializable]
	public class StoryInfo
	{
		public UITexture		storyIcon;
		public UILabel			storyName;
		public UILabel			storyInfo;
	}
	#endregion
}
