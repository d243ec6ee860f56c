/*
 * Parses the hourly alert response in one JsonUtility pass into login and attendance counters,
 * challenge and limited-product lists, new-costume labels and the current map index. Keys missing
 * from the JSON leave their fields at defaults. Nothing here writes shared state, unlike the
 * alert-list parser.
 */
using System;
using LitJson;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;

public class WebResponseHourlyAlert
{
    [Serializable]
    public class newCostumeData
    {
        public int CostumeIdx;
        public int Label;
    }

    public int loginCnt;
    public int isAttend;
    public int recvatence;
    public List<ChallengesInfo> Challenge;
    public int ChallengeHero;
    public int ChallengeCollabo;
    public List<LimitedItem> LimitedProduct = null;
    public int Lobby_ver;
    public int OpenDiceSale;
    public List<newCostumeData> newCostumes;
    public int CurrentMapIdx;

    public WebResponseHourlyAlert() { }

    public static WebResponseHourlyAlert Create(WebResponse.ResponseData source)
    {
       
        var response = UnityEngine.JsonUtility.FromJson<WebResponseHourlyAlert>(source.Value.ToString());
        return response;
    }
}
