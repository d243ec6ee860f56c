/*
 * Default title-screen theme that chooses a logo object, a background texture and the earth
 * object's visibility from the serialized displayInfos list by service target and language.
 * SetupTitleScreen routes each target to its own method. Each method hides the remembered logo and
 * clears the background, then shows the chosen entry's logo, assigns its background and sets earth
 * from its showEarthObject flag. For Global English it also copies the logo's animation clip
 * length into uiMainTitle.waitingSecondsToStart. ShowLogo and HideLogo, called through
 * MainUI_TitleTheme, only toggle gamelogoRootObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class MainUI_TitleThemeDefault : MonoBehaviour, IMainUI_TitleTheme
	{
		[SerializeField]
		private MainUI_Title uiMainTitle;

		[SerializeField]
		private MainUI_Title.DisplayInfoByServiceTarget[] displayInfos;

		MainUI_Title.DisplayInfoByLanguage currentDisplayInfo;

		public UITexture uiTextureBackground;

		[SerializeField]
		GameObject earth;

		public GameObject gamelogoRootObject;

		/// <summary>
		/// true shows the logo root and false hides it.
		/// </summary>
		public void ShowLogo(bool value)
		{
			if (value == true)
			{
				ShowLogo();
			}
			else
			{
				HideLogo();
			}
		}

		public void ShowLogo()
		{
			if (gamelogoRootObject != null)
			{
				gamelogoRootObject.SetActive(true);
			}
		}

		public void HideLogo()
		{
			if (gamelogoRootObject != null)
			{
				gamelogoRootObject.SetActive(false);
			}
		}

		/// <summary>
		/// Targets not listed rerun this method as Global with English.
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
			// On the first setup currentDisplayInfo is null and nothing is hidden.
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			MainUI_Title.DisplayInfoByLanguage displayInfo = null;

			switch (languageCode)
			{
				case AppSettings.eSupportLanguage.en:
					displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Global, AppSettings.eSupportLanguage.en);
					// Only the Global English entry sets the wait time: a logo clip of 2.5 seconds
					// makes waitingSecondsToStart 2.5. Without an Animation component or clip, the
					// previous value is kept.
					Animation animation = displayInfo.logo.GetComponent<Animation>();
					if (animation != null && animation.clip != null)
					{
						uiMainTitle.waitingSecondsToStart = animation.clip.length;
					}
					displayInfo.logo.SetActive(true);
					uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
					// The earth object follows each entry's flag, so switching entries can turn it
					// on or off.
					earth.SetActive(displayInfo.showEarthObject);
					break;

				case AppSettings.eSupportLanguage.kr:
					displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Global, AppSettings.eSupportLanguage.kr);
					displayInfo.logo.SetActive(true);
					uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
					earth.SetActive(displayInfo.showEarthObject);
					break;

				default:
					// Languages other than en and kr rerun this method with en, e.g. Thai on
					// Global shows the English entry.
					SetupTitleScreenGlobal(AppSettings.eSupportLanguage.en);
					break;
			}

			// Remembers the entry shown here so the next setup call can hide its logo.
			currentDisplayInfo = displayInfo;
		}

		/// <summary>
		/// Korea has its own entries in this theme rather than reusing Global's, and English is the
		/// fallback language.
		/// </summary>
		void SetupTitleScreenKorea(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Korea, languageCode);

			if (displayInfo == null)
			{
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Korea, AppSettings.eSupportLanguage.en);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
			earth.SetActive(displayInfo.showEarthObject);
		}

		void SetupTitleScreenThailand(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			// The requested language is tried first and English second, so displayInfos needs an
			// English Thailand entry for the logo access below.
			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Thailand, languageCode);

			if (displayInfo == null)
			{
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.Thailand, AppSettings.eSupportLanguage.en);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
			earth.SetActive(displayInfo.showEarthObject);
		}

		void SetupTitleScreenChina_Licensed(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_Licensed, languageCode);

			if (displayInfo == null)
			{
				// The China targets fall back to chs rather than en, e.g. an English request with
				// no English China entry shows the chs logo.
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_Licensed, AppSettings.eSupportLanguage.chs);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
			earth.SetActive(displayInfo.showEarthObject);
		}

		void SetupTitleScreenChina_NoLicensed(AppSettings.eSupportLanguage languageCode)
		{
			if (currentDisplayInfo != null)
			{
				currentDisplayInfo.logo.SetActive(false);

				uiTextureBackground.mainTexture = null;
			}

			MainUI_Title.DisplayInfoByLanguage displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_NoLicensed, languageCode);

			if (displayInfo == null)
			{
				// Same chs fallback for the unlicensed China target.
				displayInfo = GetDisplayInfoByServiceTargetAndLanguage(AppSettings.eServiceTarget.China_NoLicensed, AppSettings.eSupportLanguage.chs);
			}

			displayInfo.logo.SetActive(true);
			uiTextureBackground.mainTexture = displayInfo.uiSpriteBackground;
			earth.SetActive(displayInfo.showEarthObject);
		}

		#region Title Screen Info

		/// <summary>
		/// Returns null when the target is Invalid or has no group; otherwise it returns the
		/// group's GetByLanguage result, which may itself be null.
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

			// Null slots are skipped and the first matching serviceTarget wins, so a duplicate
			// entry for a target further down the list is never used.
			foreach (MainUI_Title.DisplayInfoByServiceTarget it in displayInfos)
			{
				if (it == null)
					continue;

				if (it.serviceTarget == serviceTarget)
					return it;
			}

			return null;
		}

		#endregion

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

		void Start()
		{
		}
	}
}
