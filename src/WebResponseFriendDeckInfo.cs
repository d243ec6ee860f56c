/*
 * Builds a friend's profile view from one response. First, JsonUtility fills the public fields:
 * user info, PVP lists, ranks and friend counters. The sns_Deck block is then read separately,
 * because its decks go into the DeckInventory property, which JsonUtility does not set. Each
 * element of the block's current array is parsed as a CUserDeck and added in array order.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;
using LitJson;

public class WebResponseFriendDeckInfo
{
    [Serializable]
    public class UserInfoData
    {
        public UserInfo current = null;
    }

    [Serializable]
    public class UserPvpInfoData
    {
        public List<UserPvpInfo> current = null;
    }

    public DeckInventory UserCurrentDeckInventory { get; private set; }

    public UserInfoData sns_userinfo;
    public UserPvpInfoData sns_PVPinfo;
    public UserPvpInfoData sns_PVPinfo_10;
    public int TotalRank;
    public int AranaRank;
    public int friend;
    public int friendInvite;
    public int friendRequest;

    public static WebResponseFriendDeckInfo Create(WebResponse.ResponseData source)
    {
        var response = JsonUtility.FromJson<WebResponseFriendDeckInfo>(source.Value.ToString());

        if (source.Value.ContainsKey("sns_Deck"))
        {
            IDictionary<string, JToken> values = (IDictionary<string, JToken>)source.Value["sns_Deck"];
            if (WebResponse.IsCurrent(values))
            {
                // The current array is re-read through LitJson so it can be indexed element by
                // element. Each element is turned back into JSON text for JsonUtility.
                JsonData deckArray = JsonMapper.ToObject(values[WebResponse.EventCurrent].ToString());

                // Created only here, so UserCurrentDeckInventory stays null when sns_Deck is
                // missing or fails the current check.
                if (response.UserCurrentDeckInventory == null)
                    response.UserCurrentDeckInventory = new DeckInventory();

                for (int i = 0; i < deckArray.Count; i++)
                {
                    var deck = JsonUtility.FromJson<CUserDeck>(deckArray[i].ToJson());
                    response.UserCurrentDeckInventory.AddItem(deck);
                }
            }
        }

        return response;
    }
}
