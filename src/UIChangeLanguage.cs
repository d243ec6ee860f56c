/*
 * Runs the two-button language choice in the settings screen. Initialize stores the settings view
 * and sets the first entry of languages to the service region's language: Thai for Thailand,
 * simplified Chinese for both China targets, and Korean for Korea and every other target. It then
 * writes the matching name into each default-language label and shows each entry's active or
 * inactive object by comparing it with the current language. A click on either button asks the
 * settings view to open its change-language popup, but only when the chosen language differs from
 * the current one. Initialize must run before any click, because clicks go through the stored
 * view.
 */
using System;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json;
using UnityEngine;

public sealed class UIChangeLanguage : MonoBehaviour
{
    /// <summary>
    /// One language option; Set shows Activate when its language matches the one passed in and
    /// shows Deactivate otherwise.
    /// </summary>
    [Serializable]
    public class LanguageInfo
    {
        public AppSettings.eSupportLanguage Language;
        public GameObject Activate;
        public GameObject Deactivate;

        public void Set(AppSettings.eSupportLanguage supportLanguage)
        {
            bool isActive = Language == supportLanguage;

            Activate.SetActive(isActive);
            Deactivate.SetActive(!isActive);
        }
    }

    /// <summary>
    /// Entry 0 is the default option and its Language is overwritten per region; entry 1 is the
    /// alternative option.
    /// </summary>
    [SerializeField] private List<LanguageInfo> languages;
    [SerializeField] private List<UILabel> defaultLanguageLabels;
    
    LobbyUI_Setting setting;

    public void Initialize(LobbyUI_Setting setting)
    {
        this.setting = setting;
        SetupDefaultLanguage();
    }

    public void OnClickChangeDefaultLanguage()
    {
        // Needs at least one entry; otherwise the click does nothing.
        if (languages == null || languages.Count < 1)
        {
            return;
        }

        var languageCode = languages[0].Language;
        OnClickChangeLanguage(languageCode);
    }

    public void OnClickChangeAlternativeLanguage()
    {
        if (languages == null || languages.Count < 2)
        {
            return;
        }

        // For the Korea target the alternative button never changes the language.
        if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
        {
            return;
        }

        var languageCode = languages[1].Language;
        OnClickChangeLanguage(languageCode);
    }

    void SetupDefaultLanguage()
    {
        LanguageInfo defaultLanguageInfo = null;

        if (languages != null && languages.Count > 0)
        {
            defaultLanguageInfo = languages[0];
        }

        // Each case rewrites entry 0's Language and the text of every non-null label; null labels
        // are skipped.
        switch (AppSettings.Instance.ServiceTarget)
        {
            case AppSettings.eServiceTarget.Korea:
            {
                if (defaultLanguageInfo != null)
                {
                    defaultLanguageInfo.Language = AppSettings.eSupportLanguage.kr;
                }

                if (defaultLanguageLabels != null)
                {
                    for (int i = 0; i < defaultLanguageLabels.Count; ++i)
                    {
                        var label = defaultLanguageLabels[i];
                        if (label == null)
                        {
                            continue;
                        }

                        label.text = "한국어";
                    }
                }
            }
                break;

            case AppSettings.eServiceTarget.Thailand:
            {
                if (defaultLanguageInfo != null)
                {
                    defaultLanguageInfo.Language = AppSettings.eSupportLanguage.th;
                }

                if (defaultLanguageLabels != null)
                {
                    for (int i = 0; i < defaultLanguageLabels.Count; ++i)
                    {
                        var label = defaultLanguageLabels[i];
                        if (label == null)
                        {
                            continue;
                        }

                        label.text = "ไทย";
                    }
                }
            }
                break;

            case AppSettings.eServiceTarget.China_Licensed:
            case AppSettings.eServiceTarget.China_NoLicensed:
            {
                if (defaultLanguageInfo != null)
                {
                    defaultLanguageInfo.Language = AppSettings.eSupportLanguage.chs;
                }

                if (defaultLanguageLabels != null)
                {
                    for (int i = 0; i < defaultLanguageLabels.Count; ++i)
                    {
                        var label = defaultLanguageLabels[i];
                        if (label == null)
                        {
                            continue;
                        }

                        label.text = "中文";
                    }
                }
            }
                break;

            default:
            {
                if (defaultLanguageInfo != null)
                {
                    defaultLanguageInfo.Language = AppSettings.eSupportLanguage.kr;
                }

                if (defaultLanguageLabels != null)
                {
                    for (int i = 0; i < defaultLanguageLabels.Count; ++i)
                    {
                        var label = defaultLanguageLabels[i];
                        if (label == null)
                        {
                            continue;
                        }

                        label.text = "한국어";
                    }
                }
            }
                break;
        }

        // Runs after entry 0 is rewritten, so the highlight reflects the region's default
        // language.
        for (int i = 0; i < languages.Count; ++i)
        {
            languages[i].Set(AppSettings.Instance.CurrentLanguage);
        }
    }

    void OnClickChangeLanguage(AppSettings.eSupportLanguage languageCode)
    {
        // Choosing the language already in use opens no popup.
        if (AppSettings.Instance.CurrentLanguage == languageCode)
            return;

        setting.ChangeLanguagePopUp(languageCode);
    }
}
