/// <summary>
/// Packet ids shared by client and server must match on both sides. Suffixes give the direction:
/// C2S is client to server, and S2AC is server to all clients.
/// </summary>
public class H_PACKET
{
    //------------------------
    // 방 파트 패킷 프로토콜
    //------------------------
    public const int TC_REQSTARTTURN_C2S    = 19;
    public const int TC_PASSTURNACTION_C2S  = 20;
    public const int VA_TAKEOVERACTION_C2S  = 21;
    public const int VA_PAYTOLLFEEACTION_C2S = 22;
    public const int VA_LANDBUYACTION_C2S   = 23;
    public const int TSA_DICEACTION_C2S = 24;
    public const int GA_REQGETMONEY_S2AC    = 25;
    public const int GA_PLAYERMOVE_S2AC     = 26;
    public const int VA_REQPAYSOCIALFUND_S2AC   = 27;
    public const int VA_PAYSOCIALFUNDACTION_C2S = 28;
    public const int VA_PAYSOCIALFUNDRESULT_S2AC    = 29;
    public const int UPDATEGAMESTATE_S2AC   = 30;
    public const int VA_EVENTACTION_S2AC = 31;
    public const int GA_NOTIFICATIONMESSAGE_S2AC = 32;
    public const int CA_USE_C2S                  = 33;

    public const int TSA_PRISON_ACTION_C2S = 34;
    /// <summary>
    /// Land sell packets use 37 to 39, while 35 and 36 are declared after them. Declaration order
    /// does not follow id order.
    /// </summary>
    public const int VA_LANDSELL_S2AC = 37; 
    public const int VA_LANDSELL_RESULT_S2AC = 38;
    public const int VA_LANDSELL_C2S = 39;

    public const int GE_GAMERESULT_S2AC = 35; // 승패 판정 결과
    public const int GE_GAMEROOMOUT_C2S = 36; // 승패 판정 결과 뒤에 방 나가기
    
    public const int GA_PING = 42; // 핑 보내기
    /// <summary>
    /// This is a client cheat command for development.
    /// </summary>
    public const int GM_CHEAT_C2S = 43; // 개발용 클라이언트 치트 커맨드

    public const int GI_RECONNECTCOMPLETE = 45; // 재접속 완료

    public const int GA_WHOPLAY_C2S = 46; // 누가 눌렀을까개발용

    public const int TSA_SPACETRIP_ACTION_C2S = 48; // 우주이동

    //----------------------
    // 로비 파트 패킷 프로토콜
    //----------------------
    public const int CONNECTTOLOBBY = 50;
    public const int RESPONSEFROMLOBBY = 51;
    public const int GA_SELECT_TARGET_C2S = 54; // 우주이동 개발자모드 타깃보기 및 선택 할때


    public const int GA_SELECT_LANDINFO_C2S = 63;


    // 대기실 단축키
    public const int GA_AUTO_PLAY_C2S = 65; // 자동플레이
    public const int GA_AUTO_PLAY_S2AC = 66; // 자동플레이

    public const int UPDATEGAMEEVENT_S2AC	 = 67; // 게임 이벤트 발생 (이벤트 음악)

    //--------------------
    // 게임서버 패킷 렐레이
    //--------------------
    public const int BA_USER_C2S = 69; //빌링서버에 접속시도
    public const int BA_LANDMARK_C2S = 72; //빌링서버에 접속시도
    /// <summary>
    /// This requests packets that were not yet handled. It is used with reconnect, 45.
    /// </summary>
    public const int GA_REQUNSENDPACKET_C2S = 74; // 미처리 패킷 요청

    /// <summary>
    /// This is the server side of CA_USE_C2S, 33, but it uses a separate id.
    /// </summary>
    public const int CA_USE_S2AC = 75;

}
