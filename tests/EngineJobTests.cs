// The settings' language change through the host's scenes and the game server's stand-in: the
// game restarts from its Entry scene (RootManager's cleanup of the shared objects and their rebuilding) and
// comes back to the title in the language chosen.
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;

public class EngineJobTests : EngineTest
{
	[Fact]
	public void LanguageChanged_TheGameRestartsThroughEntry_AndTheTitleComesBackInIt()
	{
		HostRun.ToLobby();
		Assert.Equal(AppSettings.eSupportLanguage.en, AppSettings.Instance.CurrentLanguage);
		HostRun.Send("m_LobbyUITopMenu", "OnClickOption");
		Assert.True(HostRun.Until(() => HostRun.Shows("ChangeLanguage")), "the settings never opened\n" + HostRun.Screen());
		// The language in use asks nothing; the other one asks first.
		HostRun.Send("ChangeLanguage", "OnClickChangeAlternativeLanguage");
		HostRun.Frames(10);
		Assert.False(HostRun.Shows("OkButton"));
		HostRun.Send("ChangeLanguage", "OnClickChangeDefaultLanguage");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), "the change was never asked\n" + HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("touchObject")), "the title never came back\n" + HostRun.Screen());
		Assert.Equal(AppSettings.eSupportLanguage.kr, AppSettings.Instance.CurrentLanguage);
		Assert.True(RootManager.Instance.IsEnd);
		Assert.Single(Object.FindObjectsOfType<RootManager>());
		Assert.Contains("(kr)", HostRun.Screen());
	}
}
