// The scenes' roots, as the engine would load them (the scene files themselves are not here): each scene
// name the game loads, with the component its root object carries, and the few serialized references a
// job needs that the engine's blank objects cannot give (the title's login buttons).
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static class Scenes
{
	public const string First = "Logo";

	public static void Register()
	{
		// The logo scene opens the title; Entry (after a log-out or a restart) loads Title again.
		SceneManager.RegisterScene("Logo", Title);
		SceneManager.RegisterScene("Entry", typeof(SceneEntry));
		SceneManager.RegisterScene("Title", Title);
		SceneManager.RegisterScene("CharacterSelect", typeof(UICharacterSelect));
		SceneManager.RegisterScene("Loading", typeof(UISceneLoading));
		SceneManager.RegisterScene("Lobby", typeof(LobbySceneController));
		SceneManager.RegisterScene("InGame", typeof(GameController));
		SceneManager.RegisterScene(UnityHelper.SceneManager.SceneNames.Tutorial, typeof(TutorialStage));
	}

	// LogoSceneController with its title, whose login container for this build's market and service
	// target holds the guest login; the guest button's click reaches MainUI_Title.OnClickLogin.
	static void Title()
	{
		LogoSceneController logo = new GameObject("LogoSceneController").AddComponent<LogoSceneController>();
		MainUI_Title title = (MainUI_Title)Serialized(logo, "mainuiTitle");

		GameObject buttons = new GameObject("LoginButtons");
		buttons.transform.SetParent(title.transform, false);
		DeviceLogin guest = new GameObject("DeviceLogin").AddComponent<DeviceLogin>();
		guest.transform.SetParent(buttons.transform, false);
		guest.OnLoginCallback.AddListener(title.OnClickLogin);

		BuildSettings build = AppSettings.Instance.currentBuildSettings;
		MainUI_Title.LoginContainer container = new MainUI_Title.LoginContainer();
		container.ServieceTarget = build.serviceTarget;
		container.MarketType = build.market;
		container.TargetObject = buttons;
		((System.Collections.Generic.List<MainUI_Title.LoginContainer>)Serialized(title, "loginContainers")).Add(container);
	}

	static object Serialized(object component, string field)
	{
		return component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(component);
	}
}
