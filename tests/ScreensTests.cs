// Part screens: ViewControllerMGR's stack of screens over the lobby (LobbyScene.Enter in LobbyTests.cs), a screen
// loaded by its prefab name (the prefab's components as the host registers them, Scenes.Register), the
// back key as BackButtonManager reads it, the common popup and the toast.
using System;
using System.Collections.Generic;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;

public class ScreensTests : EngineTest
{

	const string FriendRequests = "Panel(lobby_ui_friend_requestlist)";
	const string SeasonReward = "UI_SeasonRewardInfoPopup";

	static ViewControllerMGR Screens { get { return SingletonGO<ViewControllerMGR>.Instance; } }

	static LobbySceneController EnterLobby(TestServer server)
	{
		LobbySceneController lobby = LobbyScene.Enter(server);
		LobbyScene.Prefab(Global.AssetBundlePathes.Ui_Prefab_Lobby, FriendRequests);
		LobbyScene.PrefabAsset<UIPanel>(Global.AssetBundlePathes.Ui_Prefab_Lobby, FriendRequests).depth = 5;
		LobbyScene.Prefab(Global.AssetBundlePathes.Ui_Prefab_Popup, SeasonReward);
		LobbyScene.PrefabAsset<UIPanel>(Global.AssetBundlePathes.Ui_Prefab_Popup, SeasonReward).depth = 7;
		return lobby;
	}

	static ViewController OpenFriendRequests(ViewController.OnIntentCallBack onClosed = null)
	{
		return Screens.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, FriendRequests, GameCommon.m_UiCenter, null, onClosed);
	}

	[Fact]
	public void LoadAndInstantiate_PushesTheScreenNamedByItsPrefab_OverTheLobby_OneDepthStepHigherEach()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = EnterLobby(server);
			var intent = new Dictionary<string, object>();

			ViewController screen = Screens.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, FriendRequests, GameCommon.m_UiCenter, intent);

			Assert.IsType<LobbyUI_FriendRequestList>(screen);
			Assert.Equal(new ViewController[] { lobby, screen }, Screens.m_ActiveList);
			Assert.Same(screen, ViewControllerMGR.TopViewController);
			Assert.Equal(FriendRequests, screen.ViewID);
			Assert.Same(intent, screen.Intent);
			Assert.Same(GameCommon.m_UiCenter, screen.transform.parent);
			Assert.True(screen.AllowBackKey); // its CreateContents ran
			Assert.Equal(5 + 200, screen.RootPanel.depth); // the prefab's depth + 100 a stacked screen

			ViewController popup = Screens.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, SeasonReward, null, null, null, null, true);

			Assert.IsType<UIPopupSeasonReward>(popup);
			Assert.Equal(new ViewController[] { lobby, screen, popup }, Screens.m_ActiveList);
			Assert.Same(GameCommon.m_UiCenter, popup.transform.parent); // no parent given: the UI centre
			Assert.Equal(7 + 300, popup.RootPanel.depth);
			Assert.Equal(popup.RootPanel.depth - 2, lobby.m_LobbyUITopMenu.GetComponent<UIPanel>().depth); // the top menu goes under a popup
		}
	}

	[Fact]
	public void BackKey_ClosesTheTopScreen_AndHandsItsIntentReturnToTheScreenBelow()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = EnterLobby(server);
			BackButtonManager.Create();
			Dictionary<string, object> returned = null;
			ViewController screen = OpenFriendRequests(r => returned = r);
			Player.RunFrames(1);

			Player.ReleaseKey(KeyCode.Escape);
			Player.RunFrames(1);

			Assert.True(screen == null, "the screen was not destroyed");
			Assert.Equal(new ViewController[] { lobby }, Screens.m_ActiveList);
			Assert.Same(lobby, ViewControllerMGR.TopViewController);
			Assert.NotNull(returned);
			Assert.Equal(false, returned["AddFriend"]); // what LobbyUI_FriendRequestList returns
			Assert.Same(returned, lobby.IntentReturn);
			Assert.True(lobby.RootView.activeSelf);
		}
	}

	[Fact]
	public void BackKey_IsIgnoredWhileARequestIsInFlightOrAToastShows()
	{
		using (var server = new TestServer())
		{
			EnterLobby(server);
			LobbyScene.Prefab(Global.AssetBundlePathes.Ui_Prefab_Etc, "panel(main_ui_toast)");
			BackButtonManager.Create();
			ViewController screen = OpenFriendRequests();

			server.Hold();
			bool answered = false;
			WebRequest.IsPlay(r => answered = true);
			Player.ReleaseKey(KeyCode.Escape);
			Player.RunFrames(1);
			Assert.Same(screen, Screens.GetTopViewController()); // a request is in flight
			server.Release();
			Assert.True(LobbyScene.Pump(() => answered));

			Screens.ShowToast("busy");
			Player.ReleaseKey(KeyCode.Escape);
			Player.RunFrames(1);
			Assert.Same(screen, Screens.GetTopViewController()); // a toast shows

			Assert.True(LobbyScene.Pump(() => ViewControllerMGR.ToastViewController == null, 120));
			Player.ReleaseKey(KeyCode.Escape);
			Player.RunFrames(1);
			Assert.NotSame(screen, Screens.GetTopViewController());
		}
	}

	[Fact]
	public void AUniqueScreenHidesTheScreensBeneath_AndClosingItShowsThemAgain()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = EnterLobby(server);
			ViewController below = Screens.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, SeasonReward);
			LobbyScene.PrefabAsset<LobbyUI_FriendRequestList>(Global.AssetBundlePathes.Ui_Prefab_Lobby, FriendRequests).RenderTypeInfo = ViewController.RenderType.Unique;

			ViewController unique = OpenFriendRequests();

			Assert.True(unique.RootView.activeSelf);
			Assert.False(below.RootView.activeSelf);
			Assert.False(lobby.RootView.activeSelf);

			Screens.RemoveViewController(unique);

			Assert.Same(below, Screens.GetTopViewController());
			Assert.True(below.RootView.activeSelf);
			Assert.True(lobby.RootView.activeSelf);
		}
	}

	[Fact]
	public void OpeningAScreenAlreadyStacked_MovesItToTheTop_AndRedepthsBoth()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = EnterLobby(server);
			ViewController friends = OpenFriendRequests();
			ViewController popup = Screens.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, SeasonReward);
			Assert.Equal(5 + 200, friends.RootPanel.depth);
			Assert.Equal(7 + 300, popup.RootPanel.depth);

			ViewController again = Screens.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, FriendRequests, GameCommon.m_UiCenter, null, null, typeof(LobbyUI_FriendRequestList));

			Assert.Same(friends, again);
			Assert.Equal(new ViewController[] { lobby, popup, friends }, Screens.m_ActiveList);
			Assert.Equal(7 + 200, popup.RootPanel.depth);
			Assert.Equal(5 + 300, friends.RootPanel.depth);
			Assert.True(popup.RootView.activeSelf); // a stacked (not unique) top leaves the one beneath shown
		}
	}

	// The common popup's bundle, downloaded (its prefab's buttons are the host's, Scenes.Register).
	static void WireCommonPopup()
	{
		LobbyScene.Prefab(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup");
	}

	[Fact]
	public void CommonPopup_OpensOverTheTopScreen_AndItsOkButtonClosesItAndCallsBackOnce()
	{
		using (var server = new TestServer())
		{
			EnterLobby(server);
			WireCommonPopup();
			ViewController screen = OpenFriendRequests();
			int oks = 0;

			UI_CommonPopup popup = Screens.CreateCommonPopup("Title", "Text", () => oks++);

			Assert.Same(popup, Screens.GetTopViewController());
			Assert.True(popup.IsPop);
			Assert.Equal("Title", popup.m_Title.text);
			Assert.Equal("Text", popup.m_Text.text);
			Assert.Equal(new[] { true, false, false }, popup.m_Buttons.Select(b => b.gameObject.activeSelf).ToArray()); // OK only

			popup.m_Buttons[0].SendMessage("OnClick");

			Assert.Equal(1, oks);
			Assert.Same(screen, Screens.GetTopViewController());
			Player.RunFrames(1);
			Assert.True(popup == null, "the popup was not destroyed");

			UI_CommonPopup child = Screens.CreateCommonPopup("Title", "Text", () => oks++);
			Screens.RemoveViewController(screen); // a popup closes with the screen it opened over
			Assert.DoesNotContain(child, Screens.m_ActiveList);
			Assert.Equal(1, oks);
		}
	}

	[Theory]
	[InlineData(false, "ok")]
	[InlineData(true, "cancel")]
	public void CommonPopup_BackKeyAnswersCancelWhenThereIsACancel_ElseOk(bool withCancel, string expected)
	{
		using (var server = new TestServer())
		{
			EnterLobby(server);
			WireCommonPopup();
			BackButtonManager.Create();
			string answered = null;

			UI_CommonPopup popup = Screens.CreateCommonPopup("Title", "Text", () => answered = "ok", withCancel ? () => answered = "cancel" : (UI_CommonPopup.DelCancel)null);
			Assert.Equal(withCancel, popup.m_Buttons[1].gameObject.activeSelf);
			Player.ReleaseKey(KeyCode.Escape);
			Player.RunFrames(1);

			Assert.Equal(expected, answered);
			Assert.DoesNotContain(popup, Screens.m_ActiveList);
		}
	}

	[Fact]
	public void Toast_ShowsTheMessage_ReplacesAnEarlierOne_AndGoesAfterItsInterval()
	{
		using (var server = new TestServer())
		{
			LobbySceneController lobby = EnterLobby(server);
			LobbyScene.Prefab(Global.AssetBundlePathes.Ui_Prefab_Etc, "panel(main_ui_toast)");
			MainUI_Toast first = Screens.ShowToast("first");

			MainUI_Toast toast = Screens.ShowToast("second", 0, Global.ToastType.toast_default, 1f);
			Player.RunFrames(1);

			Assert.True(first == null, "the earlier toast is still there");
			Assert.Equal("second", toast.m_UiDefaultMessage.text);
			Assert.True(toast.m_ToastDefault.activeSelf);
			Assert.Same(toast, ViewControllerMGR.ToastViewController);
			Assert.True(lobby.m_IsToast);
			Assert.Equal(1000, toast.GetComponent<UIPanel>().depth);
			Assert.Equal(1, Screens.Count); // a toast is not stacked

			Player.RunFrames((int)(0.9f / Player.FrameTime));
			Assert.True(toast != null, "the toast went before its interval");
			Player.RunFrames((int)(0.3f / Player.FrameTime));
			Assert.True(toast == null, "the toast outlived its interval");
			Assert.Null(ViewControllerMGR.ToastViewController);
			Assert.False(lobby.m_IsToast);
		}
	}
}
