/*
 * Parses an adventure reward response in one JsonUtility pass. rewards and bonusRewards receive
 * the granted items, while chars.updated and dice.updated carry the character cards and dice that
 * the response returns. Keys missing from the JSON leave the matching field at its default.
 */
using System;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary> 월드맵 완료 보상(한바퀴 다 돌았을때.) </summary>
public class WebResponseAdventureReward
{
    /// <summary> 캐릭터&주사위&몬스터볼 </summary>
    [Serializable]
    public class CharData
    {
        public List<UserCharCard> updated = null;
    }

    /// <summary> 캐릭터&주사위&몬스터볼 </summary>
    [Serializable]
    public class DiceData
    {
        public CUserDice updated = null;
    }

    public List<Item> rewards;

    public Item bonusRewards;
    
    public CharData chars = null;

    public DiceData dice = null;


    public WebResponseAdventureReward() { }
    public static WebResponseAdventureReward Create(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseAdventureReward>(source.Value.ToString());

        return response;
    }
}
