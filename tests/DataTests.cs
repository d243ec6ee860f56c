// Part data: the game tables (TableMGR and its *InfoData tables, loaded from JSON as the patch window loads
// them), the strings (StrMGR) and the constants' rules (Global). The tables' files are not shipped: each test
// writes the few rows it needs where the loader reads them.
using System;
using System.Collections.Generic;
using System.IO;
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
	public void Tables_LoadedAsThePatchWindowDoes_AnswerTheLookupsTheGameUses()
	{
		Downloaded("CharHero", "[{\"HeroIdx\":101,\"charResIdx\":5,\"OnOff\":1,\"Stars\":1},{\"HeroIdx\":102,\"charResIdx\":5,\"OnOff\":0,\"Stars\":2}]");
		Downloaded("Char", "[{\"ResIdx\":4,\"CharNameStrIdx\":15364},{\"ResIdx\":5,\"CharNameStrIdx\":15362}]");
		Downloaded("CharCard", "[{\"CardIdx\":7,\"ResIdx\":5,\"Grade\":3,\"OnOff\":1},{\"CardIdx\":8,\"ResIdx\":5,\"Grade\":4,\"OnOff\":0}]");
		Downloaded("CharSlotInfo", "[{\"Grade\":3,\"OopartsSlot\":[1,2,0],\"HeroSlot\":[1]},{\"Grade\":4,\"OopartsSlot\":[1,2,3],\"HeroSlot\":[1,1]}]");
		Downloaded("RES_ObjectAni", "[{\"Idx\":10,\"HaveNext\":\"Y\",\"ObjectName\":\"balloon\",\"EventAni\":[\"pop\"]},{\"Idx\":11,\"HaveNext\":\"n\",\"ObjectName\":\"balloon_2\"}]");
		Downloaded("Attendance", "[{\"LoginCnt\":1,\"ItemIdx\":300,\"ItemCnt\":5},{\"LoginCnt\":2,\"ItemIdx\":301,\"ItemCnt\":1}]");
		Downloaded("System", "[{\"ID\":\"KEY_MAX_LIMIT\",\"val\":30},{\"ID\":\"INGAME_SPEED\",\"val\":150}]");
		Strings("TxOutgameUI", "{\"s0\":\"zero\",\"s1\":\"one\",\"s2\":\"Marco\",\"s3\":\"three\",\"s4\":\"Polo\"}");
		SingletonGO<StrMGR>.Instance.LoadStrings();

		TableMGR tables = Load(t => t.CharHeroInfoData, t => t.CharacterInfoData, t => t.CharCardInfoData, t => t.CharSlotInfoData,
			t => t.ResourceObjectAniInfoData, t => t.AttendanceInfoData, t => t.SystemInfoData);

		Assert.Equal(5, tables.GetCharInfoByHeroIdx(101).ResIdx);
		Assert.Equal("Marco", tables.GetCharacterName(101)); // hero -> character -> packed string index (15 << 10 | 2)
		Assert.Equal("Marco", SingletonGO<StrMGR>.Instance.GetCharacterName(7));
		Assert.Equal(2, tables.GetCharCardInfoByResIdx(5).Count);
		Assert.Null(tables.GetCharCardInfoByIdx(8, false)); // switched off for this service
		Assert.Equal(8, tables.GetCharCardInfoByIdx(8).CardIdx);
		Assert.Equal("A", tables.CharacterGradeConverter(tables.GetCharCardInfoByIdx(7).Grade)); // the grade's sprite name
		Assert.Equal("SSS", tables.CharacterGradeConverter((int)Global.GradeIdx.SSS));
		Assert.Equal(2, tables.CharSlotInfoData.FindFromAllowOpartsCount(3));
		Assert.Equal(3, tables.CharSlotInfoData.FindFromAllowOpartsCount(4));
		Assert.Equal(0, tables.CharSlotInfoData.FindFromAllowOpartsCount(9));
		Assert.Equal(301, tables.GetAttendanceInfoByLoginCnt(2).ItemIdx);
		Assert.Equal(30, tables.SystemInfoData.GetKeyMaxLimit.val);
		Assert.Equal(-1, tables.SystemInfoData.FindFromId("NO_SUCH_ROW"));
		Assert.Equal(1.5f, tables.SystemInfoData.InGameSpeed);

		List<CResObjectAniInfo> chain = tables.GetResObjectAniByIdx(10);
		Assert.Equal(new[] { "balloon", "balloon_2" }, chain.ConvertAll(r => r.ObjectName));
		Assert.Equal(new[] { "pop" }, chain[0].EventAni);
		Assert.Single(tables.GetResObjectAniByIdx(11));
		Assert.Null(tables.GetResObjectAniByIdx(12));
	}

	[Fact]
	public void Table_ADownloadedCopyWinsOverTheShippedOne_WhichIsReadWhenNothingWasDownloaded()
	{
		Player.ResourcesFolder = Path.Combine(Player.DataFolder, "shipped");
		Shipped("Attendance", "[{\"LoginCnt\":1,\"ItemIdx\":100,\"ItemCnt\":1}]");
		Shipped("Char", "[{\"ResIdx\":5,\"CharNameStrIdx\":1}]");
		Downloaded("Attendance", "[{\"LoginCnt\":1,\"ItemIdx\":200,\"ItemCnt\":1}]");

		TableMGR tables = Load(t => t.AttendanceInfoData, t => t.CharacterInfoData);

		Assert.Equal(200, tables.GetAttendanceInfoByLoginCnt(1).ItemIdx);
		Assert.Equal(1, tables.GetCharInfoByResIdx(5).CharNameStrIdx);
	}

	[Fact]
	public void MapTables_AreReadByKeyWhenFirstAskedFor_AndAgainOnlyAfterAPatch()
	{
		Downloaded("SlotData/world_setting", "[{\"GameMode\":\"PVP\",\"MapFileName\":\"world\",\"MapSize\":9,\"StartMoney\":500}]");
		Downloaded("SlotData/world_map", "[{\"SlotIndex\":0,\"BlockIdx\":1,\"ColorIdx\":2},{\"SlotIndex\":1,\"BlockIdx\":5,\"Owner\":1,\"BuildLevel\":2}]");
		TableMGR tables = SingletonGO<TableMGR>.Instance;

		Assert.Equal(500, tables.SettingInfoData.FindFromKey("world").StartMoney); // AppMGR: the board file of the game
		List<CStageSlotInfo> slots = tables.StageSlotInfoData.FindFromKey("world"); // LandMGR: the board's slots
		Assert.Equal(new[] { 1, 5 }, slots.ConvertAll(x => x.BlockIdx));
		Assert.Equal(2, slots[1].BuildLevel);

		Downloaded("SlotData/world_setting", "[{\"MapFileName\":\"world\",\"StartMoney\":900}]");
		Assert.Equal(500, tables.SettingInfoData.FindFromKey("world").StartMoney);
		tables.Dirty = true; // a patch brought new tables
		tables.Reset();
		Assert.Equal(900, tables.SettingInfoData.FindFromKey("world").StartMoney);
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

	/// <summary>UIPatchWindow.LoadData: TableMGR's tables load (here the ones the test writes).</summary>
	static TableMGR Load(params Func<TableMGR, IResourceData>[] which)
	{
		TableMGR tables = SingletonGO<TableMGR>.Instance;
		tables.Reset();
		foreach (Func<TableMGR, IResourceData> table in which) table(tables).Load();
		return tables;
	}

	/// <summary>A table as the patch downloads it: Resource/NAME.json.txt, encrypted by the game's own resource encryption.</summary>
	static void Downloaded(string name, string json)
	{
		Write(Path.Combine(ComUtils.GetResourceDirectory(), name + ".json.txt"), ComUtils.AESEncrypt256((object)JsonMapper.ToObject(json)));
	}

	/// <summary>A table as the build ships it: Resources XML/KR/NAME.json (a text asset).</summary>
	static void Shipped(string name, string json)
	{
		Write(Path.Combine(Player.ResourcesFolder, "XML", "KR", name + ".json.txt"), json);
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
