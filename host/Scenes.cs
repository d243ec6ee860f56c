// The scenes' roots, as the engine would load them (the scene files themselves are not here): each scene
// name the game loads, with the component its root object carries, and the few serialized references a
// job needs that the engine's blank objects cannot give (the title's login buttons, the terms' check
// marks), where the title's parts sit and which start hidden, and the prefab the title loads by a name
// that does not name its class.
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

		// The title's message box prefab, whose asset name does not name its class.
		Player.RegisterPrefab("UI_CommonPopup_out", typeof(UI_CommonPopup));
	}

	// LogoSceneController with its title, whose login container for this build's market and service
	// target holds the guest login; the guest button's click reaches MainUI_Title.OnClickLogin.
	static void Title()
	{
		LogoSceneController logo = new GameObject("LogoSceneController").AddComponent<LogoSceneController>();
		MainUI_Title title = (MainUI_Title)Serialized(logo, "mainuiTitle");
		// The title and the patch window are drawn under the scene's UI root.
		Transform root = ((UIRoot)Serialized(logo, "root")).transform;
		title.transform.SetParent(root, false);
		new GameObject("UIPatchWindow").AddComponent<UIPatchWindow>().transform.SetParent(root, false);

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

		// The terms' check marks (provision, personal information, night push), which its agree buttons tick.
		UIPolicy policy = (UIPolicy)Serialized(title, "policy");
		UISprite[] checks = new UISprite[3];
		for (int i = 0; i < checks.Length; i++)
		{
			checks[i] = new GameObject("Checkmark").AddComponent<UISprite>();
			checks[i].transform.SetParent(policy.transform, false);
			checks[i].gameObject.SetActive(false);
		}
		Field(policy, "checkSprite").SetValue(policy, checks);

		// The parts the title opens itself start hidden, as in the scene.
		buttons.SetActive(false);
		policy.gameObject.SetActive(false);
		foreach (string part in new[] { "touchObject", "nickNameRoot", "emailRoot" }) ((GameObject)Serialized(title, part)).SetActive(false);
	}

	static object Serialized(object component, string field)
	{
		return Field(component, field).GetValue(component);
	}

	static FieldInfo Field(object component, string field)
	{
		return component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
	}
}
