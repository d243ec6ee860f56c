// Part data: the game tables (TableMGR and its *InfoData tables, loaded from JSON as the patch window loads
// them), the strings (StrMGR) and the constants' rules (Global). The tables are the ones the game ships
// (src/Resources/XML/KR); a downloaded copy is written where the patch puts it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;
using LitJson;
using UnityEngine;
using Xunit;

public class DataTests : EngineTest
{
	readonly string shippedResources = Player.ResourcesFolder;

	public DataTests()
	{
		AppSettings settings = AppSettings.Instance; // read from the shipped settings before the tests' own resources stand in
		AppSettings.Instance.CurrentLanguage = AppSettings.eSupportLanguage.kr;
	}

	public override void Dispose()
	{
		Player.ResourcesFolder = shippedResources;
		base.Dispose();
	}

	// ---------------------------------------------------------------- tables

	[Fact]
	public void Tables_LoadedAsThePatchWindowDoes_FromTheShippedFiles_AnswerTheLookupsTheGameUses()
	{
		Strings("TxOutgameUI", "{\"s0\":\"zero\",\"s1\":\"one\"}");
		SingletonGO<StrMGR>.Instance.LoadStrings();

		TableMGR tables = LoadAll();

		Assert.Equal(1001, tables.GetCharInfoByHeroIdx(100101).ResIdx); // hero -> character
		Assert.Equal(3, tables.GetCharCardInfoByResIdx(101).Count); // the starter character's cards of three grades
		Assert.Equal("A", tables.CharacterGradeConverter(tables.GetCharCardInfoByIdx(10303).Grade)); // the grade's sprite name
		Assert.Equal("SSS", tables.CharacterGradeConverter((int)Global.GradeIdx.SSS));
		Assert.Equal(1, tables.CharSlotInfoData.FindFromAllowOpartsCount(1));
		Assert.Equal(3, tables.CharSlotInfoData.FindFromAllowOpartsCount(3));
		Assert.Equal(0, tables.CharSlotInfoData.FindFromAllowOpartsCount(99));
		Assert.Equal(tables.GetCharCardInfoByIdx(10101).CostumeIdx, tables.CostumeData.FindDefaultFromCharResIdxnGrade(101, 1, 1).CostumeIdx);
		Assert.Equal(30, tables.SystemInfoData.GetKeyMaxLimit.val);
		Assert.Equal(-1, tables.SystemInfoData.FindFromId("NO_SUCH_ROW"));
		Assert.Equal(1f, tables.SystemInfoData.InGameSpeed);
		Assert.Equal(3, tables.GetPvpStageInfoByChapterId("CHAPTER_WORLDHERO", 250).StageLV); // the arena level of 250 trophies
		tables.SetupArenaRewardList(); // every arena level has its stage
		Assert.Equal(10, tables.ArenaRewardList.Count);
		Assert.Null(tables.GetResObjectAniByIdx(12));
	}

	[Fact]
	public void Table_ADownloadedCopyWinsOverTheShippedOne_WhichIsReadWhenNothingWasDownloaded()
	{
		Downloaded("Attendance", "[{\"LoginCnt\":1,\"ItemIdx\":200,\"ItemCnt\":1}]");

		TableMGR tables = Load(t => t.AttendanceInfoData, t => t.CharacterInfoData);

		Assert.Equal(200, tables.GetAttendanceInfoByLoginCnt(1).ItemIdx);
		Assert.NotNull(tables.GetCharInfoByResIdx(101)); // the shipped copy
	}

	[Fact]
	public void MapTables_AreReadByKeyWhenFirstAskedFor_AndAgainOnlyAfterAPatch()
	{
		TableMGR tables = LoadAll();
		string board = tables.PvpMapInfoData.FindFromMapIdx(1).StageFileName; // the PvP map's board file

		// every board the tables name: the PvP maps', the story stages', the challenge's, the tutorial's
		List<string> boards = tables.PvpMapInfoData.Value.ConvertAll(m => m.StageFileName);
		boards.AddRange(tables.StoryModeInfoData.Value.ConvertAll(m => m.StageFileName));
		boards.AddRange(tables.ChallengeStageInfoData.Value.ConvertAll(m => m.StageFileName));
		boards.Add("TutorialStage_1-1_9");
		foreach (string file in boards)
		{
			CSettingInfo info = tables.SettingInfoData.FindFromKey(file); // AppMGR: the board file of the game
			List<CStageSlotInfo> slots = tables.StageSlotInfoData.FindFromKey(info.MapFileName); // LandMGR: the board's slots
			Assert.Equal((info.MapSize - 1) * 4, slots.Count);
			Assert.All(slots, slot => Assert.NotNull(tables.BlockInfoData.FindFromBlockIndex(slot.BlockIdx)));
		}
		CSettingInfo setting = tables.SettingInfoData.FindFromKey(board);

		Downloaded("SlotData/" + board + "_setting", "[{\"MapFileName\":\"world\",\"StartMoney\":900}]");
		Assert.Equal(setting.StartMoney, tables.SettingInfoData.FindFromKey(board).StartMoney);
		tables.Dirty = true; // a patch brought new tables
		tables.Reset();
		Assert.Equal(900, tables.SettingInfoData.FindFromKey(board).StartMoney);
	}

	// ---------------------------------------------------------------- strings

	[Fact]
	public void Strings_ByCategoryAndId_ByKey_AndByPackedIndex_WithEmptyTextWhenMissing()
	{
		Strings("TxOutgameUI", "{\"COMMON_OK\":\"OK\",\"COMMON_LOGIN\":\"Log in\"}");
		Strings("TxOutgameUI_2", "{\"first\":\"second table\"}");
		Strings("TxIngameUI", "{\"t\":\"in game\"}");
		StrMGR strings = SingletonGO<StrMGR>.Instance;

		strings.LoadStrings();

		Assert.Equal("Log in", strings.GetString(Category.OUTGAMEUI, 1));
		Assert.Equal("Log in", strings.GetString(15, 1));
		Assert.Equal("Log in", strings.GetString((15 << 10) | 1));
		Assert.Equal("Log in", strings.GetString(15, "COMMON_LOGIN"));
		Assert.Equal("COMMON_LOGIN", strings.GetKey(Category.OUTGAMEUI, 1));
		Assert.Equal("second table", strings.GetString(Category.OUTGAMEUI2, 0));
		Assert.Equal("in game", strings.GetString(StrMGR.Local.GAMEUI, 0));
		// missing: an empty text, or the text itself for UNKNOWN
		Assert.Equal("", strings.GetString(Category.OUTGAMEUI, 2));
		Assert.Equal("", strings.GetString(Category.MISSION, 0));
		Assert.Equal("", strings.GetString(15, "NO_SUCH_KEY"));
		Assert.Equal("", strings.GetString(-1));
		Assert.Equal("shown as is", strings.GetString(Category.UNKNOWN, "shown as is"));
	}

	[Fact]
	public void Strings_WithoutADownloadedLocale_ComeFromTheShippedTables()
	{
		AppSettings.Instance.CurrentLanguage = AppSettings.eSupportLanguage.jp;
		Player.ResourcesFolder = Path.Combine(Player.DataFolder, "shipped");
		Write(Path.Combine(Player.ResourcesFolder, "locale", "jp", "String", "TxOutgameUI.json.txt"), "{\"a\":\"shipped zero\",\"b\":\"shipped one\"}");

		SingletonGO<StrMGR>.Instance.LoadStrings();

		Assert.Equal("shipped one", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1));
		Assert.Equal("", SingletonGO<StrMGR>.Instance.GetString(Category.BLOCK, 0));
	}

	// ---------------------------------------------------------------- constants

	[Theory]
	[InlineData(10, Global.Fx_18_Support_Money)]
	[InlineData(14, Global.Fx_Capital_Up)]
	[InlineData(16, Global.Fx_Capital_Ravin)]
	[InlineData(0, "")]
	[InlineData(15, "")]
	public void EffectKind_GivesTheEffectAssetToSpawn_OrNone(int kind, string asset)
	{
		Assert.Equal(asset, Global.GetFxAssetNameFromEffectKind(kind));
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>UIPatchWindow.LoadData: TableMGR's tables load (here the ones given).</summary>
	static TableMGR Load(params Func<TableMGR, IResourceData>[] which)
	{
		TableMGR tables = SingletonGO<TableMGR>.Instance;
		tables.Reset();
		foreach (Func<TableMGR, IResourceData> table in which) table(tables).Load();
		return tables;
	}

	/// <summary>UIPatchWindow.LoadData: all of TableMGR's tables load; each of those the game ships loads from its file.</summary>
	static TableMGR LoadAll()
	{
		TableMGR tables = SingletonGO<TableMGR>.Instance;
		tables.Reset();
		foreach (IResourceData table in (List<IResourceData>)typeof(TableMGR).GetField("Container", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tables))
		{
			bool shipped = File.Exists(Path.Combine(Player.ResourcesFolder, "XML", "KR", table.GetName() + ".json"));
			if (shipped) table.Load();
			Assert.True(table.IsLoaded() == shipped, table.GetName());
		}
		return tables;
	}

	/// <summary>A table as the patch downloads it: Resource/NAME.json.txt, encrypted by the game's own resource encryption.</summary>
	static void Downloaded(string name, string json)
	{
		Write(Path.Combine(ComUtils.GetResourceDirectory(), name + ".json.txt"), ComUtils.AESEncrypt256((object)JsonMapper.ToObject(json)));
	}

	/// <summary>A string table as the patch unpacks it: Resource/locale/LANG/FILE.json.</summary>
	static void Strings(string file, string json)
	{
		Write(Path.Combine(ComUtils.GetResourceDirectory(), "locale", AppSettings.Instance.CurrentLanguage.ToString(), file + ".json"), json);
	}

	static void Write(string path, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}
}
