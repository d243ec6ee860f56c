// The start (issue 12): the host's scenes, the logo scene opening the title, the guest button sending the
// login to the settings' address, the terms for a player the server does not know, and the patch check
// asking the same address after the login and the server list.
using System;
using System.Linq;
using System.Text;
using System.Threading;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	// Frames at the player's pace: the server answers on its own thread.
	static bool Run(Func<bool> condition, int frames = 600)
	{
		for (int i = 0; i < frames && !condition(); i++) { Player.RunFrames(1); Thread.Sleep(2); }
		return condition();
	}

	static bool Shows(string name) { GameObject go = GameObject.Find(name); return go != null && go.activeInHierarchy; }

	static void OpenTitle(TestServer server)
	{
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Assert.True(Run(() => Shows("DeviceLogin")), "the title never showed its guest button");
		Assert.Contains("v" + AppSettings.Instance.ApplicationVersion, Program.Screen());
		Assert.Empty(server.Requests);
	}

	[Fact]
	public void TheGuestButtonLogsIn_AndThePatchCheckAsksTheSameAddress()
	{
		using (var server = new TestServer((path, body) =>
			path == "/resource/last" ? Tuple.Create(503, Encoding.UTF8.GetBytes("down")) : null))
		{
			server.Answer("/user/login", "{'result':'Y','userLogin':{'current':{'UserId':5,'UserSecretKey':'k','LoginType':0,'LoginId':'d'}}}");
			server.Answer("/user/getServers", "{'result':'Y','servers':[{'Group':1,'Address':'127.0.0.1','Port':1}]}");
			OpenTitle(server);

			GameObject.Find("DeviceLogin").SendMessage("OnLogin");

			Assert.True(Run(() => server.Has("/resource/last") && Shows("UI_CommonPopup_out")), string.Join(" ", server.Paths));
			Assert.Equal(new[] { "/user/login", "/user/getServers", "/resource/last" }, server.Paths);
			Assert.Equal((int)NetworkCommon.AccountType.DEVICE, (int)server.Requests[0].Body["data"]["loginType"]);
		}
	}

	[Fact]
	public void APlayerTheServerDoesNotKnow_AgreesToTheTerms_ThenRegisters()
	{
		using (var server = new TestServer())
		{
			server.Answer("/user/login", "{'result':'N','resCode':1,'resMessage':'unknown'}");
			OpenTitle(server);

			GameObject.Find("DeviceLogin").SendMessage("OnLogin");
			Assert.True(Run(() => Shows("policy")), "the terms never opened");
			Assert.DoesNotContain("/user/regist", server.Paths);

			GameObject.Find("policy").SendMessage("OnClickStart");

			Assert.True(Run(() => server.Has("/user/regist")), string.Join(" ", server.Paths));
		}
	}
}
