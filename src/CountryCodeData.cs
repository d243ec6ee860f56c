/*
 * Resolves a nation code to a country row, falling back to a default "BL" row when nothing
 * matches. OnLoaded must run first: it finds that row and builds an English-language copy.
 * FindFromNation chooses between the two by the app's current language.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("CountryCode")]
public class CountryCodeData : BaseResourceData<List<CountryCodeData.CountryCodeInfo>>
{

    [System.Serializable]
    public class CountryCodeInfo
    {
        public int Idx;
        public string CodeOne;
        public string CodeTwo;
        public int StrIdx;
        public string IconName;
    }

    /// <summary>
    /// Both stay null when the table has no "BL" row; the second is a separate object, so changing
    /// it never touches the table row.
    /// </summary>
    CountryCodeData.CountryCodeInfo BluemarbleCountryCode;
    CountryCodeData.CountryCodeInfo BluemarbleCountryCode_en;

    public CountryCodeData(string name) : base(name, typeof(CountryCodeInfo))
    {
    }

    protected override void OnLoaded()
    {
        for (var i = 0; i < Value.Count; i++)
        {
            if (string.Equals(Value[i].CodeOne, "BL", System.StringComparison.OrdinalIgnoreCase))
            {
                BluemarbleCountryCode = Value[i];
                BluemarbleCountryCode_en = new CountryCodeInfo();
                BluemarbleCountryCode_en.Idx = BluemarbleCountryCode.Idx;
                BluemarbleCountryCode_en.CodeOne = BluemarbleCountryCode.CodeOne;
                BluemarbleCountryCode_en.CodeTwo = BluemarbleCountryCode.CodeTwo;
                BluemarbleCountryCode_en.StrIdx = BluemarbleCountryCode.StrIdx;
                // Only IconName differs from the source row; for example, "flag" becomes
                // "flag_en".
                BluemarbleCountryCode_en.IconName = BluemarbleCountryCode.IconName + "_en";
                break;
            }
        }       
    }

    public CountryCodeData.CountryCodeInfo FindFromNation(string nation)
    {
        CountryCodeData.CountryCodeInfo CountryCodeInfo = null;

        // A null or empty nation skips the search and goes straight to the fallback.
        if (!string.IsNullOrEmpty(nation))
        {
            for (int i = 0; i < Value.Count; i++)
            {
                // Matches CodeOne or CodeTwo, ignoring case; the first matching row wins.
                if (string.Equals(Value[i].CodeOne, nation, System.StringComparison.OrdinalIgnoreCase))
                {
                    CountryCodeInfo = Value[i];
                    break;
                }
                else if (string.Equals(Value[i].CodeTwo, nation, System.StringComparison.OrdinalIgnoreCase))
                {
                    CountryCodeInfo = Value[i];
                    break;
                }
            }
        }
        
        if (CountryCodeInfo == null)
        {
            if (dalmeTra.BlueMarbleM.Client.AppSettings.Instance.CurrentLanguage == dalmeTra.BlueMarbleM.Client.AppSettings.eSupportLanguage.en)
            {
                CountryCodeInfo = BluemarbleCountryCode_en;
            }
            else
            {
                CountryCodeInfo = BluemarbleCountryCode;
            }
        }
        else if (dalmeTra.BlueMarbleM.Client.AppSettings.Instance.CurrentLanguage == dalmeTra.BlueMarbleM.Client.AppSettings.eSupportLanguage.en)
        {
            // With English selected, a matched row whose Idx is 1 is swapped for the English copy;
            // other matches are returned as found.
            if (CountryCodeInfo.Idx == 1)
            {
                CountryCodeInfo = BluemarbleCountryCode_en;
            }
        }

        return CountryCodeInfo;
    }
}
