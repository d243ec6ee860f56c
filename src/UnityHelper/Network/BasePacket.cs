/*
 * Defines the request packets the client sends to the server. Each class carries a [Protocol]
 * attribute, and the BasePacket constructor reads that attribute by reflection to set Command.
 * PacketSend.Send serializes each packet's public fields to JSON with JsonUtility to form the
 * message body. The base constructor also stamps every packet with the current user id and
 * auto-play flag when it is built. Most classes offer a static Create factory that fills their
 * fields in one step. The Encryption byte chosen by each constructor decides whether Send encrypts
 * the body.
 */
using System;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;

namespace UnityHelper.Network
{
    public static class BasePacketExtensions
    {
        /// <summary>
        /// Reads the attribute from the runtime type, so each subclass reports its own command.
        /// ProtocolAttribute is declared with Inherited = false, so a subclass without its own
        /// [Protocol] gets nothing from its base class and the method returns -1.
        /// </summary>
        public static int GetProtocolCommand(this BasePacket target)
        {
            // -1 marks a type with no [Protocol] attribute; Send writes whatever Command holds
            // into the header.
            int ret = -1;
            ProtocolAttribute attr = Attribute.GetCustomAttribute(target.GetType(), typeof(ProtocolAttribute)) as ProtocolAttribute;
            if (attr != null)
            {
                ret = attr.Command;
            }
            return ret;
        }
    }

    /// <summary>
    /// 패킷의 공통필드
    /// </summary>
    [Serializable]
    public abstract class BasePacket
    {
        /// <summary>
        /// Command and Encryption are properties, which JsonUtility does not serialize, so they
        /// stay out of the JSON body. PacketSend.Send writes them into the binary header instead.
        /// </summary>
        public int Command { get; protected set; }
        public byte Encryption { get; protected set; }
        /// <summary>
        /// UserID and Auto are public fields, so they appear in every packet's JSON body.
        /// </summary>
        public long UserID;
        public int Auto;// 자동전투 시 1, 플레이어 조작 시 0

        /// <summary>
        /// The default encryption of 1 means an AES-encrypted body. Every subclass here except
        /// RequestHeartBeat passes 0, which sends plain UTF-8 JSON.
        /// </summary>
        public BasePacket(int command, byte encryption = 1)
        {
            // Both values are captured now, not at send time, so a packet built early and sent
            // later carries the user id and auto-play state from construction. A null UserInfo
            // throws NullReferenceException here.
            UserID = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
            Auto = SingletonGO<AppMGR>.Instance.IsAutoPlay() ? 1 : 0;
            Command = command;
            Encryption = encryption;
            // This reassignment replaces the command argument assigned above with the attribute
            // value. The [Protocol] attribute on the concrete class is therefore what decides the
            // header command.
            Command = this.GetProtocolCommand();
        }
    }

    /// <summary>
    /// 연결 유지 확인
    /// </summary>
    /// ///<remarks>Sends타입</remarks>  
    [Protocol(RequestPacketDefine.PING)]
    public class RequestHeartBeat : BasePacket
    {
        /// <summary>
        /// This is the only packet here that keeps encryption 1, so Send AES-encrypts its JSON
        /// body.
        /// </summary>
        public RequestHeartBeat() : base(RequestPacketDefine.PING, 1) { }
    }

    /// <summary>
    /// Lobby 초기화
    /// </summary>
    /// ///<remarks>Sends타입</remarks>  
    [Protocol(RequestPacketDefine.INIT_LOBBY_C2S)]
    public class RequestInitLobby : BasePacket
    {
        public string AppVer;
        public string Market;

        /// <summary>
        /// App version and market code are read from AppSettings when the packet is constructed.
        /// </summary>
        public RequestInitLobby() : base(RequestPacketDefine.INIT_LOBBY_C2S, 0)
        {
            AppVer = AppSettings.Instance.ApplicationVersion;
            Market = AppSettings.Instance.currentBuildSettings.MarketCodeName;
        }
    }

    /// <summary>
    /// 유저 정보 조회
    /// </summary>
    /// ///<remarks>Sends타입</remarks>  
    [Protocol(RequestPacketDefine.LOBBY_USER_C2S)]
    public class RequestUserInfo : BasePacket
    {
        public string AppVer;
        public string Market;

        /// <summary>
        /// Carries the same version and market fields as RequestInitLobby under a different
        /// command.
        /// </summary>
        public RequestUserInfo() : base(RequestPacketDefine.LOBBY_USER_C2S, 0)
        {
            AppVer = AppSettings.Instance.ApplicationVersion;
            Market = AppSettings.Instance.currentBuildSettings.MarketCodeName;
        }
    }

    /// <summary>
    /// 게임 시작하기-random
    /// </summary>
    /// ///<remarks>Sends타입</remarks>
    [Protocol(RequestPacketDefine.JOIN_LOBBY)]
    public class RequestJoinLobby : BasePacket
    {
        //방 정보
        public string Type; //정산쿼터기준(계획쿼터,미니,미드,맥시)
        public int LandSize;   //맵 크기
        public int UserCnt; //인원수
        public string GameMode; //SINGLE, PVP
        public int ChallengeIdx; //싱글, PVP chaprter 값
        public int ChallengeKind;
        public string PvpChapterId;
        public int ServerId; //지역선택
        public int RoomIdx; //방선택
        public int PlayAI;
        public long AIUserId;
        public string AppVer;
        public string Market;

        /// <summary>
        /// The parameterless constructor leaves every room field at its default and leaves AppVer
        /// and Market unset; Create is the path that fills them all.
        /// </summary>
        public RequestJoinLobby() : base(RequestPacketDefine.JOIN_LOBBY, 0)
        {
        }

        /// <summary>
        /// Parameter order differs from field order: challengeIdx comes before landSize, and the
        /// last argument, challengekindidx, goes to ChallengeKind. mode and chapterId are
        /// upper-cased, so "pvp" is sent as "PVP". Passing null for either throws
        /// NullReferenceException.
        /// </summary>
        public static RequestJoinLobby Create(string type, string mode, int challengeIdx, int landSize, int userCount,
        string chapterId, int serverId, int roomIdx, int playAI, long aIUserId, int challengekindidx)
        {
            var packet = new RequestJoinLobby
            {
                Type = type, //정산쿼터기준(계획쿼터,미니,미드,맥시)
                GameMode = mode.ToUpper(),//SINGLE, PVP
                UserCnt = userCount, //인원수
                LandSize = landSize,//맵 크기
                ChallengeIdx = challengeIdx,
                PvpChapterId = chapterId.ToUpper(),
                ServerId = serverId,
                RoomIdx = roomIdx,
                PlayAI = playAI,
                AIUserId = aIUserId,
                ChallengeKind = challengekindidx,
                AppVer = AppSettings.Instance.ApplicationVersion,
                Market = AppSettings.Instance.currentBuildSettings.MarketCodeName
            };

            return packet;
        }
    }

    /// <summary>
    /// 게임 종료하기 => 방에서 나의 게임정보를 삭제함.(서버에서 게임이 가능하면 -> 게임에 들어감. ->정상종료를 통해 나의 게임정보를 삭제)
    /// </summary>
    /// ///<remarks>Sends타입</remarks>
    [Protocol(RequestPacketDefine.OUT_LOBBY)]
    public class RequestOutLobby : BasePacket
    {
        public RequestOutLobby() : base(RequestPacketDefine.OUT_LOBBY, 0) { }
        /// <summary>
        /// Adds nothing beyond the constructor, so the packet carries only the base fields.
        /// </summary>
        public static RequestOutLobby Create()
        {
            return new RequestOutLobby();
        }
    }

    /// <summary>
    /// 친구 접속 여부 확인 Req
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.FRIEND_CONNECTED, "마블친구 접속여부")]
    public class RequestFriendConnections : BasePacket
    {
        /// <summary>
        /// Create's object initializer stores the caller's list reference, so changes made to that
        /// list before Send show up in the sent JSON.
        /// </summary>
        public System.Collections.Generic.List<long> rUserIDs;
        public RequestFriendConnections() : base(RequestPacketDefine.FRIEND_CONNECTED, 0) { }
        public static RequestFriendConnections Create(System.Collections.Generic.List<long> friendUserIDs)
        {
            RequestFriendConnections packet =
                            new RequestFriendConnections() { rUserIDs = friendUserIDs, };
            return packet;
        }
    }

    /// <summary>
    /// 친선전 가능 여부 확인
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.FRIEND_BATTLE_POSSIBLE, "친선전가능확인")]
    public class RequestFriendBattlePossible : BasePacket
    {
        public long sUserID;
        public long rUserID;
        public RequestFriendBattlePossible() : base(RequestPacketDefine.FRIEND_BATTLE_POSSIBLE, 0) { }
        /// <summary>
        /// Maps senderUserID to sUserID and targetUserID to rUserID. The inherited UserID is still
        /// set separately from the account singleton.
        /// </summary>
        public static RequestFriendBattlePossible Create(long senderUserID, long targetUserID)
        {
            RequestFriendBattlePossible packet =
                            new RequestFriendBattlePossible() { sUserID = senderUserID, rUserID = targetUserID, };
            return packet;
        }
    }

    /// <summary>
    /// 친선전 요청 메세지
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.FRIEND_BATTLE_INVITE, "친선전요청")]
    public class RequestFriendBattleInvite : BasePacket
    {
        public long sUserID;
        public long rUserID;
        public string BattleIp;
        public int BattlePort;
        public int RoomIdx;
        public string RoomKey;
        public string sNickname;
        public string rNickname;//보낼 때 필요 없음.
        public int sCharIdx;
        public int sCharLevel;
        public int ServerId;
        /// <summary>
        /// There is no Create factory, so callers assign these fields directly after construction.
        /// </summary>
        public RequestFriendBattleInvite() : base(RequestPacketDefine.FRIEND_BATTLE_INVITE, 0) { }
    }

    /// <summary>
    /// 친선전 요청 메세지
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.FRIEND_BATTLE_INVITE_MESSAGE, "친선전요청메세지")]
    public class RequestFriendBattleInviteMessage : BasePacket
    {
        public long sUserID;
        public long rUserID;
        public string BattleIp;
        public int BattlePort;
        public int RoomIdx;
        public int RoomKey;
        public string sNickname;
        public int sCharIdx;
        public int sCharLevel;
        public RequestFriendBattleInviteMessage() : base(RequestPacketDefine.FRIEND_BATTLE_INVITE_MESSAGE, 0) { }
    }

    /// <summary>
    /// 친선전 수락여부 요청
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.FRIEND_BATTLE_INVITE_RESULT, "친선전 수락여부")]
    public class RequestFriendBattleInviteResult : BasePacket
    {
        /// <summary>
        /// REJECT is 0 and ACCEPT is 1 by declaration order, so the value sent for Result changes
        /// if the members are reordered.
        /// </summary>
        public enum State { REJECT, ACCEPT, }
        public long sUserID;
        public long rUserID;
        public State Result;
        public RequestFriendBattleInviteResult() : base(RequestPacketDefine.FRIEND_BATTLE_INVITE_RESULT, 0) { }
    }

    /// <summary>
    /// 멀티 관전 요청
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.PVP_GAME_OBSERVER_RESULT, "관전 가능여부")]
    public class RequestPvpGameObserverResult : BasePacket
    {
        /// <summary>
        /// UserId differs from the inherited UserID only in letter case, so they are separate
        /// fields and both are written to the JSON.
        /// </summary>
        public long UserId;
        public long PlayUserId;
        public RequestPvpGameObserverResult() : base(RequestPacketDefine.PVP_GAME_OBSERVER_RESULT, 0) { }
        public static RequestPvpGameObserverResult Create(long userid, long playerid)
        {
            RequestPvpGameObserverResult packet =
                            new RequestPvpGameObserverResult() { UserId = userid, PlayUserId = playerid, };

            return packet;
        }
    }

    /// <summary>
    /// 멀티 재대결 가능여부 확인
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.PVP_REMATCH_CHECK, "재대결 가능여부")]
    public class RequestPvpGameRematchCheck : BasePacket
    {
        public long sUserID;
        public long rUserID;
        public RequestPvpGameRematchCheck() : base(RequestPacketDefine.PVP_REMATCH_CHECK, 0) { }
        public static RequestPvpGameRematchCheck Create(long sUserid, long rUserid)
        {
            RequestPvpGameRematchCheck packet =
                            new RequestPvpGameRematchCheck() { sUserID = sUserid, rUserID = rUserid, };
            return packet;
        }
    }

    /// <summary>
    /// 멀티재대결 요청
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.PVP_REMATCH, "재대결 요청")]
    public class RequestPvpGameRematch : BasePacket
    {
        public long sUserID;
        public long rUserID;
        public string sNickname;
        public int sCharIdx;
        public int sCharLevel;
        public string rNickname;
        public RequestPvpGameRematch() : base(RequestPacketDefine.PVP_REMATCH, 0) { }
        public static RequestPvpGameRematch Create(long suserid, long ruserid, string snickname, int scharidx, int scharlevel, string rnickname)
        {
            RequestPvpGameRematch packet =
                            new RequestPvpGameRematch()
                            {
                                sUserID = suserid,
                                rUserID = ruserid,
                                sNickname = snickname,
                                sCharIdx = scharidx,
                                sCharLevel = scharlevel,
                                rNickname = rnickname,
                            };
            return packet;
        }
    }

    /// <summary>
    /// 멀티재대결여부 요청
    /// </summary>
    ///<remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.PVP_REMATCH_SELECT, "재대결 수락여부")]
    public class RequestPvpGameRematchSelect : BasePacket
    {
        public enum State { REJECT, ACCEPT, }
        public long sUserID;
        public long rUserID;
        public State Result;
        public RequestPvpGameRematchSelect() : base(RequestPacketDefine.PVP_REMATCH_SELECT, 0) { }
        /// <summary>
        /// state is copied into Result, whose numeric value follows the enum's declaration order.
        /// </summary>
        public static RequestPvpGameRematchSelect Create(long userid, long playerid, State state)
        {
            RequestPvpGameRematchSelect packet =
                            new RequestPvpGameRematchSelect() { sUserID = userid, rUserID = playerid, Result = state };
            return packet;
        }
    }
    /// <summary>
    /// 팀전을 하자는 요청을 보냄
    /// </summary>
    ///<remarks>게임친구 서버</remarks> 
    [Protocol(RequestPacketDefine.PVPTEAMINVITE, "팀전 초대요청")]
    public class RequestPvpTeamInvite : BasePacket
    {
        public long sUserID;
        public long rUserID;
        public string sNickname;
        public int sCharIdx;
        public int sCharLevel;
        public string rNickname;

        public RequestPvpTeamInvite() : base(RequestPacketDefine.PVPTEAMINVITE, 0) { }
        /// <summary>
        /// The user arguments fill the s-prefixed fields and the player arguments fill the
        /// r-prefixed ones.
        /// </summary>
        public static RequestPvpTeamInvite Create(long userid, long playerid, string usernickname, int userCharIdx,
        int userCharLevel, string playernickname)
        {
            RequestPvpTeamInvite packet =
                            new RequestPvpTeamInvite()
                            {
                                sUserID = userid,
                                rUserID = playerid,
                                sNickname = usernickname,
                                sCharIdx = userCharIdx,
                                sCharLevel = userCharLevel,
                                rNickname = playernickname
                            };
            return packet;
        }
    }

    /// <summary>
    /// 팀전 요청 답변
    /// </summary>
    /// <remarks>게임친구 서버</remarks>
    [Protocol(RequestPacketDefine.PVPTEAMINVITESEL, "팀전 초대 요청 결과")]
    public class RequestPvpTeamInviteSEL : BasePacket
    {
        public enum State { REJECT, ACCEPT, }
        public long sUserID;
        public long rUserID;
        public State Result;

        public RequestPvpTeamInviteSEL() : base(RequestPacketDefine.PVPTEAMINVITESEL, 0) { }
        /// <summary>
        /// result is stored as the REJECT/ACCEPT enum; its number follows declaration order.
        /// </summary>
        public static RequestPvpTeamInviteSEL Create(long userid, long playerid, State result)
        {
            RequestPvpTeamInviteSEL packet =
                            new RequestPvpTeamInviteSEL() { sUserID = userid, rUserID = playerid, Result = result };
            return packet;
        }
    }
}
