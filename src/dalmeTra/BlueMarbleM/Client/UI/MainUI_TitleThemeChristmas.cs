/*
 * Title-screen theme that picks a logo object and a background texture from the serialized
 * displayInfos list by service target and language. SetupTitleScreen sends each target to its own
 * setup method. Each method hides the logo of the remembered currentDisplayInfo and clears the
 * background texture on screen, then activates the chosen entry's logo and shows its background.
 * Lookups go through GetDisplayInfoByServiceTargetAndLanguage, which takes the first non-null
 * group with a matching serviceTarget and asks it for the language. ShowLogo and HideLogo only
 * toggle gamelogoRootObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class MainUI_TitleThemeChristmas : MonoBehaviour, IMainUI_TitleTheme
	{
		MainUI_Title uiMainTitle;

		[SerializeField]
		private MainUI_Title.DisplayInfoByServiceTarget[] displayInfos;

		MainUI_Title.DisplayInfoByLanguage currentDisplayInfo;

		public UITexture uiTextureBackground;

		public GameObject gamelogoRootObject;

		public void ShowLogo(bool value) {
			if (value == true) {
				ShowLogo();
			} else {
				HideLogo();
			}
		}

		public void ShowLogo() {
			if (gamelogoRootObject != null) {
				gamelogoRootObject.SetActive(true);
			}
		}

		public void HideLogo() {
			if (gamelogoRootObject != null) {
				gamelogoRootObject.SetActive(false);
			}
		}

		/// <summary>
		/// Targets not listed fall back to Global with English, so for example Invalid ends up on
		/// the Global en entry.
		/// </summary>
		public void SetupTitleScreen(AppSettings.eServiceTarget serviceTarget, AppSettings.eSupportLanguage languageCode)
		{
			switch (serviceTarget)
			{
				case AppSettings.eServiceTarget.Global:
					SetupTitleScreenGlobal(languageCode);
					break;

				case AppSettings.eServiceTarget.Korea:
					SetupTitleScreenKorea(languageCode);
					break;

				case AppSettings.eServiceTarget.Thailand:
					SetupTitleScreenThailand(languageCode);
					break;

				case AppSettings.eServiceTarget.China_Licensed:
					SetupTitleScreenChina_Licensed(languageCode);
					break;

				case AppSettings.eServiceTarget.China_NoLicensed:
					SetupTitleScreenChina_NoLicensed(languageCode);
					break;

				default:
					SetupTitleScreen(AppSettings.eServiceTarget.Global, AppSettings.eSupportLanguage.en);
					break;
			}
		}

		void SetupTitleScreenGlobal(AppSettings.eSupportLanguage languageCode)
		{
			// On the first call currentDisplayInfo is null and there is nothing to hide.
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				// This clears only the texture that is on screen, not the background field on the
				// stored display info entry.
				uiTextureBackground.mainTexture = null;
			}

			MainUI_Title.DisplayInfoByLanguage displayInfo = null;

			// Global has entries only for en and kr here. Any other language reruns this method
			// with en, so Thai on Global shows the English logo.
			switch (languageCode)
			{
				case AppSettings.eSupportLanguage.en:
					displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Global, AppSettings.eSupportLanguage.en);
					displayInfo.logo.SetActive(true);

					uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
					break;

				case AppSettings.eSupportLanguage.kr:
					displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Global, AppSettings.eSupportLanguage.kr);
					displayInfo.logo.SetActive(true);
					uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
					break;

				default:
					SetupTitleScreenGlobal(AppSettings.eSupportLanguage.en);
					break;
			}

			currentDisplayInfo = displayInfo;
		}

		/// <summary>
		/// Korea reuses the Global entries, so it shows the same logo and background as Global for
		/// the same language.
		/// </summary>
		void SetupTitleScreenKorea(AppSettings.eSupportLanguage languageCode)
		{
			SetupTitleScreenGlobal(languageCode);
		}

		void SetupTitleScreenThailand(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			// The requested language is tried first and English is the fallback, so displayInfos
			// needs an English entry for Thailand for the logo access below.
			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Thailand, languageCode);

			if (displayInfo == null)
			{
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Thailand, AppSettings.eSupportLanguage.en);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
		}

		void SetupTitleScreenChina_Licensed(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			// Same pattern as Thailand, using the China_Licensed group with English as the
			// fallback language.
			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_Licensed, languageCode);

			if (displayInfo == null)
			{
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_Licensed, AppSettings.eSupportLanguage.en);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
		}

		void SetupTitleScreenChina_NoLicensed(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			// Same pattern again for China_NoLicensed, with English as the fallback language.
			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_NoLicensed, languageCode);

			if (displayInfo == null)
			{
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_NoLicensed, AppSettings.eSupportLanguage.en);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
		}

		#region Title Screen Info

		/// <summary>
		/// Returns null when the target is Invalid or has no group; otherwise it returns whatever
		/// the group's GetByLanguage gives.
		/// </summary>
		MainUI_Title.DisplayInfoByLanguage GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget serviceTarget, AppSettings.eSupportLanguage languageCode)
		{
			MainUI_Title.DisplayInfoByServiceTarget displayInfoGroup = GetDisplayInfoByServiceTarget(serviceTarget);
			if (displayInfoGroup == null)
				return null;

			MainUI_Title.DisplayInfoByLanguage displayInfo = displayInfoGroup.GetByLanguage(languageCode);

			return displayInfo;
		}

		MainUI_Title.DisplayInfoByServiceTarget GetDisplayInfoByServiceTarget(AppSettings.eServiceTarget serviceTarget)
		{
			if (serviceTarget == AppSettings.eServiceTarget.Invalid)
				return null;

			// Null slots are skipped and the first match wins, so later entries for the same
			// target are never reached.
			foreach (MainUI_Title.DisplayInfoByServiceTarget it in displayInfos)
			{
				if (it == null)
					continue;

				if (it.serviceTarget == serviceTarget)
					return it;
			}

			return null;
		}

		/// <summary>
		/// Explicit interface member, so code that holds an IMainUI_TitleTheme can reach this
		/// component's GameObject.
		/// </summary>
		GameObject IMainUI_TitleTheme.gameObject
		{
			get
			{
				return gameObject;
			}
		}

		#endregion
		/// <summary>
		/// Falls back to the MainUI_Title singleton only when no reference was set.
		/// </summary>
		void Start() {
			if (uiMainTitle == null)
				uiMainTitle = MainUI_Title.Instance;
		}
	}
}
