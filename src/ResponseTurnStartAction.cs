/*
 * Turn-start data for one user: the action type and its parameters, dice settings, heroes, tolls
 * per land, time limit, phase and progress, and an optional hero guide that lists lands.
 */
using System;
using System.Collections.Generic;

public class ResponseTurnStartAction
{
    public int ActionType;
    public ParamData ActionParam;
    public int DEState;
    public int DiceSpeed;
    public int DiceType;

    public List<HeroData> Heros;
    public List<HeroData> NpcHeros;
    public int TurnCount;
    public List<TollData> Tolls;
    public long UserId;

    public int LandCount;
    public int LimitTime;

    public int PhaseCount;
    public int Progress;
    public int UsePacketTimer;
    public int GuideMatchOrder;
    public int EventOrderDiceCritical;
    public HeroGuideData HeroGuide;

    [Serializable]
    public class ParamData
    {
        public int DiceState;
        public int UnableEscapePay;
        public int MoneyForPay;
        public int CountOfFreepass;
        public int TxtCodeReason;
    }

    /// <summary>
    /// The room-info user data and the heroes-info response reuse this class. Renaming a field
    /// changes the JSON key they read as well.
    /// </summary>
    [Serializable]
    public class HeroData
    {
        public int Idx;
        public int Level;
        public int State;
        public int DiceCriRate;
    }

    [Serializable]
    public class TollData
    {
        /// <summary>
        /// Each toll entry pairs a land id with its toll.
        /// </summary>
        public int LandId;
        public int Toll;
    }

    [Serializable]
    public class HeroGuideData
    {
        public int MsgCd;
        /// <summary>
        /// Land ids are wrapped in objects, so the JSON must give [{"LandId": 12}] rather than
        /// [12].
        /// </summary>
        public List<LandData> Lands;
        public int HeroIdx;

        [Serializable]
        public class LandData
        {
            public int LandId;
        }
    }
}
