/*
 * Forwards title-screen calls to a default theme and an optional event theme, calling the default
 * first. ThemeEvent is assigned from outside and may be null, in which case only the default theme
 * is used.
 */
using UnityEngine;
using UnityEngine.UI;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class MainUI_TitleTheme : MonoBehaviour
	{
		[Space]
		public Theme.GameThemeControllerUiMainTitle themeController;

		public MainUI_TitleThemeDefault themeDefault;

		IMainUI_TitleTheme themeEvent;

		internal IMainUI_TitleTheme ThemeEvent
		{
			get
			{
				return themeEvent;
			}
			set
			{
				themeEvent = value;
			}
		}

		void Awake()
		{
		}

		public void SetupTitleLogo(AppSettings.eServiceTarget serviceTarget, AppSettings.eSupportLanguage languageCode)
		{
			if (themeDefault != null)
			{
				themeDefault.SetupTitleScreen(serviceTarget, languageCode);
			}

			if (themeEvent != null)
			{
				themeEvent.SetupTitleScreen(serviceTarget, languageCode);
			}
		}

		public void ShowTitlePresentation(bool value)
		{
			if (value == true)
			{
				ShowTitlePresentation();
			}
			else
			{
				ShowWaitingPresentation();
			}
		}

		public void ShowTitlePresentation()
		{
			if (themeDefault != null)
			{
				themeDefault.ShowLogo();
			}

			if (themeEvent != null)
			{
				themeEvent.ShowLogo();
			}
		}

		public void ShowWaitingPresentation()
		{
			// On the Korea service target the default logo stays visible while waiting. The event
			// theme's logo is hidden for every target.
			if (themeDefault != null && AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Korea)
			{
				themeDefault.HideLogo();
			}

			if (themeEvent != null)
			{
				themeEvent.HideLogo();
			}
		}
	}
}
