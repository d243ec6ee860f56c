/*
 * Describes a game room with the same rule fields as the game info response, plus the board's
 * lands and users and a list of events. Nested classes are marked Serializable so JsonUtility can
 * fill the lists that hold them. EventData.BuffFromArray reduces an event's buff list to its buff
 * types.
 */
using System;
using System.Collections.Generic;

public class ResponseGameRoomInfo
{
    public int BuildMaxLevel;
    public int BuildStepType;
    public int BuildingStyle;
    public int CapitalType;
    public string ClearCondition;
    public int EndTurn;
    public int LandSize;
    public int MiddleTurn;
    public string Mode;
    public int RewardPt;
    public int RoomIdx;
    public int Turn;
    public int TurnCount;
    public int UseChance;
    public int UserCnt;

    /// <summary>
    /// Created carries the board state, with one entry per land and per user.
    /// </summary>
    public Response Created;
    public ResponseEvent Event;

    [Serializable]
    public class LandData
    {
        public int BlockIdx;
        public int BuildLevel;
        public int CntTimes;
        public int ColorIdx;
        public int ConstLevel;
        public int Destroyed;
        public int GrowCapaCost;
        public int GrowToll;
        public int Id;
        public int Lock;
        public long OwnerId;
        public int Toll;
        public int HeroBuf;
    }

    [Serializable]
    public class UserData
    {
        public int Bankrupt;
        public int HasPlague;
        public long Id;
        public int Money;
        public int Pos;
        public int TeamId;

        public List<int> GoldKey;

        /// <summary>
        /// Reuses ResponseTurnStartAction.HeroData, so a field change there changes which JSON keys
        /// are read here too.
        /// </summary>
        public List<ResponseTurnStartAction.HeroData> Heros;
        public List<ResponseTurnStartAction.HeroData> NpcHeros;
    }

    [Serializable]
    public class Response
    {
        public List<LandData> Lands;
        public List<UserData> Users;
    }

    [Serializable]
    public class ResponseEvent
    {
        public List<EventData> Created;

        [Serializable]
        public class BuffData
        {
            public int BufType;
            public int Value;
        }

        [Serializable]
        public class EventData
        {
            public List<int> Lands;
            public List<int> Users;

            public List<BuffData> Buf;

            public int CreateLandId;
            public long CurrentUser;
            public int HolderId;
            public int Id;
            public int Idx;
            public int Life;
            public int Order;
            public int Range;
            public int ShowType;

            public int Type;
            public int ZoomIn;

            /// <summary>
            /// Returns null, not an empty list, when Buf is null or empty. Otherwise it returns one
            /// BufType per entry in order and drops Value. For example, buffs of type 3 and type 5
            /// give [3, 5].
            /// </summary>
            public List<int> BuffFromArray()
            {
                List<int> destArray = null;

                if (Buf != null && Buf.Count > 0)
                {
                    destArray = new List<int>();

                    for (int i = 0; i < Buf.Count; i++)
                    {
                        destArray.Add(Buf[i].BufType);
                    }
                }

                return destArray;
            }
        }
    }
}
