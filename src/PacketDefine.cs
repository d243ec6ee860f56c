/// <summary>
/// Numeric packet codes for client-to-server requests and server-to-client responses, with a nested
/// Lobby class for lobby notifications. Most responses use their request's code plus one; for
/// example, JOIN_LOBBY 200010 is answered by 200011. PING is 999999 in both classes. Codes are
/// loosely banded: 3xxxx for friend and PvP, 2000xx for lobby, 30xxxx for game room and turns, and
/// 33xxxx for character selection. As const ints, the values are compiled into callers.
/// </summary>
public static class RequestPacketDefine
{
    /// <summary>
    /// Friend and PvP requests. Each matching response is this code plus one, such as 31300 to
    /// 31301. The exception is FRIEND_BATTLE_INVITE_MESSAGE, which is 30100 in both classes.
    /// </summary>
    public const int FRIEND_CONNECTED = 100;
    public const int FRIEND_BATTLE_POSSIBLE = 30000;
    public const int FRIEND_BATTLE_INVITE = 30010;
    public const int FRIEND_BATTLE_INVITE_MESSAGE = 30100;
    public const int FRIEND_BATTLE_INVITE_RESULT = 30200;
    public const int PVP_REMATCH_CHECK = 31000;
    public const int PVP_REMATCH = 31010;
    public const int PVP_REMATCH_SELECT = 31200;
    public const int PVPTEAMINVITE = 31300;
    public const int PVPTEAMINVITESEL = 31320;
    public const int PVP_GAME_OBSERVER_RESULT = 32000;

    /// <summary>
    /// Lobby requests in the 2000xx band. They are not declared in numeric order: JOIN_LOBBY 200010
    /// follows LOBBY_USER_C2S 200100.
    /// </summary>
    public const int INIT_LOBBY_C2S = 200000;
    public const int LOBBY_USER_C2S = 200100;
    public const int JOIN_LOBBY = 200010;
    public const int OUT_LOBBY = 200030;

    public const int JOIN_GAME = 300010;
    public const int JOIN_OBSERVER = 300020;
    public const int UNSEND = 320000;
    public const int GAME_INFO = 301010;
    public const int GAME_START = 302010;
    public const int DECIDE_FIRST_TURN_END = 302050;
    public const int WHO_PLAY = 310000;
    public const int START_TURN = 303010;
    public const int STARTOBSERVER = 300022;
    public const int GAME_ROOM_OUT = 300030;
    public const int AUTO_PLAY = 310010;
    public const int FRIENDLYROOMINFO = 300040;
    public const int FRIEND_KICK = 300044;
    public const int FRIENDLYMATCHSTART = 300050;
    public const int GL_RES_AREYOUREADY_C2S = 300047;

    /// <summary>
    /// Selection requests: 330xxx for SELECT_CHAR_SKILL and 331xxx for SELECT_MUDOCHAR.
    /// </summary>
    public const int SELECT_CHAR_SKILL = 330000;
    public const int SELECT_CHAR_SKILL_FINISH_END = 330030;
    public const int SELECT_MUDOCHAR = 331010;
    public const int SELECT_MUDO_CHAR_FINISH_END = 331030;

    /// <summary>
    /// PING is 999999 in both classes.
    /// </summary>
    public const int PING = 999999;
    public const int VA_EVENTACTION_C2S = 309010;
}

public static class ResponsePacketDefine
{
    /// <summary>
    /// Friend and PvP responses. Codes with no request one below them, such as PVP_REMATCH_MESSAGE
    /// 31100 and PVPTEAMINVITEMSG 31310, sit among the plus-one replies.
    /// </summary>
    public const int FRIEND_CONNECTED = 101;
    public const int FRIEND_BATTLE_POSSIBLE = 30001;
    public const int FRIEND_BATTLE_INVITE = 30011;
    public const int FRIEND_BATTLE_INVITE_RESULT = 30201;
    public const int FRIEND_BATTLE_INVITE_MESSAGE = 30100;
    public const int PVP_REMATCH_CHECK = 31001;
    public const int PVP_REMATCH = 31011;
    public const int PVP_REMATCH_MESSAGE = 31100;
    public const int PVP_REMATCH_SELECT = 31201;
    public const int PVPTEAMINVITE = 31301;
    public const int PVPTEAMINVITEMSG = 31310;
    public const int PVPTEAMINVITESEL = 31321;
    public const int PVPTEAMINVITECANCEL = 31331;
    public const int PVP_GAME_OBSERVER_RESULT = 32001;

    /// <summary>
    /// Lobby responses. MATCHING_FAIL 200041 and FROM_LOBBY 200021 have no request code one below
    /// them.
    /// </summary>
    public const int INIT_LOBBY_S2C = 200001;
    public const int LOBBY_GET_USER_S2C = 200101;
    public const int JOIN_LOBBY = 200011;
    public const int OUT_LOBBY = 200031;
    public const int MATCHING_FAIL = 200041;
    public const int FROM_LOBBY = 200021;

    public const int GAME_READY_TO_GO = 300051;
    public const int JOIN_GAME_RESULT = 300011;
    /// <summary>
    /// JOIN_GAME here is 300021, one above the JOIN_OBSERVER request 300020. The JOIN_GAME request
    /// 300010 is answered by JOIN_GAME_RESULT 300011.
    /// </summary>
    public const int JOIN_GAME = 300021;
    public const int GAME_USER_INFO = 300041;
    public const int GAME_ROOM_INFO = 300043;
    public const int FRIEND_KICK_RESPONSE = 300045;
    public const int GAME_END = 300073;
    public const int GAME_ROOM_OUT = 300031;
    public const int GAME_ROOM_CONFIG_INFO = 301031;
    public const int UNSEND = 320001;
    /// <summary>
    /// Server-sent readiness query 300046. The client's reply, GL_RES_AREYOUREADY_C2S, is 300047,
    /// so here the request code is the response plus one.
    /// </summary>
    public const int GL_REQ_AREYOUREADY_S2C = 300046;

    public const int SELECT_CHAR_SKILL = 330001;
    public const int SELECT_CHAR_SKILL_CONFIRM = 330011;
    public const int SELECT_CHAR_SKILL_FINISH = 330021;
    /// <summary>
    /// SELECT_MUDOCHAR is 331001 here but 331010 in the request class. The request code plus one
    /// gives SELECT_MUDOCHAR_CONFIRM 331011 instead.
    /// </summary>
    public const int SELECT_MUDOCHAR = 331001;
    public const int SELECT_MUDOCHAR_CONFIRM = 331011;
    public const int SELECT_MUDOCHAR_FINISH = 331021;

    public const int INGAME_MESSAGE = 800021;
    public const int INGAME_MISSION = 830001;

    /// <summary>
    /// Error codes sit in the 999xxx band alongside PING 999999. RECONNECT_COMPLETE and
    /// REPLAY_GAME_END lie outside that band.
    /// </summary>
    public const int ERROR_COMMON = 999000;
    public const int ERROR_CONNECT = 999030;
    public const int ERROR_RECONNECT = 999010;
    public const int RECONNECT_COMPLETE = 300091;
    public const int REPLAY_GAME_END = 900040;

    public const int PING = 999999;

    /// <summary>
    /// Lobby notification codes, used as ResponsePacketDefine.Lobby members. The 10x01 codes step
    /// by 100 per kind, from 10101 to 10601.
    /// </summary>
    public static class Lobby
    {
        /// <summary>
        /// 800021 also appears as INGAME_MESSAGE in the outer class. C# rejects duplicate case
        /// labels, so one switch cannot list both.
        /// </summary>
        public const int EMERGENCY_NOTICE = 800021;
        public const int OPEN_CONTENT = 10101;
        public const int MISSION_COMPLETE = 10201;
        public const int ACHIEVEMENT_COMPLETE = 10301;
        public const int BALLOON_GIFT = 10401;
        public const int FRIEND_REQUEST = 10501;
        public const int FRIENDSHIP_BATTLE = 10601;
    }
}
