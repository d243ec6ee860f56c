/*
 * Loads the ad-reward table and, once loaded, drops one leading underscore from each row's ID. It
 * then collects the rows for the running platform's store into a separate list. Lookups by ID or
 * idx search the full list, not the per-platform one.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("ADReward")]
public class ADRewardData : BaseResourceData<List<ADRewardData.ADRewardInfo>>
{
    [System.Serializable]
    public class ADRewardInfo
    {
        public int idx;
        public string ID;
        public string OS;
        public int ADRewardLimit;
        public int ADRewardCnt;
        public int ADRewardType;
        public int ADRewardIdx;
    }

    public ADRewardData(string name) : base(name, typeof(ADRewardInfo))
    { }

    /// <summary>
    /// OnLoaded fills only the list for the current platform; the other, and both on any other
    /// platform, stay null.
    /// </summary>
    List<ADRewardInfo> adAndroid = null;
    List<ADRewardInfo> adApple = null;
    protected override void OnLoaded()
    {
        if (Value != null)
        {
            for (int i = 0; i < Value.Count; i++)
            {
                ADRewardInfo item = Value[i];
                // IndexOf is 0 only when the ID starts with an underscore, and a single character
                // is removed, so "__x" becomes "_x".
                int dataCountryCode = item.ID.IndexOf("_", System.StringComparison.OrdinalIgnoreCase);
                if (dataCountryCode == 0)
                {
                    item.ID = item.ID.Remove(0, 1);
                }
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                adAndroid = new List<ADRewardInfo>();
                for (int i = 0; i < Value.Count; i++)
                {
                    // Equals is exact and case-sensitive, so "Google" would not be collected.
                    if (Value[i].OS.Equals("google"))
                    {
                        adAndroid.Add(Value[i]);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                adApple = new List<ADRewardInfo>();
                for (int i = 0; i < Value.Count; i++)
                {
                    if (Value[i].OS.Equals("apple"))
                    {
                        adApple.Add(Value[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// IDs are compared after OnLoaded stripped the underscore, so pass the stripped form; returns
    /// null when no row matches.
    /// </summary>
    public ADRewardInfo FindFromId(string id)
    {
        return Value.Find(item => item.ID == id);
    }
    public ADRewardInfo FindFromIdx(int idx)
    {
        return Value.Find(item => item.idx == idx);
    }
}
