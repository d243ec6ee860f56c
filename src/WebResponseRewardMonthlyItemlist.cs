/*
 * Parses the monthly-product reward response with JsonUtility into UserProductList, where each
 * entry pairs a productIdx with its giveDay value.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using System.Collections.Generic;

public class WebResponseRewardMonthlyItemlist
{


    [Serializable]
    public class RewardType
    {
        public int productIdx;
        public int giveDay;
    }

    

    public List<RewardType> UserProductList;

    public WebResponseRewardMonthlyItemlist() { }

    public static WebResponseRewardMonthlyItemlist Create(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseRewardMonthlyItemlist>(source.Value.ToString());
        
        return response;
    }
}
