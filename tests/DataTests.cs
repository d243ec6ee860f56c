// Part data: the game tables (TableMGR and its *InfoData tables, loaded from JSON as the patch window loads
// them): a table that the patch downloaded wins over the copy the game ships (src/Resources/XML/KR).
using System;
using System.IO;
using dalmeTra.BlueMarbleM.Client;
using LitJson;
using Xunit;

public class DataTests : EngineTest
{
	[Fact]
	public void Table_ADownloadedCopyWinsOverTheShippedOne_WhichIsReadWhenNothingWasDownloaded()
	{
		Downloaded("Attendance", "[{\"LoginCnt\":1,\"ItemIdx\":200,\"ItemCnt\":1}]");

		TableMGR tables = Load(t => t.AttendanceInfoData, t => t.CharacterInfoData);

		Assert.Equal(200, tables.GetAttendanceInfoByLoginCnt(1).ItemIdx);
		Assert.NotNull(tables.GetCharInfoByResIdx(101)); // the shipped copy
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

	/// <summary>A table as the patch downloads it: Resource/NAME.json.txt, encrypted by the game's own resource encryption.</summary>
	static void Downloaded(string name, string json)
	{
		string path = Path.Combine(ComUtils.GetResourceDirectory(), name + ".json.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, ComUtils.AESEncrypt256(JsonMapper.ToObject(json)));
	}
}
