/*
 * Holds a game's end result and builds it from a replay end record. Create copies the team and win
 * fields, and for each user it copies the rank, team, id and two crown counts.
 */
using System;
using System.Collections.Generic;

public class ResponseGameEnd
{
    public int BattleIdx;
    public int Team;
    public int WinMissionIdx;
    public int WinType;

    public List<UserData> Users;

    public ResponseGameEnd() { }

    public static ResponseGameEnd Create(ResponseReplayGameEnd source)
    {
        ResponseGameEnd res = new ResponseGameEnd();
        res.Team = source.Team;
        res.WinMissionIdx = source.WinMissionIdx;
        res.WinType = source.WinType;
        res.Users = new List<UserData>();

        // Walks source.Users in order, so Users keeps the same order and count. source.Users must
        // not be null.
        for (int i = 0; i < source.Users.Count; ++i)
        {
            var user = source.Users[i];

            var userData = new UserData();
            userData.Rank = user.Rank;
            userData.Team = user.Team;
            userData.UserId = user.UserId;
            // The source field GetDefCrown feeds DefCrown, and GetCrown feeds GetCrown.
            userData.DefCrown = user.GetDefCrown;
            userData.GetCrown = user.GetCrown;

            res.Users.Add(userData);
        }

        return res;
    }

    [Serializable]
    public class UserData
    {
        public int DefCrown;
        public int GetCrown;
        public int Rank;
        public int Team;
        public long UserId;
    }
}
