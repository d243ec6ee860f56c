/*
 * Join-game fields: room, server, modes, land size and player count. Because the class is marked
 * Obsolete, any reference to it raises a build warning.
 */
using System;

[Obsolete("안 쓰는 것 같다.")]
public class ResponseJoinGame
{
    public string ClearCondition;
    public int FriendBattleCnt;
    public string GameMode;
    public int LandSize;
    public string Mode;
    public int PlayMode;
    public int RewardPt;
    public int RoomIdx;
    public int RoomKey;
    public int ServerId;
    public int StageIdx;
    public int SubMode;
    public int UseChance;
    public int UserCnt;
    public long UserId;
}
