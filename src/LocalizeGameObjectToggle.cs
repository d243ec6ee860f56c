/*
 * On every enable, activates the child object whose language matches the current app language and
 * deactivates all the others. Each time, the last matching entry is remembered in
 * currentLocalizeInfo.
 */
using dalmeTra.BlueMarbleM.Client;
using System;
using UnityEngine;

public class LocalizeGameObjectToggle : MonoBehaviour
{
    [Serializable]
    public sealed class LocalizeInfo
    {
        public AppSettings.eSupportLanguage languageCode = AppSettings.eSupportLanguage.Unknown;
        public GameObject gameObject;
    }

    public LocalizeInfo[] localizeInfos;

    [HideInInspector]
    public LocalizeInfo currentLocalizeInfo;

    private void OnEnable()
    {
        Activate(AppSettings.Instance.CurrentLanguage);
    }

    private void Activate(AppSettings.eSupportLanguage languageCode)
    {
        if (localizeInfos == null || localizeInfos.Length <= 0)
            return;

        foreach (LocalizeInfo info in localizeInfos)
        {
            if (info == null)
                continue;

            bool active = info.languageCode == languageCode ? true : false;
            info.gameObject.SetActive(active);

            if(active)
            {
                // If nothing matches, every object is hidden and this field keeps its earlier
                // value. With duplicate entries for one language, the last one is stored.
                currentLocalizeInfo = info;
            }
        }
    }
} 
