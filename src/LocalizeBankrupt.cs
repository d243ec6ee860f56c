/*
 * Turns on the bankrupt effect that matches the current app language, snaps its sprite to pixel
 * size and plays a bankrupt animation clip. The effect is looked up in the serialized
 * languageInfos array. If there is no entry for the language, English is tried once. If English is
 * missing too, nothing is shown.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using System;
using UnityEngine;
 
public sealed class LocalizeBankrupt : MonoBehaviour
{
    [Serializable]
    public sealed class LanguageInfo
    {
        public AppSettings.eSupportLanguage language = AppSettings.eSupportLanguage.Unknown; 
        public GameObject fxObject;
        public UISprite uiSpriteSnap;
    }

    public LanguageInfo[] languageInfos; 
	
	[SerializeField]
	private Animation bankruptAni;

    private void Start()
    {
		Refresh(AppSettings.Instance.CurrentLanguage);      
    }

	/// <summary>
	/// The fallback recurses only for languages other than en, so it recurses at most one level.
	/// The clip is chosen from the language actually used, so a fallback to en always plays the
	/// non-Korean clip.
	/// </summary>
	private void Refresh(AppSettings.eSupportLanguage languageCode)
	{
         LanguageInfo layerInfo = GetLanguageInfo(languageCode);
         if (layerInfo == null)
         {
            if(languageCode != AppSettings.eSupportLanguage.en)
            {
                Refresh(AppSettings.eSupportLanguage.en);
            }
            return;
         }
         layerInfo.fxObject.SetActive(true);
 
         if (layerInfo.uiSpriteSnap != null)
         {
             layerInfo.uiSpriteSnap.MakePixelPerfect();
         }

		 // Only kr gets the first clip; every other language, including the en fallback, gets the
		 // second.
		 string aniName = languageCode == AppSettings.eSupportLanguage.kr ? "ui_bankrupt2_ani" : "ui_notice_lose_ani";
		 bankruptAni.PlayForward(aniName);
	}

    private LanguageInfo GetLanguageInfo(AppSettings.eSupportLanguage languageCode)
    {
        if (languageCode == AppSettings.eSupportLanguage.Unknown)
            return null;

        if (languageInfos == null || languageInfos.Length <= 0)
            return null;

        LanguageInfo info = null;
        // Returns the first match, so with duplicate language entries the earlier one wins.
        foreach(LanguageInfo info_ in languageInfos)
        {
            if(info_.language == languageCode)
            {
                info = info_;
                break;
            }
        }

        return info;
    }
}
