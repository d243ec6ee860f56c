using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// An event title theme that MainUI_TitleTheme drives beside the default one.
	/// </summary>
	internal interface IMainUI_TitleTheme
	{
		GameObject gameObject { get; }

		void SetupTitleScreen(AppSettings.eServiceTarget serviceTarget, AppSettings.eSupportLanguage languageCode);

		void ShowLogo();

		void HideLogo();
	}
}
