/*
 * Cuts the incoming byte stream into frames and builds the request payloads sent to the lobby and
 * game servers. Combine joins pending bytes with newly read bytes. Processing then takes one
 * complete frame off the front of that buffer and hands it to GetPacketData, which reads the
 * 24-byte header, decrypts or UTF-8 decodes the body, and returns the command and JSON text for a
 * PacketEvent. Each outgoing request starts from CreateDefaultUserData's user id, auto flag, app
 * version and market, adds its own keys, and passes the dictionary with a command constant to
 * LobbyClient or GameClient.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class PacketSend
{
    public const int HEADER_SIZE_CONTENTS_SIZE = 4;	    /// 컨텐츠 사이즈 길이
    public const int HEADER_SIZE_PACKET_COMMON = 4;       // 프로토콜 번호 길이
    public const int HEADER_SIZE_PACKET_IDX = 4;       // 프로토콜 인덱스 길이
    public const int HEADER_SIZE_PACKET_RESERVE = 10;   // 예약 길이
    /// <summary>
    /// The total covers the four listed fields (22 bytes) plus the encryption-flag byte and the
    /// skipped byte read in GetPacketData: 4 + 4 + 1 + 1 + 4 + 10 = 24.
    /// </summary>
    public const int HEADER_SIZE_PACKET_ALL = 24;	// 헤더의 길이 총합

    /// <summary>
    /// These key names start almost every payload. Dictionary.Add throws on a duplicate key, so a
    /// request method must not add UserId, Auto, AppVer or Market again after calling
    /// CreateDefaultUserData.
    /// </summary>
    static readonly private string UserID = "UserId";	// 유저 ID
	static readonly private string Auto = "Auto";
	static readonly private string AppVersion = "AppVer";
	static readonly private string Marekt = "Market";

	// 기본 정보
    private static Dictionary<string, object> CreateDefaultUserData()
    {
		// A new dictionary is built on every call, so each request can add its own keys without
		// affecting others. Auto is sent as 1 or 0 depending on IsAutoPlay at the moment of
		// sending.
		return new Dictionary<string, object>()
		{
			{ UserID, 		SingletonGO<UserAccount>.Instance.UserInfo.UserId 		},
			{ Auto, 		SingletonGO<AppMGR>.Instance.IsAutoPlay() ? 1 : 0		},
			{ AppVersion, 	AppSettings.Instance.ApplicationVersion					},
			{ Marekt, 		AppSettings.Instance.currentBuildSettings.MarketCodeName}
		};
	}

	public static byte[] GetEncryptedData(string value)
	{
		byte[] btnValue = null;

		// Null or empty text returns null without encrypting; non-empty text is UTF-8 encoded and
		// passed to AESEncrypt256, which returns raw ciphertext, not Base64.
		if (string.IsNullOrEmpty(value) == false)
		{
			btnValue = AES256.AESEncrypt256(Encoding.UTF8.GetBytes(value));
		}

		return btnValue;
	}

	/// <summary>
	/// byte 형식 패킷 합치기
	/// </summary>
	/// <param name="a">패킷 앞 부분</param>
	/// <param name="b">패킷 끝 부분</param>
	/// <param name="length">몇 번째부터</param>
	/// <returns></returns>
	public static byte[] Combine(byte[] a, byte[] b, int length)
    {
        // newly created 시에는 둘 중 하나가 null일 수 있으므로,
        // blockcopy시에 둘 중 하나에는 length를 강제하고
        // newly created 시에는 배열의 크기를 강제하고, 다른 수치는 없앰

        byte[] _d;      // 패킷 돌려주기 용

        // With no pending array, the result is just the first length bytes of b. Otherwise it is a
        // followed by the first length bytes of b, so a 5-byte a and a length of 3 give an 8-byte
        // array. length must not exceed b.Length, or BlockCopy throws.
        if (a == null)
        {
  
            _d = new byte[length];
            Buffer.BlockCopy(b, 0, _d, 0, length);

        }
        else
        {
            _d = new byte[a.Length + length];
            Buffer.BlockCopy(a, 0, _d, 0, a.Length);
            Buffer.BlockCopy(b, 0, _d, a.Length, length);
        }

        return _d;
    }

    public static PacketEvent Processing(ref byte[] buffer)
    {
        PacketEvent packet = null;

        // Fewer than four bytes cannot hold the size field, so nothing is parsed and buffer is
        // left as it is.
        if (buffer != null && buffer.Length >= HEADER_SIZE_CONTENTS_SIZE)
        {
            // The first four bytes, in host byte order, give the body length, which does not
            // include the header. The frame is the 24-byte header plus that length, so a len of
            // 100 needs 124 bytes in the buffer.
            int len = BitConverter.ToInt32(buffer, 0);
            int totalSize = HEADER_SIZE_PACKET_ALL + len;

            // If the whole frame has not arrived, the method returns null and leaves buffer
            // untouched, so more bytes can be joined to it before the next call.
            if (buffer.Length >= totalSize)
            {
                byte[] temp = new byte[totalSize];
                Buffer.BlockCopy(buffer, 0, temp, 0, totalSize);

                // 번호는 out 시키는 방식을 바꾸지 말 것.
                // auth에서 그렇게 쓰고 있다.
                int command = -1;
                // temp을 보내면 처리가 따로 가지 않으므로 raw에서 값을 바로 얻어와 data에 넣어주고
                // data를 쓰도록 한다.
                string data = string.Empty;

                // A frame that GetPacketData rejects is still removed from the buffer below. A
                // null result together with a shorter buffer therefore means a dropped frame, not
                // a partial one.
                if (GetPacketData(temp, out command, out data) == true)
                {
                    packet = new PacketEvent(command, data);
                }

                // Keeps only the bytes after the frame: a 130-byte buffer holding a 124-byte frame
                // leaves 6 bytes as the new buffer. An exact fit sets buffer to null. Repeated
                // calls thus take back-to-back frames off the front one at a time.
                int remainBufferLength = buffer.Length - totalSize;

                if (remainBufferLength > 0)
                {
                    byte[] remainBuffer = null;

                    remainBuffer = new byte[remainBufferLength];
                    Buffer.BlockCopy(buffer, totalSize, remainBuffer, 0, remainBufferLength);

                    buffer = remainBuffer;
                }
                else
                {
                    buffer = null;
                }
            }
        }

        return packet;
    }

	/// <summary>
	/// 패킷을 파싱합니다.
	/// </summary>
	/// <param name="buffer">패킷 Byte[]</param>
	/// <param name="command">패킷 넘버</param>
	/// <param name="data">패킷 값</param>
	/// <returns>성공했는지 여부</returns>
	public static bool GetPacketData(byte[] buffer, out int command, out string data)
    {
        // Both outputs are set before validation, so a rejected buffer returns false with command
        // -1 and empty data.
        command = -1;
        data = string.Empty;

        if (buffer == null || buffer.Length < HEADER_SIZE_PACKET_RESERVE)
        {
            Debug.LogError("Wrong packet!");
            return false;
        }

        int currentIndex = 0;

        // Header layout, read in order: size (4 bytes), command (4), encryption flag (1), one
        // skipped byte, packet index (4), then 10 reserved bytes. The body therefore starts at
        // offset 24.
        int size = BitConverter.ToInt32(buffer, currentIndex);
        currentIndex += 4;

        command = BitConverter.ToInt32(buffer, currentIndex);
        currentIndex += 4;

		// 패킷의 각 필드 별로 할당된 Byte를 읽습니다.
		int encryptionFlag = buffer[currentIndex++];

        // This byte is stepped over without being read, which keeps the later offsets in line with
        // HEADER_SIZE_PACKET_ALL.
        currentIndex++;

        int packetIdx = BitConverter.ToInt32(buffer, currentIndex);
        currentIndex += 4;

        currentIndex += HEADER_SIZE_PACKET_RESERVE;

        // Everything after the header is the body. Processing passes a frame cut to exactly header
        // plus len, so here the body is exactly len bytes.
        byte[] contentBuffer = new byte[buffer.Length - currentIndex];
        Buffer.BlockCopy(buffer, currentIndex, contentBuffer, 0, buffer.Length - currentIndex);

		// 읽은 패킷 내용을 복호화하거나 ByteConvert를 사용해서 String으로 변환합니다.
		// 변환된 데이터는 data 변수에 저장합니다.
		string encrypionValue = Convert.ToBase64String(contentBuffer);
		// AESDecrypt256 takes Base64 text, so the body is Base64-encoded for that branch. Decoding
		// it back gives bufferValue, the same bytes as contentBuffer, for the plain branch.
		byte[] bufferValue = Convert.FromBase64String(encrypionValue);
		// Only a flag of 1 means encrypted; any other value is decoded as plain UTF-8.
		if (encryptionFlag == 1)
        {
			// 암호화된 String 값을 복호화
			data = AES256.AESDecrypt256(encrypionValue);
        }
		else
        {
			// 범위 지정된 바이트 배열을 문자열로 인 코딩
			data = Encoding.UTF8.GetString(bufferValue, 0, bufferValue.Length);
        }

		// 패킷 수신 시 띄우는 알림 코드.
		Debug.LogWarning(data);

		// The method returns true whenever the length check passes. A body that fails to decrypt
		// shows up as an exception from AESDecrypt256, not as false.
		return true;
    }

	// =============================================================================
	// Lobby Packets 이 아래부터 입니다.
	// =============================================================================

	#region Lobby Packets

	/// <summary>
	/// 로비 입장
	/// </summary>
	/// <param name="serverType">서버 타입 (Solo, Multi, Pvp, Arrange, Friendly, Challenge)</param>
	/// <param name="landSize">땅 크기 (Solo, Multi, Pvp, Arrange, Challenge)</param>
	/// <param name="userCount">사람 수 (Multi)</param>
	/// <param name="PvpChapterId">PvpChapterId</param>
	/// <param name="ServerId">Pvp PwServerIdx</param>
	/// <param name="RoomIdx">Pvp PwPlayerId</param>
	public static void JoinLobby(
		string serverType, string gameMode, int challengeIdx
		, int landSize = 9, int userCount = 99
        , string PvpChapterId = "CHAPTER_WORLDHERO"
        , int ServerId = -1, int RoomIdx = -1)
	{
		// All eight arguments are always sent, defaults included, so ServerId and RoomIdx go out
		// as -1 and PvpChapterId as CHAPTER_WORLDHERO when the caller leaves them out.
		Dictionary<string, object> userData = CreateDefaultUserData();
        userData.Add("Type", serverType);
		userData.Add("LandSize", landSize);
		userData.Add("UserCnt", userCount);
		userData.Add("GameMode", gameMode);
		userData.Add("ChallengeIdx", challengeIdx);
        userData.Add("PvpChapterId", PvpChapterId);
        userData.Add("ServerId", ServerId);
        userData.Add("RoomIdx", RoomIdx);

		// Joining and leaving the lobby go through LobbyClient, while Ping and every room and game
		// request below go through GameClient.
		LobbyClient.Instance.Send(RequestPacketDefine.JOIN_LOBBY, userData);
	}

	/// <summary>
	/// 로비 퇴장
	/// </summary>
	public static void OutLobby()
	{
		Dictionary<string, object> userData = CreateDefaultUserData();

		LobbyClient.Instance.Send(RequestPacketDefine.OUT_LOBBY, userData);
	}

	/// <summary>
	/// Ping
	/// </summary>
	public static void Ping()
	{
		Dictionary<string, object> userData = CreateDefaultUserData();

		GameClient.Instance.Send(RequestPacketDefine.PING, userData);
	}

	#endregion Lobby Packets

	// =============================================================================
	// Game Packets 이 아래부터 입니다.
	// =============================================================================

	#region GameOption Packets

	/// <summary>
	/// 게임 입장
	/// </summary>
	/// <param name="mode">일대일전 / 솔로 = 0 </param>
	/// <param name="subMode">스타트 아이템 드롭박스 = 0, 그 외의 모든 씬 에서는 = 2</param>
	/// <param name="userCount"> 인원 수 (Solo, Pvp = 2) </param>
	/// <param name="startItems">스타트 아이템 총 3개로 고정</param>
	/// <param name="landSize">땅 크기 (Solo = 9(더미))</param>
	/// <param name="charIdx">캐릭터 번호 (Solo = 페이지 내 번호)</param>
	/// <param name="Stageidx">스테이지 넘버 (Solo = 스테이지 넘버)</param>
	/// <param name="roomidx">PvpUserIdx</param>
	/// <param name="challengeIdx">도전과제 번호</param>
	/// <param name="PvpChapterId">Pvp Chapterid</param>
	public static void JoinGame(int mode, int subMode, int[] startItems, int userCount, int landSize, int useChance,
				int charIdx, string GameMode, int Stageidx, int Mapidx,int roomidx, int challengeIdx, string PvpChapterId,
                string RoomKey = "", int MatchType = 0, int playAI = 0, long aIUserId = 0, int challengekindIdx= -1) // 친선전에서 쓰임
	{

        // 게임 종료 시 캐릭터별 패킷을 보낼 때 보내는 정보가 달라 생기는 이슈
        // 게임시작 패킷에 10판전 승 10판전 승률 정보를 한 번 더 넘기도록 개편
        UserPvpInfo pvpInfo = new UserPvpInfo();
        // The first entry of UserPvpInfo10 is used when the list is non-null and non-empty.
        // Otherwise a freshly constructed UserPvpInfo supplies the values, so the five ten-game
        // fields are always present in the payload.
        if (SingletonGO<UserAccount>.Instance.UserPvpInfo10 != null && SingletonGO<UserAccount>.Instance.UserPvpInfo10.Count > 0)
        {
            pvpInfo = SingletonGO<UserAccount>.Instance.UserPvpInfo10[0];
        }

        var win10 = pvpInfo.winCnt;
        var winBank10 = pvpInfo.ruptcy;
        var winMono10 = pvpInfo.monopoly;
        var lose10 = pvpInfo.failCnt;
        var contWin10 = pvpInfo.streak;

        Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("Mode", mode);
		userData.Add("SubMode", subMode);
		// The start items go in as an int array under one key, so the payload carries the whole
		// list in a single field.
		userData.Add("StartItem", startItems);
		userData.Add("UserCnt", userCount);
		userData.Add("LandSize", landSize);
		userData.Add("UseChance", useChance);
		userData.Add("CharIdx", charIdx);
		userData.Add("GameMode", GameMode);
		userData.Add("StageIdx", Stageidx);
		userData.Add("MapIdx", Mapidx);
		userData.Add("RoomIdx", roomidx);
		userData.Add("ChallengeIdx", challengeIdx);
        userData.Add("ChallengeKind", challengekindIdx);
        userData.Add("PvpChapterId", PvpChapterId);

		userData.Add("RoomKey", RoomKey);
		userData.Add("MatchType", MatchType);
		userData.Add("PlayAI", playAI);
		userData.Add("AIUserId", aIUserId);

        userData.Add("Win10", win10);                       // 10판전 승
        userData.Add("WinBank10", winBank10);               // 10판전 뱅크럽시
        userData.Add("WinMono10", winMono10);               // 10판전 독점
        userData.Add("Lose10", lose10);                     // 10판전 패배
        userData.Add("ContWin10", contWin10);               // 10판전 연승
        // These three match fields are read from LobbyClient at send time, so they carry whatever
        // LobbyClient holds when JoinGame runs.
        userData.Add("MatchedUserId", LobbyClient.Instance.MatchedUserId);
        userData.Add("MaxUserCnt", LobbyClient.Instance.MaxUserCnt);
		userData.Add("MatchedUserIds", LobbyClient.Instance.MatchedUserIds);

		// Along with the defaults this sends 26 keys in total, and none of them repeats a default
		// key, so the Add calls cannot collide.
		GameClient.Instance.Send(RequestPacketDefine.JOIN_GAME, userData);
	}

	/// <summary>
	/// 옵져버 입장
	/// </summary>
	public static void JoinObserver(string mode, int challengeidx, int RoomIdx, string RoomKey)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("GameMode", mode);
		userData.Add("ChallengeIdx", challengeidx);
		userData.Add("RoomIdx", RoomIdx);
		userData.Add("RoomKey", RoomKey);

		// Observers send the mode, challenge index, room index and room key only; the observer
		// start is a separate request made by ReadyToSpectorReciveEvent.
		GameClient.Instance.Send(RequestPacketDefine.JOIN_OBSERVER, userData);
	}

	/// <summary>
	/// 게임 룸 퇴장
	/// </summary>
	/// <param name="gameMode"></param>
	public static void GameRoomOut(string gameMode)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("GameMode", gameMode);
		GameClient.Instance.Send(RequestPacketDefine.GAME_ROOM_OUT, userData);
	}

	#endregion GameOption Packets

	#region Game Packets

	/// <summary>
	/// 게임인포 전달
	/// </summary>
	/// <param name="roomId">룸 ID</param>
	public static void GameInfo(long roomId)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		// The room index is a long here, while JoinLobby sends an int under the same RoomIdx key.
		userData.Add("RoomIdx", roomId);

		GameClient.Instance.Send(RequestPacketDefine.GAME_INFO, userData);
	}

	/// <summary>
	/// 게임인포 요청
	/// </summary>
	/// <param name="roomId"> 방 번호 </param>
	/// <param name="charIdx"> 캐릭 한장일 경우 키값 </param>
	public static void GameStart(long roomId, int charIdx)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("RoomIdx", roomId);
		// CharIdx is added next to RoomIdx, so the server receives both in one request.
		userData.Add("CharIdx", charIdx);

		GameClient.Instance.Send(RequestPacketDefine.GAME_START, userData);
	}

    /// <summary>
	/// 첫 턴 결정 종료
	/// </summary>
	public static void End_DecideFirstTurn()
    {
        Dictionary<string, object> userData = CreateDefaultUserData();

        // This request carries only the default fields; the command alone tells the server that
        // first-turn selection has ended.
        GameClient.Instance.Send(RequestPacketDefine.DECIDE_FIRST_TURN_END, userData);
    }

	/// <summary>
	/// 누구꺼?
	/// </summary>
	public static void WhoPlay()
	{
		Dictionary<string, object> userData = CreateDefaultUserData();

		GameClient.Instance.Send(RequestPacketDefine.WHO_PLAY, userData);
	}

	/// <summary>
	/// 턴 시작 요청
	/// </summary>
	public static void ReqStartTurn()
	{
		Dictionary<string, object> userData = CreateDefaultUserData();

		GameClient.Instance.Send(RequestPacketDefine.START_TURN, userData);
	}

	/// <summary>
	/// 턴 끝내기
	/// </summary>
	public static void PassTurnAction()
	{

		Dictionary<string, object> userData = CreateDefaultUserData();

		// Several turn actions use H_SERVERPACKET constants and others RequestPacketDefine; both
		// kinds are passed straight to GameClient.Send.
		GameClient.Instance.Send(H_SERVERPACKET.TC_PASSTURNACTION_C2S, userData);
	}

	/// <summary>
	/// 주사위 던지기
	/// </summary>
	/// <param name="powerGage"> 파워게이지 </param>
	public static void DiceAction(int powerGage)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		// The power gauge value is sent unchanged under the key PowerGage, without range checks.
		userData.Add("PowerGage", powerGage);

		GameClient.Instance.Send(H_SERVERPACKET.TSA_DICEACTION_C2S, userData);
	}

	/// <summary>
	/// 인수여부(TakeOver, Event)
	/// </summary>
	/// <param name="landId"> 땅번호 </param>
	/// <param name="isTakeOver"> 인수 할지 안할지 </param>
	public static void TakeOverAction(int landId, bool isTakeOver)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("LandId", landId);
		// The bool is sent as 1 for take over and 0 for decline.
		userData.Add("DoTakeOver", isTakeOver ? 1 : 0);

		GameClient.Instance.Send(H_SERVERPACKET.VA_TAKEOVERACTION_C2S, userData);
	}

	/// <summary>
	/// 랜드 구매
	/// </summary>
	/// <param name="landId"> 땅번호 </param>
	/// <param name="level"> 빌딩 레벨 </param>
	public static void LandBuyAction(int landId, int level)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("LandId", landId);
		// The building level goes under BuyLevel next to the land id.
		userData.Add("BuyLevel", level);

		GameClient.Instance.Send(H_SERVERPACKET.VA_LANDBUYACTION_C2S, userData);
	}

	/// <summary>
	/// 땅 팔기 (자산정리 타입)
	/// </summary>
	/// <param name="action"> 0: 보류, 1: follow_ActionKind_LandSellStart, 2: follow_ActionKind_LandSell  </param>
	/// <param name="param"> Action이 LandSellStart일 경우 판매하려는 마조각 북/서/남/동, Action이 LandSell일 경우 판매 랜드 id</param>
	public static void LandSell(int action, int[] param = null)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("Action", action);
		// SellList is added only when param is given, so a call with just an action sends no list
		// at all.
		if (param != null)
			userData.Add("SellList", param);

		GameClient.Instance.Send(H_SERVERPACKET.VA_LANDSELL_C2S, userData);
	}

    /// <summary>
    /// 타겟 지정
    /// </summary>
    /// <param name="type"> ActionType (현재 hero 만 존재 추후 추가 가능) </param>
    /// <param name="id"> RoomIdx </param>
    public static void SelectTarget(int type, long id)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        userData.Add("SelectType", type);
        // The id is a long and goes under SelectValue, while the type goes under SelectType.
        userData.Add("SelectValue", id);  // 캐릭터 RoomIdx
        
        GameClient.Instance.Send(H_SERVERPACKET.GA_SELECT_TARGET_C2S, userData);
    }

	/// <summary>
	/// 통행료 지불
	/// </summary>
	/// <param name="landId"> 땅 Idx </param>
	public static void PayTollFeeAction(int landId, int action = 0)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
        userData.Add("LandId", landId);
		// Action is added only when it is positive, so the default of 0 leaves the key out of the
		// payload.
		if (action > 0)
			userData.Add("Action", action);

        GameClient.Instance.Send(H_SERVERPACKET.VA_PAYTOLLFEEACTION_C2S, userData);
	}

    /// <summary>
    /// 특수지형 - 우주
    /// </summary>
    /// <param name="actionType"> 행동타입 follow_Progress_SpaceTrip_Choice </param>
    public static void SpaceTripAction(int actionType, object[] _params)
    {
        int destLandId = -1;
        // Only the first element is used, and it must be a boxed int, or the cast throws. With
        // null or empty params, DestLandId is -1.
        if (_params != null && _params.Length > 0)
            destLandId = (int)_params[0];

        Dictionary<string, object> userData = CreateDefaultUserData();
        userData.Add("Action", actionType);
        Dictionary<string, object> tripUserData = new Dictionary<string, object>();
        tripUserData.Add("DestLandId", destLandId);
        // The destination is nested as its own dictionary under Param rather than placed at the
        // top level.
        userData.Add("Param", tripUserData);

		GameClient.Instance.Send(H_SERVERPACKET.TSA_SPACETRIP_ACTION_C2S, userData);
    }

    /// <summary>
    /// 특수지형 - 감옥
    /// </summary>
    /// <param name="actionType"> 행동타입 follow_Progress_Jail_Pass : 10턴끝, follow_Progress_Jail_Choice : 올더블, follow_Progress_Jail_Buy : 무혐의
    public static void PrisionAction(int actionType)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        // The action type is the only extra field; the jail outcome depends on that value alone.
        userData.Add("Action", actionType);

		GameClient.Instance.Send(H_SERVERPACKET.TSA_PRISON_ACTION_C2S, userData);
    }

	/// <summary>
	/// 영웅 스킬 사용
	/// </summary>
	/// <param name="type">Hero Type (Idx로 가는 줄 알았으나. type이었음.)</param>
	/// <param name="heroIdx">RoomIdx</param>
	public static void UseSkill(int type, int heroIdx)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        userData.Add("Type", type);
		// Type and HeroIdx are sent as two separate keys.
		userData.Add("HeroIdx", heroIdx);

        GameClient.Instance.Send(H_SERVERPACKET.CA_USE_C2S, userData);
    }

    /// <summary>
    /// 자동모드 실행 후 Game/Decide/Invest/CharSelect 의 자동선택 정보 
    /// </summary>
    /// 
	public static void AutoPlay()
	{
		// This overload sends Auto from the current IsAutoPlay state.
		Dictionary<string, object> userData = CreateDefaultUserData();
		GameClient.Instance.Send(RequestPacketDefine.AUTO_PLAY, userData);
	}

	/// <summary>
	/// 자동모드 실행 후 Game/Decide/Invest/CharSelect 의 자동선택 정보 (Auto 값은 0 으로 전송)
	/// </summary>
	/// <param name="auto"></param>
	public static void AutoPlay(int auto)
    {
        // The default keys are built by hand so that Auto is always 0, whatever IsAutoPlay
        // reports.
        Dictionary<string, object> userData = new Dictionary<string, object>();

		userData.Add(UserID, 		SingletonGO<UserAccount>.Instance.UserInfo.UserId);
		userData.Add(Auto, 			0);
		userData.Add(AppVersion, 	AppSettings.Instance.ApplicationVersion);
		userData.Add(Marekt, 		AppSettings.Instance.currentBuildSettings.MarketCodeName);

		GameClient.Instance.Send(RequestPacketDefine.AUTO_PLAY, userData);
    }

    /// <summary>
    /// Info 버튼 클릭 시 땅정보 요청
    /// </summary>
    /// <param name="landId"></param>
    public static void SelectLandInfo(int landId)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        // The land id is the only extra key in the info request.
        userData.Add("LandId", landId);

		GameClient.Instance.Send(H_SERVERPACKET.GA_SELECT_LANDINFO_C2S, userData);
    }

    /// <summary>
    /// Gold Key Info 요청
    /// </summary>
    /// <param name="goldkeyId"></param>
    public static void SelectGoldkeyInfo(int goldkeyId)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        // The card id goes under SelectCardId and uses the VA_EVENTACTION_C2S command.
        userData.Add("SelectCardId", goldkeyId);

		GameClient.Instance.Send(RequestPacketDefine.VA_EVENTACTION_C2S, userData);
    }

    public static void Emoticon(int emoticonIdx, string chatmessage, int teamIdx)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        // The team index, emoticon index and chat message are all sent together in one payload.
        userData.Add("Team", teamIdx);      // 팀 0,1,2,3.   PVP는 0,1  
		userData.Add("EmoticonIdx", emoticonIdx);
		userData.Add("Message", chatmessage);

        GameClient.Instance.Send(H_SERVERPACKET.GA_EMOTICON_C2S, userData);
    }

	//채팅창 -> 모든 패킷
	public static void Cheat(string command)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		// The whole command text typed in chat is sent under CheatName.
		userData.Add("CheatName", command);

		GameClient.Instance.Send(H_SERVERPACKET.GM_CHEAT_C2S, userData);
	}

	/// <summary>
	/// 전송하지 못한 패킷 재전송 요청
	/// </summary>
	/// <param name="roomIdx"></param>
	/// <param name="lastPacketIdx"></param>
	public static void ReqUnSendPacket(long roomIdx, int lastPacketIdx, int IsObserver)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("RoomIdx", roomIdx);
		// The server gets the last packet index the client holds, together with the room, so it
		// can resend what came after it.
		userData.Add("LastPacketIdx", lastPacketIdx);
        // IsObserver is sent as 0 for a player and 1 for a spectator.
        userData.Add("IsObserver", IsObserver); //0:플레이어 , 1:관전자

		GameClient.Instance.Send(RequestPacketDefine.UNSEND, userData);
	}

	/// <summary>
	/// 챌린지 스킬 선택창 호출
	/// </summary>
	/// <param name="selectType"> selectType 종류 0,1,2,3,4,5 </param>
	public static void ReqSelectCharSkill(int selectType, int charIdx = -1, int charLv = -1, int diceIdx = -1, int diceLv = -1, int[] Ooparts = null, int[] Heros = null, int[] EvtStarts = null, int[] EvtHistorics = null)
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		userData.Add("SelectType", selectType);
		// The four scalar fields are always sent, as -1 when not given.
		userData.Add("CharIdx", charIdx);
		userData.Add("CharLevel", charLv);
		userData.Add("DiceIdx", diceIdx);
		userData.Add("DiceLevel", diceLv);
		// Each optional array is added only when it is non-null. Ooparts goes out under the key
		// Oparts.
		if (Ooparts != null)
			userData.Add("Oparts", Ooparts);
		if (Heros != null)
			userData.Add("Heros", Heros);
		if (EvtStarts != null)
			userData.Add("EvtStarts", EvtStarts);
		if (EvtHistorics != null)
			userData.Add("EvtHistorics", EvtHistorics);

		GameClient.Instance.Send(RequestPacketDefine.SELECT_CHAR_SKILL, userData);
	}

	/// <summary>
	/// 스킬 자동 선택
	/// </summary>
	public static void ReqAutoSelectCharSkill(int selectType)
    {
        // This payload carries only UserId, Auto set to 1 and SelectType. It has no AppVer or
        // Market, unlike the payloads built by CreateDefaultUserData.
        Dictionary<string, object> userData = new Dictionary<string, object>();
        
        long currentSelectedID = UserAccount.Instance.UserInfo.UserId;

        userData.Add(UserID, currentSelectedID);
        userData.Add("Auto", 1);
        userData.Add("SelectType", selectType);

        GameClient.Instance.Send(RequestPacketDefine.SELECT_CHAR_SKILL, userData);
    }

	/// <summary>
	/// Skill 선택 패킷 호출
	/// </summary>
	public static void ReqSelectCharSkillFinish()
	{
		Dictionary<string, object> userData = CreateDefaultUserData();

		// Only the default fields are sent; the command itself marks skill selection as finished.
		GameClient.Instance.Send(RequestPacketDefine.SELECT_CHAR_SKILL_FINISH_END, userData);
	}

    /// <summary>
    /// 무도 가기전 덱픽 호출
    /// </summary>
    public static void ReqSelectMudoChar(int deckIdx = -1)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();
        // DeckIdx is always sent, as -1 when no deck is given.
        userData.Add("DeckIdx", deckIdx);

		GameClient.Instance.Send(RequestPacketDefine.SELECT_MUDOCHAR, userData);
    }

    /// <summary>
    /// 무도 가기 전 덱픽 자동선택
    /// </summary>
    public static void ReqAutoSelectMudoChar(int selectType)
    {
        // The payload has the same three keys as ReqAutoSelectCharSkill, with Auto 1 and no
        // version or market, but it is sent under the SELECT_MUDOCHAR command.
        Dictionary<string, object> userData = new Dictionary<string, object>();

        long currentSelectedID = UserAccount.Instance.UserInfo.UserId;

        userData.Add(UserID, currentSelectedID);
        userData.Add("Auto", 1);
        userData.Add("SelectType", selectType);

		GameClient.Instance.Send(RequestPacketDefine.SELECT_MUDOCHAR, userData);
    }

	/// <summary>
	/// 무도 가기 전 덱픽 선택 정보 전송
	/// </summary>
	public static void ReqSelectMudoCharFinish()
	{
		Dictionary<string, object> userData = CreateDefaultUserData();
		// Only the default fields are sent; the command itself marks the deck pick as finished.
		GameClient.Instance.Send(RequestPacketDefine.SELECT_MUDO_CHAR_FINISH_END, userData);
	}

    #endregion Game Packets

    #region Friendly Packet
    /// <summary>
    /// Room 정보 갱신 요청
    /// <param name="UpdateType">갱신타입 [ 0:추가표시안함, 1:변화대상유저추가, 2:변화대상유저삭제, 3:방정보갱신 ]</param>
    /// <param name="ChangeUserId">변화대상 유저</param>
    /// <param name="ChapterId">챕터아이디</param>
    /// <param name="MapIdx">맵 번호</param>
    /// <param name="StageLevel">게임레벨</param>
    /// <param name="MapSize">맵크기</param>
    /// <param name="UserCnt">인원수</param>
    /// </summary>
    public static void ReqFriendlyRoomInfoUpdate(int UpdateType, long ChangeUserId, string ChapterId, int MapIdx, int StageLevel, int MapSize, int UserCnt)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();

        // All seven room fields are always sent, whatever UpdateType is; the server decides which
        // of them apply.
        userData.Add("UpdateType", UpdateType);
        userData.Add("ChangeUserId", ChangeUserId);
        userData.Add("ChapterId", ChapterId);
        userData.Add("MapIdx", MapIdx);
        userData.Add("StageLevel", StageLevel);
        userData.Add("MapSize", MapSize);
        userData.Add("UserCnt", UserCnt);

		GameClient.Instance.Send(RequestPacketDefine.FRIENDLYROOMINFO, userData);
    }

    /// <summary>
    /// 유저 강퇴 요청
    /// </summary>
    /// <param name="OutUserId">강퇴시킬 유저</param>
    public static void ReqFriendlyRoomKickUser(long OutUserId)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();

        // The id of the user to remove is the only extra key.
        userData.Add("OutUserId", OutUserId);

		GameClient.Instance.Send(RequestPacketDefine.FRIEND_KICK, userData);
    }

    /// <summary>
    /// 게임 시작 요청
    /// </summary>
    /// <param name="RoomIdx"></param>
    /// <param name="ChapterId"></param>
    /// <param name="StageLevel"></param>
    /// <param name="MapSize"></param>
    /// <param name="UserCnt"></param>
    public static void ReqFriendlyRoomStart(int RoomIdx, string ChapterId, int StageLevel, int MapSize, int UserCnt)
    {
        Dictionary<string, object> userData = CreateDefaultUserData();

        // The room index is an int here, unlike GameInfo's long.
        userData.Add("RoomIdx", RoomIdx);
        userData.Add("ChapterId", ChapterId);
        userData.Add("StageLevel", StageLevel);
        userData.Add("MapSize", MapSize);
        userData.Add("UserCnt", UserCnt);

		GameClient.Instance.Send(RequestPacketDefine.FRIENDLYMATCHSTART, userData);
    }

    /// <summary>
    /// 준비완료 묻기
    /// </summary>
    public static void ReqAreyouReady()
    {
        Dictionary<string, object> userData = CreateDefaultUserData();

		// This request carries only the default fields.
		GameClient.Instance.Send(RequestPacketDefine.GL_RES_AREYOUREADY_C2S, userData);
    }

    #endregion Friendly Packet

    #region ObserverPacket
    /// <summary>
    /// 더이상 이벤트 안 받겠음을 패킷으로 통보
    /// </summary>
    public static void ReadyToSpectorReciveEvent()
    {
        // The payload holds only UserId, without the auto flag, version or market fields.
        Dictionary<string, object> userData = new Dictionary<string, object>();

        userData.Add("UserId", UserAccount.Instance.UserInfo.UserId);

        GameClient.Instance.Send(RequestPacketDefine.STARTOBSERVER, userData);
    }
    #endregion ObserverPacket
}
