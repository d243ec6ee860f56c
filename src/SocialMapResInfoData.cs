/*
 * Finds the social map resource row for a map index by matching MapIdx, returning the first such
 * row or null.
 */
using UnityEngine;
using System.Collections.Generic;

    [ResourceData("PVPMode/SocialMapRes")]
    public class SocialMapResInfoData : BaseResourceData<List<CSocialMapResInfo>>
    {
    public SocialMapResInfoData(string name) : base(name, typeof(SocialMapResInfoData))
    {
    }
    public CSocialMapResInfo FindFromSocialMapIndex(int mapidx)
        {
            return Value.Find(item => item.MapIdx == mapidx);
        }
    }
