// The game tables as the game ships them (src/Resources/XML/KR): a new player through the host's
// scenes and the stand-in, whose patch window loads TableMGR's tables, to the lobby home, which shows the
// character card the stand-in gave from the same rows.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class TablesTests : EngineTest
{
	[Fact]
	public void ThePatchLoadsEachShippedTable_AndTheLobbyHomeShowsTheNewPlayersCardFromThem()
	{
		HostRun.ToLobby();

		TableMGR tables = SingletonGO<TableMGR>.Instance;
		foreach (IResourceData table in (List<IResourceData>)typeof(TableMGR).GetField("Container", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tables))
			if (File.Exists(Path.Combine(Player.ResourcesFolder, "XML", "KR", table.GetName() + ".json")))
				Assert.True(table.IsLoaded(), table.GetName());
		JObject starter = (JObject)GameServer.Tables.Rows("CharCard")[0];
		Assert.Equal((int)starter["CardIdx"], SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
		string grade = tables.CharacterGradeConverter((int)starter["Grade"]).ToLower();
		Assert.Contains("m_Grade  [grade_" + grade + "]", HostRun.Screen());
	}
}
