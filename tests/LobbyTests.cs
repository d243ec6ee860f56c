// Part lobby: the lobby scene (LobbySceneController) entered as the program enters it after the title, and its
// menus opened through the lobby's own calls. The lobby needs a logged-in user, the tables the patch loads and
// the scene's wiring; here the user is the least a login leaves (a deck, a dice, a PvP record), the tables are
// the shipped ones (src/Resources/XML/KR) loaded as the patch loads them, the scene and the screens'
// prefabs are the host's (Scenes.Register: UI_Layer and its anchors, the camera, the top menu's panel and
// lists), the bundles are blank files and the game server is a listener on 127.0.0.1 answering in NetworkMGR's form.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : EngineTest
{

	[Fact]
	public void EnteringTheLobby_MakesItTheStackRoot_AndAsksTheServerForAGameToRejoin()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = LobbyScene.Enter(server);

			ViewControllerMGR screens = SingletonGO<ViewControllerMGR>.Instance;
			Assert.Same(lobby, screens.GetBackRootViewController());
			Assert.Same(lobby, screens.GetTopViewController());
			Assert.Same(lobby, ViewControllerMGR.TopViewController);
			Assert.Same(lobby.m_LobbyUITopMenu, screens.LobbyUITopMenu);
			Assert.Equal(LobbySceneController.LobbySceneStates.MainMenu, lobby.GetState());
			Assert.True(LobbyScene.Pump(() => server.Has("/battle/currentMap")), "the lobby never asked for the map after the rejoin check");
			Assert.Contains("/user/isplay", server.Paths);
		}
	}

	[Fact]
	public void PvpMenu_OpensThroughTheLobbysOwnCall_WithTheRankAndMapTheServerGave()
	{
		// The lobby's call, its two requests and the menu it opens with what they returned (the maps are PvpMap's two
		// rows), and the menu's first request.
		using (var server = new TestServer())
		{
			LobbySceneController lobby = LobbyScene.Enter(server);
			LobbyScene.Prefab(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_pvp_menu)");
			server.Answer("/battle/pvpstartinfo", "{'result':'Y','TotalRank':7,'AranaRank':3}");
			server.Answer("/battle/currentMap", "{'result':'Y','CurrentMapIdx':2,'NextMapIdx':1,'RemainTime':60}");
			int before = server.Paths.Length;

			lobby.OnPvpMenuClick();

			Assert.True(LobbyScene.Pump(() => SingletonGO<ViewControllerMGR>.Instance.GetTopViewController() is LobbyUI_PvpMenu), "the PvP menu never opened");
			LobbyUI_PvpMenu menu = (LobbyUI_PvpMenu)SingletonGO<ViewControllerMGR>.Instance.GetTopViewController();
			Assert.Equal(new[] { "/battle/pvpstartinfo", "/battle/currentMap" }, server.Paths.Skip(before).Take(2).ToArray());
			Assert.Equal(2, SingletonGO<AppMGR>.Instance.CurrentMapIdx);
			Assert.Equal("7", menu.m_TotalRankInfo.text);
			Assert.True(LobbyScene.Pump(() => server.Paths.Skip(before + 2).Contains("/battle/chestready")), "the PvP menu never asked for its chests");
		}
	}

	[Fact]
	public void PvpMenu_ClickedAgainWhileWaiting_AsksOnce_AndAFailedAnswerUnlocksTheLobbyToAskAgain()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = LobbyScene.Enter(server);
			server.Answer("/battle/pvpstartinfo", "{'result':'N','resCode':500,'resMessage':'busy'}");
			server.Hold();

			lobby.OnPvpMenuClick();
			lobby.OnPvpMenuClick(); // the button is blocked while the first request waits
			Assert.False(lobby.AllowBackKey);
			server.Release();
			Assert.True(LobbyScene.Pump(() => lobby.AllowBackKey), "the failed answer never unlocked the lobby");

			Assert.Single(server.Paths, "/battle/pvpstartinfo");
			Assert.Same(lobby, SingletonGO<ViewControllerMGR>.Instance.GetTopViewController());
			Assert.False(UICamera.ignoreAllEvents);
			lobby.OnPvpMenuClick();
			Assert.True(LobbyScene.Pump(() => server.Paths.Count(p => p == "/battle/pvpstartinfo") == 2), "the lobby did not let the PvP menu be asked for again");
		}
	}
}

/// <summary>The lobby scene as the program reaches it after the title's login and patch.</summary>
static class LobbyScene
{
	/// <summary>Runs frames at the player's pace until the condition holds (the server answers on its own thread).</summary>
	public static bool Pump(Func<bool> condition, int maxFrames = 300)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition()) return true;
			Player.RunFrames(1);
			Thread.Sleep(10);
		}
		return condition();
	}

	/// <summary>Loads the shipped tables (src/Resources/XML/KR) as the patch window loads them, each table that the game
	/// ships.</summary>
	public static TableMGR LoadShippedTables()
	{
		TableMGR tables = SingletonGO<TableMGR>.Instance;
		foreach (IResourceData table in (List<IResourceData>)typeof(TableMGR).GetField("Container", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tables))
		{
			string name = table.GetName();
			if (File.Exists(Path.Combine(Player.ResourcesFolder, "XML", "KR", name + ".json"))) table.Load();
		}
		return tables;
	}

	static byte[] assetsPack;

	/// <summary>The blank bundles that the stand-in's patch hands (its assets pack unpacked under AssetBundles), as the
	/// patch window leaves them.</summary>
	public static void PatchBundles()
	{
		GameServer.Server.Start(0);
		if (assetsPack == null)
			using (var http = new System.Net.Http.HttpClient())
				assetsPack = http.GetByteArrayAsync(GameServer.Server.Url + "bundles/Facebook/assets.zip").Result;
		using (var zip = new ZipArchive(new MemoryStream(assetsPack)))
			zip.ExtractToDirectory(Path.Combine(Application.persistentDataPath, "AssetBundles"), true);
	}

	/// <summary>Loads the shipped tables, makes the logged-in user, loads the Lobby
	/// scene as the host registers it and runs frames until the lobby has initialized.</summary>
	public static LobbySceneController Enter(TestServer server)
	{
		LoadShippedTables();

		server.Answer("/ads/lists", "{'result':'Y','ads':{'current':[]}}");
		server.Answer("/chat/history", "{'result':'Y','messages':[]}");

		// the stand-in's new player's card (the first CharCard row, in its own costume)
		JObject card = (JObject)GameServer.Tables.Rows("CharCard")[0];
		UserAccount account = SingletonGO<UserAccount>.Instance;
		account.UserInfo.CurDeck = new CUserDeck { UserChar = new UserCharCard { CharIdx = (int)card["CardIdx"], CostumeIdx = (int)card["CostumeIdx"] },
			UserHeros = new CharHero[0], UserOparts = new Oopart[0] };
		account.UserInfo.CurDice = new CUserDice();
		account.UserPvpInfo.Add(new UserPvpInfo { chapterId = (string)GameServer.Tables.Rows("PVPMode/PvpChapter")[0]["ChapterID"] });

		Scenes.Register();
		Prefab("lobby/theme", "lobbytheme-default");
		Prefab(Global.AssetBundlePathes.Ui_Prefab_Lobby, "uilobbymanagementmenu-default");
		Prefab("character", (string)GameServer.Tables.Row("RES_Char", "Idx", (int)card["ResIdx"])["Model"]); // the card's model (RES_Char; its costume's RES_Costume row names the same)
		Prefab("effect", "fx_character_shadow");

		LobbySceneController.isEnterLobbyFirst = false; // a new application
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityHelper.SceneManager.SceneNames.Lobby);
		Assert.True(LobbyScene.Pump(() => LobbySceneController.Instance != null && LobbySceneController.Instance.IsInitialized), "the lobby never initialized");
		Assert.True(LobbyScene.Pump(() => SingletonGO<NetworkMGR>.Instance.IsStateIdle), "the lobby's first requests were never answered");
		return LobbySceneController.Instance;
	}

	/// <summary>A prefab of the downloaded bundles: the bundle file (blank) and, for a prefab the host does not register, the components it carries.</summary>
	public static void Prefab(string bundleDirectory, string assetName, params Type[] components)
	{
		string file = Path.Combine(Application.persistentDataPath, "AssetBundles", (bundleDirectory + "/" + assetName).ToLowerInvariant());
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, new byte[] { 1 });
		if (components.Length > 0) Player.RegisterPrefab(assetName, components);
	}

	/// <summary>The prefab asset itself (as the bundle gives it to the game), to wire what its file would hold.</summary>
	public static T PrefabAsset<T>(string bundleDirectory, string assetName) where T : Component
	{
		return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadGameObject(bundleDirectory + "/" + assetName, assetName).GetComponent<T>();
	}

	public static T Child<T>(Component parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
