// Part app: the settings asset (AppSettings from Resources and its build settings), the scene loading of
// UnityHelper.SceneManager, billing (InAppPurchaseManager on the billing stand-in, which answers unpaid),
// ComUtils' PlayerPrefs objects and the game theme the lobby applies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.InAppPurchase;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AppTests : EngineTest
{

	// ---------------------------------------------------------------- settings

	[Fact]
	public void Settings_LoadedFromResources_NameTheServiceMarketAndTheServerOfTheBuildSettings_AndTakeAnAddressSetFromOutside()
	{
		AppSettings shipped = Resources.Load(AppSettings.SettingsAssetName) as AppSettings; // as AppSettings.Instance loads it
		Assert.NotNull(shipped);
		Assert.Equal(AppSettings.eServiceTarget.Global, shipped.ServiceTarget);
		Assert.Equal(AppSettings.eMarketKind.GooglePlayStore, shipped.MarketKind);
		Assert.Equal(AppSettings.eServiceMode.Development, shipped.ServiceMode);
		Assert.Equal("Global", shipped.currentBuildSettings.buildName);
		Assert.Equal("http://127.0.0.1:8080", shipped.ConnectionAddress);

		// the host (or a test) points the game at its server; the web requests go there
		using (var server = new TestServer())
		{
			Assert.Equal(server.Url, AppSettings.Instance.ConnectionAddress);
			bool answered = false;
			WebRequest.IsPlay(r => answered = r.Success);
			Assert.True(LobbyScene.Pump(() => answered));
			Assert.Equal(new[] { "/user/isplay" }, server.Paths);
			Assert.Equal((int)AppSettings.eServiceTarget.Global, (int)server.Requests[0].Body["header"]["ServiceTarget"]);
		}
	}

	[Theory]
	[InlineData(AppSettings.eServiceMode.Development, "http://127.0.0.1:1/dev")]
	[InlineData(AppSettings.eServiceMode.Release, "http://127.0.0.1:1/release")]
	[InlineData(AppSettings.eServiceMode.Live, "http://127.0.0.1:1/live")]
	[InlineData(AppSettings.eServiceMode.LocalTest, "http://127.0.0.1:1/local")]
	[InlineData(AppSettings.eServiceMode.Invalid, "")] // no mode, no server
	public void ConnectionAddress_IsTheBuildSettingsAddressOfTheServiceMode_UntilOneIsSetForThatMode(AppSettings.eServiceMode mode, string expected)
	{
		BuildSettings build = ScriptableObject.CreateInstance<BuildSettings>();
		build.serviceTarget = AppSettings.eServiceTarget.Global;
		build.market = AppSettings.eMarketKind.GooglePlayStore;
		build.addressToDevelopment = "http://127.0.0.1:1/dev";
		build.addressToRelease = "http://127.0.0.1:1/release";
		build.addressToLive = "http://127.0.0.1:1/live";
		build.addressToLocalTest = "http://127.0.0.1:1/local";
		AppSettings settings = ScriptableObject.CreateInstance<AppSettings>();
		settings.serviceTarget = AppSettings.eServiceTarget.Global;
		settings.marketKind = AppSettings.eMarketKind.GooglePlayStore;
		settings.buildSettings.Add(build);
		settings.ServiceMode = mode;

		Assert.Equal(expected, settings.ConnectionAddress);

		settings.ConnectionAddress = "http://127.0.0.1:2/";
		Assert.Equal("http://127.0.0.1:2/", settings.ConnectionAddress);
		settings.ServiceMode = mode == AppSettings.eServiceMode.Live ? AppSettings.eServiceMode.Release : AppSettings.eServiceMode.Live;
		Assert.NotEqual("http://127.0.0.1:2/", settings.ConnectionAddress); // set for the other mode only
	}

	[Theory]
	[InlineData(AppSettings.eServiceTarget.Korea, "1.0.0.0", "3.1.1.0")]
	[InlineData(AppSettings.eServiceTarget.Korea, "3.1.0.5", "3.1.1.0")]
	[InlineData(AppSettings.eServiceTarget.Korea, "3.1.1.0", "3.1.1.0")]
	[InlineData(AppSettings.eServiceTarget.Korea, "3.2.0.0", "3.2.0.0")]
	[InlineData(AppSettings.eServiceTarget.Korea, "4.0.0.0", "4.0.0.0")]
	[InlineData(AppSettings.eServiceTarget.Global, "1.0.0.0", "1.0.0.0")]
	public void ApplicationVersion_OfAKoreanDevelopmentBuild_IsAtLeast311(AppSettings.eServiceTarget target, string version, string sent)
	{
		AppSettings settings = ScriptableObject.CreateInstance<AppSettings>();
		settings.serviceTarget = target;
		settings.serviceMode = AppSettings.eServiceMode.Development;
		settings.applicationVersion = version;

		Assert.Equal(sent, settings.ApplicationVersion);
	}

	// ---------------------------------------------------------------- scenes

	[Fact]
	public void SceneManager_LoadsTheSceneOfAType_ReportsProgressUpToOne_AndCallsItsListenersOnce()
	{
		var loadedRoots = new List<string>();
		foreach (string name in new[] { UnityHelper.SceneManager.SceneNames.Lobby, UnityHelper.SceneManager.SceneNames.Title })
			UnityEngine.SceneManagement.SceneManager.RegisterScene(name, () => loadedRoots.Add(name));
		UnityHelper.SceneManager scenes = UnityHelper.MonoSingleton<UnityHelper.SceneManager>.Instance;
		Assert.Equal("InGameTutorial_origin", scenes.GetSceneName(UnityHelper.SceneManager.eSceneType.Tutorial));
		Assert.Equal("", scenes.GetSceneName(UnityHelper.SceneManager.eSceneType.Unknown));
		var progress = new List<float>();
		int loaded = 0;
		scenes.AddListenerSceneLoadProgress(progress.Add);
		scenes.AddListenerSceneLoaded(() => loaded++);

		scenes.LoadSceneAsync(UnityHelper.SceneManager.eSceneType.Lobby);
		Assert.True(Player.RunUntil(() => loaded > 0, 30));

		Assert.True(scenes.IsActiveScene(UnityHelper.SceneManager.eSceneType.Lobby));
		Assert.Equal(new[] { "Lobby" }, loadedRoots);
		Assert.Equal(1f, progress.Last());
		Assert.Equal(progress.OrderBy(p => p), progress);

		scenes.LoadScene(UnityHelper.SceneManager.eSceneType.Title); // the listeners were one-shot
		scenes.LoadScene(UnityHelper.SceneManager.eSceneType.Unknown); // no such scene: nothing loads
		Player.RunFrames(3);
		Assert.True(scenes.IsActiveScene(UnityHelper.SceneManager.eSceneType.Title));
		Assert.Equal(new[] { "Lobby", "Title" }, loadedRoots);
		Assert.Equal(1, loaded);
		Assert.Equal(1f, progress.Last());
	}

	// ---------------------------------------------------------------- billing

	const int GemPack = 11; // the shop's product index (the shipped ShopGoods); IAP row 1 names its store code

	static void ShopTables()
	{
		SingletonGO<TableMGR>.Instance.ShopGoodsData.Load();
		SingletonGO<TableMGR>.Instance.InAppData.Load();
		// the failure texts (OUTGAMEUI 846 cancelled, 847 failed), as the patch unpacks the string tables
		string file = Path.Combine(ComUtils.GetResourceDirectory(), "locale", AppSettings.Instance.CurrentLanguage.ToString(), "TxOutgameUI.json");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "{" + string.Join(",", Enumerable.Range(0, 848).Select(i => "\"k" + i + "\":\"s" + i + "\"")) + "}");
		SingletonGO<StrMGR>.Instance.LoadStrings();
	}

	[Fact]
	public void Billing_WithNoStore_ReportsThatPurchasingCannotStart()
	{
		ShopTables();
		InAppPurchaseManager iap = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance;
		Player.RunFrames(1);
		bool? initialized = null;
		iap.OnInitializedCallback = (ok, message) => initialized = ok;

		iap.Initialize(SingletonGO<TableMGR>.Instance.GetShopProducts());

		Assert.False(initialized);
		Assert.False(iap.IsInitialized);
	}

	[Theory]
	[InlineData(PurchaseFailureReason.PaymentDeclined, "s847")]
	[InlineData(PurchaseFailureReason.UserCancelled, "s846")]
	public void Purchase_OnAStoreThatAnswersUnpaid_ReportsFailureWithTheLocalText_AndNoReceipt(PurchaseFailureReason reason, string text)
	{
		ShopTables();
		UnityPurchasing.TestStore = new TestStore { DeclineReason = reason };
		try
		{
			InAppPurchaseManager iap = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance;
			Player.RunFrames(1);
			iap.Initialize(SingletonGO<TableMGR>.Instance.GetShopProducts());
			Assert.True(iap.IsInitialized);
			var results = new List<PurchasedResult>();
			iap.OnPurchasedResultCallback = results.Add;

			iap.BuyProduct(GemPack);

			PurchasedResult result = Assert.Single(results);
			Assert.False(result.Success);
			Assert.Equal("bm.gem.1", result.ProductId);
			Assert.Equal(text, result.Error);
			Assert.Equal(reason, result.PurchaseFailureReason);
			Assert.True(string.IsNullOrEmpty(result.Receipt));
			Assert.Equal(GemPack, iap.CurrentShopItem.ProductIdx);
		}
		finally { UnityPurchasing.TestStore = null; }
	}

	// ---------------------------------------------------------------- PlayerPrefs objects

	[Fact]
	public void SavePlayerPrefs_KeepsAnObject_ThatLoadPlayerPrefsGivesBackAfterARestart()
	{
		var saved = new UserDiceInfoPrefs { UserPrefs = new List<UserDiceInfo> { new UserDiceInfo { UserIdx = 77, DiceIdx = new List<int> { 3, 5 }, UserDiceIdx = new List<int> { 1, -1 }, First = new List<int> { 0, 0 }, FXOn = new List<int> { 2, 1 } } } };

		ComUtils.SavePlayerPrefs("UserDicePrefs", saved);
		string folder = Player.DataFolder;
		Player.Reset(); // the player quits; PlayerPrefs are read from its file again
		Player.DataFolder = folder;

		UserDiceInfoPrefs loaded = ComUtils.LoadPlayerPrefs<UserDiceInfoPrefs>("UserDicePrefs");
		UserDiceInfo user = Assert.Single(loaded.UserPrefs);
		Assert.Equal(77, user.UserIdx);
		Assert.Equal(new[] { 3, 5 }, user.DiceIdx);
		Assert.Equal(new[] { 2, 1 }, user.FXOn);
		Assert.Equal(77, ComUtils.LoadInfoPrefs<UserDiceInfoPrefs>("UserDicePrefs").UserPrefs[0].UserIdx); // the lobby's reader
		Assert.Null(ComUtils.LoadPlayerPrefs<UserDiceInfoPrefs>("NeverSaved"));
	}

	// ---------------------------------------------------------------- themes

	[Theory]
	[InlineData(true, "lobbytheme-winter(Clone)")]
	[InlineData(false, "lobbytheme-default(Clone)")] // its bundle is not there: the default lobby instead
	public void LobbyTheme_ChosenInTheSettings_LoadsItsOwnLobbyBundle_ElseTheDefault(bool bundleThere, string lobbyObject)
	{
		using (var server = new TestServer())
		{
			Config.GameTheme = 2;
			if (bundleThere) LobbyScene.Prefab("lobby/theme", "LobbyTheme-Winter", typeof(LobbyTheme));
			LobbyScene.Enter(server);

			LobbyTheme lobby = Assert.Single(UnityEngine.Object.FindObjectsOfType<LobbyTheme>());
			Assert.Equal(lobbyObject, lobby.name);
			Assert.Equal(2, JsonUtility.FromJson<dalmeTra.BlueMarbleM.Client.Data.ThemeDataTable.Data>(PlayerPrefs.GetString(Config.Key.GameThemeData)).ThemeIdx);
		}
	}
}
