// Part app: the settings' server address and version (AppSettings and its build settings), the scene loading of
// UnityHelper.SceneManager, and billing's failure (InAppPurchaseManager on a store that a test sets up to decline).
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.InAppPurchase;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AppTests : EngineTest
{

	// ---------------------------------------------------------------- settings

	[Theory]
	[InlineData(AppSettings.eServiceMode.Development, "http://127.0.0.1:1/dev")]
	[InlineData(AppSettings.eServiceMode.Invalid, "")] // no mode, no server
	public void ConnectionAddress_IsTheBuildSettingsAddressOfTheServiceMode_UntilOneIsSetForThatMode(AppSettings.eServiceMode mode, string expected)
	{
		// Each mode gets its own address on one port, so the value read back shows which mode was
		// used: Development gives the dev address and Invalid gives an empty string.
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

		// Setting ConnectionAddress replaces the address of the current mode only. It reads back
		// at once, and after a mode change the build settings give the address again.
		settings.ConnectionAddress = "http://127.0.0.1:2/";
		Assert.Equal("http://127.0.0.1:2/", settings.ConnectionAddress);
		// Switches to Live unless the case is already Live, so with these two cases it always
		// switches to Live.
		settings.ServiceMode = mode == AppSettings.eServiceMode.Live ? AppSettings.eServiceMode.Release : AppSettings.eServiceMode.Live;
		Assert.NotEqual("http://127.0.0.1:2/", settings.ConnectionAddress); // set for the other mode only
	}

	[Theory]
	[InlineData(AppSettings.eServiceTarget.Korea, "1.0.0.0", "3.1.1.0")]
	[InlineData(AppSettings.eServiceTarget.Korea, "3.1.0.5", "3.1.1.0")]
	[InlineData(AppSettings.eServiceTarget.Korea, "3.1.1.0", "3.1.1.0")]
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
		// Each registered scene adds its name here when it actually loads, so loadedRoots shows
		// which loads happened and in what order.
		var loadedRoots = new List<string>();
		foreach (string name in new[] { UnityHelper.SceneManager.SceneNames.Lobby, UnityHelper.SceneManager.SceneNames.Title })
			UnityEngine.SceneManagement.SceneManager.RegisterScene(name, () => loadedRoots.Add(name));
		UnityHelper.SceneManager scenes = UnityHelper.MonoSingleton<UnityHelper.SceneManager>.Instance;
		// Unknown maps to an empty scene name, which is why loading it below loads nothing.
		Assert.Equal("InGameTutorial_origin", scenes.GetSceneName(UnityHelper.SceneManager.eSceneType.Tutorial));
		Assert.Equal("", scenes.GetSceneName(UnityHelper.SceneManager.eSceneType.Unknown));
		var progress = new List<float>();
		int loaded = 0;
		scenes.AddListenerSceneLoadProgress(progress.Add);
		scenes.AddListenerSceneLoaded(() => loaded++);

		scenes.LoadSceneAsync(UnityHelper.SceneManager.eSceneType.Lobby);
		// Runs frames until the loaded listener has fired, with 30 as RunUntil's limit; a false
		// return fails the test.
		Assert.True(Player.RunUntil(() => loaded > 0, 30));

		Assert.True(scenes.IsActiveScene(UnityHelper.SceneManager.eSceneType.Lobby));
		Assert.Equal(new[] { "Lobby" }, loadedRoots);
		// Comparing the list with a sorted copy of itself checks that the progress values never
		// went down.
		Assert.Equal(1f, progress.Last());
		Assert.Equal(progress.OrderBy(p => p), progress);

		// The listeners have already fired once. Title still loads here, and loaded staying at 1
		// shows they are not called again.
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

	[Fact]
	public void Purchase_OnAStoreThatAnswersUnpaid_ReportsFailureWithTheLocalText_AndNoReceipt()
	{
		// Both tables are loaded before TableMGR.GetShopProducts is read for Initialize.
		SingletonGO<TableMGR>.Instance.ShopGoodsData.Load();
		SingletonGO<TableMGR>.Instance.InAppData.Load();
		// This store declines every purchase with PaymentDeclined. The finally block sets
		// TestStore back to null so later tests do not inherit it.
		UnityPurchasing.TestStore = new TestStore { DeclineReason = PurchaseFailureReason.PaymentDeclined };
		try
		{
			InAppPurchaseManager iap = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance;
			Player.RunFrames(1);
			iap.Initialize(SingletonGO<TableMGR>.Instance.GetShopProducts());
			Assert.True(iap.IsInitialized);
			var results = new List<PurchasedResult>();
			// No frame runs between BuyProduct and Assert.Single, so the one failed result must be
			// reported during the call itself.
			iap.OnPurchasedResultCallback = results.Add;

			iap.BuyProduct(GemPack);

			PurchasedResult result = Assert.Single(results);
			Assert.False(result.Success);
			// The result names the product by its store code, not by the shop index 11.
			Assert.Equal("bm.gem.1", result.ProductId);
			// the local text of a failed payment (OUTGAMEUI 847; no string table is shipped, so empty) in place of the store's reason
			Assert.Equal(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 847), result.Error);
			Assert.Equal(PurchaseFailureReason.PaymentDeclined, result.PurchaseFailureReason);
			Assert.True(string.IsNullOrEmpty(result.Receipt));
			Assert.Equal(GemPack, iap.CurrentShopItem.ProductIdx);
		}
		finally { UnityPurchasing.TestStore = null; }
	}
}
