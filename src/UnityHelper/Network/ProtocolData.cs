using System;
using System.Collections.Generic;

namespace UnityHelper.Network
{
//서버 프로토콜


#region Response
/// <remarks> LobbyConnect 타입</remarks>
[Protocol(ResponsePacketDefine.INIT_LOBBY_S2C)]
public class ResponseInitLobby
{
    /// <summary>
    /// Response classes are plain field holders for JsonUtility; the attribute's number is the
    /// command the server sends in the header.
    /// </summary>
    public int Result;
}

/// <remarks> LobbyConnect 타입</remarks>
[Protocol(ResponsePacketDefine.JOIN_LOBBY)]
public class ResponseJoinLobby
{
    public int Result;
}

/// <remarks> LobbyConnect 타입</remarks> 
[Protocol(ResponsePacketDefine.OUT_LOBBY)]
public class ResponseOutLobby
{
    public int Result;
}

// <summary>
// 소켓 접속 또는 재접속 요청시 정상 연결이 이루어지지 않았을때 에러 코드 내려 줌.
// </summary>
// <remarks>소켓 에러 응답</remarks>
[Protocol(ResponsePacketDefine.ERROR_CONNECT)]
public class ResponseConnectError
{
    /// <summary>
    /// Written with // rather than ///, so this summary is not picked up as XML documentation.
    /// </summary>
    public int ErrCode;
}

/// <summary>
/// 게임 매칭이 실패 했을 때, 다시 재시도 하도록..!
/// </summary>
/// <remarks>매칭 에러 응답</remarks>
[Protocol(ResponsePacketDefine.MATCHING_FAIL)]
public class ResponseMatchingFail
{
    public long UserId;
}

/// <summary>
/// 매칭 결과
/// </summary>
/// <remarks>Response 타입</remarks>
[Protocol(ResponsePacketDefine.FROM_LOBBY)]
public class ResponseFromLobby
{
    //Server Data
    public string BattleIp;
    public int BattlePort;
    //플레이 중(1), 종료 (0), 중도 이탈 (2)
    public int IsPlaying;
    public int RoomIdx;
    public int MapIdx;

    //Multi Data
    public long MatchedUserId;

    //For Team Play
    public int MaxUserCnt;
    /// <summary>
    /// Used for team play together with MaxUserCnt; MatchedUserId holds the single-opponent case.
    /// </summary>
    public long[] MatchedUserIds;
}
#endregion
#region Notice
/// <summary>
/// 긴급 공지
/// </summary>
/// <remarks>ResponseEmergencyNotice</remarks>
[Protocol(ResponsePacketDefine.Lobby.EMERGENCY_NOTICE, "긴급 공지")]
public class ResponseEmergencyNotice
{
    public string DataType;
    public string Data;
    public string Message;
    public string kr;
    public string jp;
    public string en;
    public string cht;
    public string chs;
}

/// <summary>
/// 신규 컨텐츠 오픈
/// </summary>
/// <remarks>ResponseOpenContent</remarks>
[Protocol(ResponsePacketDefine.Lobby.OPEN_CONTENT, "신규 컨텐츠 오픈")]
public class ResponseOpenContent
{
    public long UserId;
    public string Message;
    public List<int> Contents;
}
#endregion
#region Mission
/// <summary>
/// 미션 완료
/// </summary>
/// <remarks>ResponseMissionComplete</remarks>
[Protocol(ResponsePacketDefine.Lobby.MISSION_COMPLETE, "미션 완료")]
public class ResponseMissionComplete
{
    public long UserId;
    public List<Mission> Missions;
    /// <summary>
    /// Nested classes need [Serializable] so JsonUtility fills the list elements.
    /// </summary>
    [Serializable]
    public class Mission
    {
        public int MissionIdx;
        public int MissionCnt;
    }
}

/// <summary>
/// 업적 완료
/// </summary>
/// <remarks>ResponseAchievementComplete</remarks> 
[Protocol(ResponsePacketDefine.Lobby.ACHIEVEMENT_COMPLETE, "업적 완료")]
public class ResponseAchievementComplete
{
    public long UserId;
    public List<Achievement> Achieves;
    [Serializable]
    public class Achievement
    {
        public int MissionIdx;
        public int MissionCnt;
    }
}
#endregion

#region Relation
/// <summary>
/// 풍선 선물 전달(다른유저)
/// </summary>
/// <remarks>ResponseBalloonGift</remarks>
[Protocol(ResponsePacketDefine.Lobby.BALLOON_GIFT, "풍선 선물 전달")]
public class ResponseBalloonGift
{
    public long sUserId;
    public long rUserId;
    public string sNickname;
}

/// <summary>
/// 친구 요청
/// </summary>
/// <remarks>ResponseFriendRequest</remarks>
[Protocol(ResponsePacketDefine.Lobby.FRIEND_REQUEST, "친구 요청")]
public class ResponseFriendRequest
{
    public long rUserId;
    public long sUserId;
    public string sNickname;
}

/// <summary>
/// 친선전 요청 
/// </summary>
/// <remarks>ResponseFriendShipBattleRequest</remarks>
[Protocol(ResponsePacketDefine.Lobby.FRIENDSHIP_BATTLE, "친선전 요청")]
public class ResponseFriendShipBattleRequest
{
    public long rUserId;
    public long sUserId;
    public string sNickname;
    public int ServerId;
    public int RoomIdx;
    public string RoomKey;
    public int sCharIdx;
    public int sCharLevel;
}
#endregion
#region GameFriend
/// <summary>
/// 마블친구 접속여부
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.FRIEND_CONNECTED, "마블친구 접속여부")]
public class ResponseFriendConnections
{
    public List<Friend> Result;
    [Serializable]
    public class Friend
    {
        public long UserID;
        public bool Conn;
    }
}

/// <summary>
/// 친선전 가능 여부 응답
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.FRIEND_BATTLE_POSSIBLE, "친선전가능확인")]
public class ResponseFriendBattlePossible
{
    /// <summary>
    /// Results arrive as integers in declaration order, so POSSIBLE is 0 and DENIED is 4; keep the
    /// order in line with the server.
    /// </summary>
    public enum State { POSSIBLE, DISCONNECTED, PLAYING, MATCHING, DENIED, }
    public long sUserID;
    public long rUserID;
    public State Result;
}

/// <summary>
/// 친선전 요청 메세지
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.FRIEND_BATTLE_INVITE, "친선전요청")]
public class ResponseFriendBattleInvite
{
    public enum State { POSSIBLE, DISCONNECTED, PLAYING, MATCHING, DENIED, }
    public long sUserID;
    public long rUserID;
    public State Result;
}

/// <summary>
/// 친선전 요청 메세지
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.FRIEND_BATTLE_INVITE_MESSAGE, "친선전 요청 메세지")]
public class ResponseFriendBattleInviteMessage
{
    /// <summary>
    /// Shares command 30100 with RequestFriendBattleInviteMessage, but its RoomKey is a string and
    /// it carries rNickname and ServerId as well.
    /// </summary>
    public long sUserID;
    public long rUserID;
    public string BattleIp;
    public int BattlePort;
    public int RoomIdx;
    public string RoomKey;
    public string sNickname;
    public string rNickname;
    public int sCharIdx;
    public int sCharLevel;
    public int ServerId;
}

/// <summary>
/// 친선전 수락여부 요청
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, "친선전 수락여부")]
public class ResponseFriendBattleInviteResult
{
    public enum State { REJECT, ACCEPT, }
    public long sUserID;
    public long rUserID;
    public State Result;
}

/// <summary>
/// 멀티 관전 요청
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVP_GAME_OBSERVER_RESULT, "관전 가능여부")]
public class ResponsePvpGameObserverResult
{
    /// <summary>
    /// WAITING is 0, NOTACCEPT 1, NOTMATCHING 2 on the wire.
    /// </summary>
    public enum State { WAITING, NOTACCEPT, NOTMATCHING, }
    public long UserId;
    public State Result;
}

/// <summary>
/// 멀티 재대결 가능여부 확인
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVP_REMATCH_CHECK, "재대결 가능여부")]
public class ResponsePvpGameRematchCheck
{
    /// <summary>
    /// Integer order is WAITING 0 through LACKBALLOON 5; the same enum is repeated in the rematch
    /// and team invite responses, so keep them aligned.
    /// </summary>
    public enum State { WAITING, NOTCONNECT, GAMING, MATCHING, REJECT, LACKBALLOON, }
    public long sUserID;
    public long rUserID;
    public State Result;
}

/// <summary>
/// 멀티 재대결 요청
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVP_REMATCH, "재대결 요청")]
public class ResponsePvpGameRematch
{
    public enum State { WAITING, NOTCONNECT, GAMING, MATCHING, REJECT, LACKBALLOON, }
    public long sUserID;
    public long rUserID;
    public State Result;
}

/// <summary>
/// 멀티 재대결 수락여부
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVP_REMATCH_MESSAGE, "재대결 메세지")]
public class ResponsePvpGameRematchMessage
{
    public long sUserID;
    public long rUserID;
    public string sNickname;
    public int sCharIdx;
    public int sCharLevel;
    public string rNickname;
}

/// <summary>
/// 멀티재대결여부 요청
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVP_REMATCH_SELECT, "재대결 수락여부")]
public class ResponsePvpGameRematchSelect
{
    public enum State { REJECT, ACCEPT, }
    public long sUserID;
    public long rUserID;
    public State Result;
}
/// <summary>
/// 팀전을 하자는 요청
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVPTEAMINVITE, "팀전 초대 응답")]
public class ResponsePvpTeamInvite
{
    public enum State { WAITING, NOTCONNECT, GAMING, MATCHING, REJECT, LACKBALLOON, }
    public long sUserID;
    public long rUserID;
    public State Result;
}

/// <summary>
/// 팀전 요청 메세지
/// </summary>
///<remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVPTEAMINVITEMSG, "팀전 초대 요청 결과")]
public class ResponsePvpTeamInviteMSG
{
    public long sUserID;
    public long rUserID;
    public string sNickname;
    public int sCharIdx;
    public int sCharLevel;
    public string rNickname;
}

/// <summary>
/// 팀전 초대 요청 결과
/// </summary>
/// <remarks>게임친구</remarks>
[Protocol(ResponsePacketDefine.PVPTEAMINVITESEL, "팀전 초대 요청 결과 응답")]
public class ResponsePvpTeamInviteSEL
{
    public enum State { REJECT, ACCEPT, }
    public long sUserID;
    public long rUserID;
    public State Result;
}
#endregion
}
