/*
 * Reads the response value as JSON into the AI opponent's ranks, friend counts, deck, dice and PvP
 * records; JsonUtility fills each public field whose name matches a key.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseAIDeckInfo {
    public int TotalRank;
    public int AranaRank;
    public int friend;
    public int friendInvite;
    public int friendRequest;
    public UserAIList RankPlayer;
    public CUserDeck AiDeck;
    public CUserDice AiDice;
    public List<UserPvpInfo> AiPVPinfo;

    public static WebResponseAIDeckInfo Create(WebResponse.ResponseData source) {
        WebResponseAIDeckInfo data = JsonUtility.FromJson<WebResponseAIDeckInfo>(source.Value.ToString());

        return data;
    }
}
