// +-------------------+
// |   공용 Define
// +-------------------+

/// <summary>
/// Network 공용 Class
/// </summary>
public class NetworkCommon
{
    /// <summary>
    /// 로그인
    /// </summary>
    public const int kNET_STATE_LOGIN = 1;
    /// <summary>
    /// 회원가입
    /// </summary>
    public const int kNET_STATE_REGIST = 2;
    /// <summary>
    /// 유저정보
    /// </summary>
    public const int kNET_STATE_USERINFO = 3;
    /// <summary>
    /// 공지사항
    /// </summary>
    public const int kNET_STATE_NOTICE = 4;
    /// <summary>
    /// 유저 스테이지
    /// </summary>
    public const int kNET_STATE_USERSTAGE = 5;
    /// <summary>
    /// 별 획득 보상 받기
    /// </summary>
    public const int kNET_STATE_STAGE_STAR_REWARD = 6;
    /// <summary>
    /// 가격표 정보 받기
    /// </summary>
    public const int kNET_STATE_PRICE_DATA = 7;
    /// <summary>
    /// 튜토리얼 저장
    /// </summary>
    public const int kNET_STATE_TUTORIAL_SAVE = 8;
    /// <summary>
    /// 리소스 업데이트
    /// </summary>
    public const int kNET_STATE_RESOURCE_UPDATE = 9;
    /// <summary>
    /// 캐릭터 장착
    /// </summary>
    public const int kNET_STATE_CHARACTER_EQUIP = 10;
    /// <summary>
    /// 캐릭터 강화
    /// </summary>
    public const int kNET_STATE_CHARACTER_UPGRADE = 11;
    /// <summary>
    /// 캐릭터 조합
    /// </summary>
    public const int kNET_STATE_CHARACTER_COMPOSE = 12;
    /// <summary>
    /// 캐릭터 판매
    /// </summary>
    public const int kNET_STATE_CHARACTER_SELL = 13;
    /// <summary>
    /// 캐릭터 목록
    /// </summary>
    public const int kNET_STATE_CHARACTER_LIST = 14;
    /// <summary>
    /// 찬스 카드 확률 강화
    /// </summary>
    public const int kNET_STATE_CHANCECARD_ENCHANT = 15;
    /// <summary>
    /// 찬스 카드 조합
    /// </summary>
    public const int kNET_STATE_CHANCECARD_MIX = 16;
    /// <summary>
    /// 찬스 카드 강화
    /// </summary>
    public const int kNET_STATE_CHANCECARD_UPGARDE = 17;
    /// <summary>
    /// 찬스 카드 변경
    /// </summary>
    public const int kNET_STATE_CHANCECARD_CHANGE = 18;
    /// <summary>
    /// 찬스 카드 판매
    /// </summary>
    public const int kNET_STATE_CHANCECARD_SELL = 19;
    /// <summary>
    /// 도전 과제 목록
    /// </summary>
    public const int kNET_STATE_LANDMARK = 20;
    /// <summary>
    /// 도전 과제 보상
    /// </summary>
    public const int kNET_STATE_REWARD_LANDMARK = 21;
    /// <summary>
    /// PVP시작 소모품 유무
    /// </summary>
    public const int kNET_STATE_PVP_STARTITEM_ABLE = 22;
    /// <summary>
    /// PVP시작 소모품 사용
    /// </summary>
    public const int kNET_STATE_PVP_STARTITEM_USE = 23;
    /// <summary>
    /// PVP시작 소모품 판매
    /// </summary>
    public const int kNET_STATE_PVP_STARTITEM_SALE = 24;
    /// <summary>
    /// 스테이지시작
    /// </summary>
    public const int kNET_STATE_STAGE_START = 25;
    /// <summary>
    /// 스테이지 종료 
    /// </summary>
    public const int kNET_STATE_STAGE_END = 26;
    /// <summary>
    /// 스테이지 Chapter 별점
    /// </summary>
    public const int kNET_STATE_STAGE_CHAPTER = 27;
    /// <summary>
    /// 스테이지보상받기
    /// </summary>
    public const int kNET_STATE_STAGE_GET_STAR_REWARD = 28;
    /// <summary>
    /// 스테이지 아이템 사용
    /// </summary>
    public const int kNET_STATE_USE_STAGE_ITEM = 29;
    /// <summary>
    /// 친구 목록 가져오기
    /// </summary>
    public const int kNET_STATE_FRIEND = 30;
    /// <summary>
    /// 친구 추가
    /// </summary>
    public const int kNET_STATE_FRIEND_ADD = 31;
    /// <summary>
    /// 친구 삭제
    /// </summary>
    public const int kNET_STATE_FRIEND_DELETE = 32;
    /// <summary>
    /// 친구 요청 수락
    /// </summary>
    public const int kNET_STATE_FRIEND_REQUEST_OK = 33;
    /// <summary>
    /// 친구 요청 거절
    /// </summary>
    public const int kNET_STATE_FRIEND_REQUEST_NO = 34;
    /// <summary>
    /// 친구 선물 보내기
    /// </summary>
    public const int kNET_STATE_FRIEND_SEND_GIFT = 35;
    /// <summary>
    /// 친구 선물 받기
    /// </summary>
    public const int kNET_STATE_FRIEND_RECEIVE_GIFT = 36;
    /// <summary>
    /// 친구 선물 모두 받기
    /// </summary>
    public const int kNET_STATE_FRIEND_ALL_GIFT = 37;
    /// <summary>
    /// 친구 검색
    /// </summary>
    public const int kNET_STATE_FRIEND_FIND = 38;
    /// <summary>
    /// 친구 추천 리스트
    /// </summary>
    public const int kNET_STATE_FRIEND_RECOMMEND = 39;
    /// <summary>
    /// 과제(업적)목록
    /// </summary>
    public const int kNET_STATE_TASK = 40;
    /// <summary>
    /// 과제(업적)보상
    /// </summary>
    public const int kNET_STATE_TASK_REWARD = 41;
    /// <summary>
    /// 주사위 장착
    /// </summary>
    public const int kNET_STATE_DICE_EQUIP = 45;
    /// <summary>
    /// 주사위 강화
    /// </summary>
    public const int kNET_STATE_DICE_ENCHANT = 46;
    /// <summary>
    /// 주사위 목록
    /// </summary>
    public const int kNET_STATE_DICE_LIST = 47;
    /// <summary>
    /// 뽑기
    /// </summary>
    public const int kNET_STATE_GACHA = 50;
    /// <summary>
    /// 우편함
    /// </summary>
    public const int kNET_STATE_MAIL = 55;
    /// <summary>
    /// 우편함받기
    /// </summary>
    public const int kNET_STATE_MAIL_TAKE = 56;
    /// <summary>
    /// 우편함모두받기
    /// </summary>
    public const int kNET_STATE_MAIL_ALL_TAKE = 57;
    /// <summary>
    /// 상점
    /// </summary>
    public const int kNET_STATE_SHOP = 60;
    /// <summary>
    /// 상품 구매
    /// </summary>
    public const int kNET_STATE_BUY_SHOP_ITEM = 61;
    /// <summary>
    /// 옵션 PUSH 설정
    /// </summary>
    public const int kNET_STATE_OPTION_PUSH = 65;
    /// <summary>
    /// 랭킹 보상
    /// </summary>
    public const int kNET_STATE_RANKING_REWARD = 70;
    /// <summary>
    /// 전체 랭킹 목록
    /// </summary>
    public const int kNET_STATE_TOTAL_RANK = 71;
    /// <summary>
    /// 친구 랭킹 목록
    /// </summary>
    public const int kNET_STATE_FRIEND_RANK = 72;
    /// <summary>
    /// 내 랭킹 정보
    /// </summary>
    public const int kNET_STATE_MY_RANK = 73;
    /// <summary>
    /// SNS에 자랑게시물 올리기
    /// </summary>
    public const int kNET_STATE_ADD_SNS = 80;
    /// <summary>
    /// 친구씨 친구초대 페이지 접근
    /// </summary>
    public const int kNET_STATE_FRIEND_INVITE_SNS = 81;
    /// <summary>
    /// 쿠폰
    /// </summary>
    public const int kNET_STATE_COUPON = 99;
    /// <summary>
    /// 장착임시처리
    /// </summary>
    public const int kNET_STATE_TEMP_DECKCHANGE = 999;
    /// <summary>
    /// 덱 리스트 요청
    /// </summary>
    public const int kNET_STATE_DECK_LIST = 100;
    /// <summary>
    /// 덱 장착
    /// </summary>
    public const int kNET_STATE_DECK_USE = 101;
    /// <summary>
    /// 캐릭터 레벨업
    /// </summary>
    public const int kNET_STATE_CHARACTER_BUILDUP = 102;
    

    /// <summary>
    /// 최신 버전 정보
    /// </summary>
    public const int kNET_STATE_GET_LAST_VERSION = 10001;
    /// <summary>
    /// 최신 버전 받기
    /// </summary>
    public const int kNET_STATE_GET_LAST_FILES = 10002;

    /// <summary>
    /// 닉네임을 변경한다.
    /// </summary>
    public const int kNET_STATE_SET_NICK_NAME = 12003;
    /// <summary>
    /// PUSH 옵션
    /// </summary>
    public const int kNET_STATE_SET_OPTION = 12004;

    /// <summary>
    /// 친구 초대한 리스트
    /// </summary>
    public const int kNET_STATE_GET_INVITEFRIENDLIST = 13002;
    /// <summary>
    /// 게임친구 정보 가져오기
    /// </summary>
    public const int kNET_STATE_GET_GAMEMYFRIENDLIST = 13005;
    /// <summary>
    /// 게임 친구 요청 
    /// </summary>
    public const int kNET_STATE_GET_GAMEFRIENDLIST = 13006;
    /// <summary>
    /// 게임 친구 요청
    /// </summary>
    public const int kNET_STATE_REQUEST_GAMEFRIEND = 13007;
    /// <summary>
    /// 게임 친구 요청 받은 리스트
    /// </summary>
    public const int kNET_STATE_GET_REQUESTGAMEFRIEND = 13008;
    /// <summary>
    /// 게임 친구 수락한다.
    /// </summary>
    public const int kNET_STATE_ACCEPT_GAMEFRIEND = 13010;
    /// <summary>
    /// 게임 친구 거절한다.
    /// </summary>
    public const int kNET_STATE_REJECTION_GAMEFRIEND = 13011;
    /// <summary>
    /// 게임 친구 삭제한다.
    /// </summary>
    public const int kNET_STATE_DELETE_GAMEFRIEND = 13012;

    /// <summary>
    /// 유저 정보 가져오기
    /// </summary>
    public const int kNET_STATE_GET_USER_INFO = 14001;
    /// <summary>
    /// 스테이지 정보 가져오기
    /// </summary>
    public const int kNET_STATE_STAGE_INFO = 14002;
    /// <summary>
    /// 스테이지 클리어 요청하기
    /// </summary>
    public const int kNET_STATE_STAGE_CLEAR = 14004;
    /// <summary>
    /// 스테이지 별 갯수 체크
    /// </summary>
    public const int kNET_STATE_STAGE_STAR_INFO = 14005;
    /// <summary>
    /// 대출 아이템 사용
    /// </summary>
    public const int kNET_STATE_STAGE_LOANS_USE = 14008;
    /// <summary>
    /// 스테이지 - 스테이지 실패
    /// </summary>
    public const int kNET_STATE_STAGE_FAIL = 14011;
    
    /// <summary>
    /// 임시 0.6.0 버전 카카오 로그인
    /// </summary>
    public const int kNET_STATE_TMP_KAKAO_LOGIN = 99;
	/// <summary>
	/// 스테이지 입장
	/// </summary>
	public const int kNET_STATE_STAGE_TICKET_INFO = 14006;
	/// <summary>
	/// 업그레이드 정보
	/// </summary>
	public const int kNET_STATE_GET_UPGRADE_INFO = 14007;
    /// <summary>
    /// 월드 챔피언 스테이지 정보
    /// </summary>
    public const int kNET_STATE_WORLD_CHAMPION_STAGE_INFO = 14101;
    /// <summary>
    /// 월드 챔피언 스테이지 시작
    /// </summary>
    public const int kNET_STATE_WORLD_CHAMPION_STAGE_START = 14102;
    /// <summary>
    /// 월드 챔피언 스테이지 클리어
    /// </summary>
    public const int kNET_STATE_WORLD_CHAMPION_STAGE_CLEAR = 14103;
    /// <summary>
    /// 현재 진행중인 챔피언결전 text list
    /// </summary>
    public const int kNET_NETWORK_CHAMPION_RALLY_LIST = 14201;
    /// <summary>
    /// 진행중인 챔피언결전 개인 정보
    /// </summary>
    public const int kNET_NETWORK_CHAMPION_RALLY_INFO = 14202;
    /// <summary>
    /// 챔피언 결전 방생성
    /// </summary>
    public const int kNET_NETWORK_CHAMPION_CREATEGAME = 14203;
    /// <summary>
    /// 챔피언 결전 방 검색
    /// </summary>
    public const int kNET_NETWORK_CHAMPION_SEARCHGAME = 14204;
    /// <summary>
    /// 챔피언 결전 랜덤으로 방입장
    /// </summary>
    public const int kNET_NETWORK_CHAMPION_QUICKJOIN = 14207;
    /// <summary>
    /// 챔피언 결전 초대받았을때 방 입장
    /// </summary>
    public const int kNET_NETWORK_CHAMPION_JOINGAME = 14205;
    /// <summary>
    /// 챔피언 결전 회원이 들고 있는 참가 번호
    /// </summary>
    public const int kNET_NETWORK_CONTINUE_JOINGAME = 14208;
    /// <summary>
    /// 챔피언 결전 방 현재 state확인
    /// </summary>
    public const int kNET_NETWORK_ROMMSTATE = 14212;
    /// <summary>
    /// 캐릭터 리스트
    /// </summary>
    public const int kNET_STATE_GET_CHAR_LIST = 17001;
    /// <summary>
    /// 캐릭터 장착
    /// </summary>
    public const int kNET_STATE_SET_CHAR_USE = 17002;
    /// <summary>
    /// 캐릭터 리스트(특정타입 선택)
    /// </summary>
    public const int kNET_STATE_GET_CHAR_LIST_REQ_TYPE = 17003;
    /// <summary>
    /// 캐릭터 계열강화
    /// </summary>
    public const int kNET_STATE_SET_POWERUP_CHAR = 17004;
    /// <summary>
    /// 캐릭터 조합
    /// </summary>
    public const int kNET_STATE_SET_MIX_CHAR = 17005;
    /// <summary>
    /// 캐릭터 판매
    /// </summary>
    public const int kNET_STATE_SET_DELETE_CHAR = 17006;
    /// <summary>
    /// 주사위 장착 정보 가져오기
    /// </summary>
    public const int kNET_STATE_GET_SET_DICE_INFO = 18001;
    /// <summary>
    /// 보유 주사위 리스트
    /// </summary>
    public const int kNET_STATE_GET_DICE_LIST = 20001;
    /// <summary>
    /// 상점에서 주사위 구입
    /// </summary>
    public const int kNET_STATE_BUY_DICE = 20002;
    /// <summary>
    /// 주사위 장착
    /// </summary>
    public const int kNET_STATE_SET_DICE_USE = 20003;
    /// <summary>
    /// 주사위 강화하기
    /// </summary>
    public const int kNET_STATE_UPGRADE_DICE = 20004;
    /// <summary>
    /// 구슬 가져오기(이펙트 리스트)
    /// </summary>
    public const int kNET_STATE_GET_CHA_BALL_LIST = 19001;
    /// <summary>
    /// 구슬 상점에서 사기
    /// </summary>
    public const int kNET_STATE_BUY_CHA_BALL = 19002;
    /// <summary>
    /// IAP 상점에서 주사위 가져오기
    /// </summary>
    public const int kNET_STATE_GET_IAP_DICE_LIST = 21001;
    /// <summary>
    /// IAP 상점에서 주사위 사기
    /// </summary>
    public const int kNET_STATE_BUY_IAP_DICE = 21002;
    /// <summary>
    /// IAP 상점에서 구슬 가져오기
    /// </summary>
    public const int kNET_STATE_GET_IAP_MARBLE_LIST = 22001;
    /// <summary>
    /// IAP 상점에서 구슬 사기
    /// </summary>
    public const int kNET_STATE_BUY_IAP_MARBLE = 22002;
    /// <summary>
    /// IAP 상점에서 열쇠 가져오기
    /// </summary>
    public const int kNET_STATE_GET_IAP_KEY_LIST = 23001;
    /// <summary>
    /// IAP 상점에서 열쇠 사기
    /// </summary>
    public const int kNET_STATE_BUY_IAP_KEY = 23002;
    /// <summary>
    /// IAP 상점에서 보석 가져오기
    /// </summary>
    public const int kNET_STATE_GET_IAP_GEM_LIST = 24001;
    /// <summary>
    /// IAP 상점에서 보석 사기
    /// </summary>
    public const int kNET_STATE_BUY_IAP_GEM = 24002;
    /// <summary>
    /// 부스트 아이템 사기
    /// </summary>
    public const int kNET_STATE_BUY_BOOST_ITEM = 25001;
    /// <summary>
    /// 업그레이드 아이템 사기
    /// </summary>
    public const int kNET_STATE_BUY_UPGRADE_ITEM = 25002;
    /// <summary>
    /// 스테이지 티켓 사기
    /// </summary>
    public const int kNET_STATE_BUY_STAGE_TICKET = 25003;
    /// <summary>
    /// 유저 선물함 리스트를 요청한다.
    /// </summary>
    public const int kNET_STATE_GET_GIFT_LIST = 26001;    
    /// <summary>
    /// 유저 선물함에 아이템을 수령하다.
    /// </summary>
    public const int kNET_STATE_GET_GIFT_ONE = 26002;
    /// <summary>
    /// 유저 선물함에 아이템을 모두 수령하다.
    /// </summary>
    public const int kNET_STATE_GET_GIFT_ALL = 26003;
    /// <summary>
    /// 유저 선물함에 아이템을 보내다.
    /// </summary>
    public const int kNET_STATE_SEND_GIFT = 26004;
    /// <summary>
    /// 유저 우편함에 상점 보상 아이템 보내기
    /// </summary>
    public const int kNET_STATE_SEND_SHOP = 26005;
    /// <summary>
    /// 상자 슬롯 구매
    /// </summary>
    public const int kNET_STATE_BUY_CHEST_SLOT = 27001;
    /// <summary>
    /// 상자 보관함 리스트
    /// </summary>
    public const int kNET_STATE_GET_CHEST_LIST = 27002;
    /// <summary>
    /// 상자 하나를 연다.
    /// </summary>
    public const int kNET_STATE_OPEN_CHEST_ONE = 27003;
    /// <summary>
    /// 상자를 버린다.
    /// </summary>
    public const int kNET_STATE_DISCARD_CHEST_ONE = 27004;
    /// <summary>
    /// 상자 정보 리스트
    /// </summary>
    public const int kNET_STATE_GET_DEFINE_CHEST_LIST = 27005;
    /// <summary>
    /// 상자 강화
    /// </summary>
    public const int kNET_STATE_CHEST_POWER_UP = 27006;
    /// <summary>
    /// 상자 리워드 아이템 정보
    /// </summary>
    public const int kNET_STATE_CHEST_REWARD_ITEM_INFO = 27007;
    /// <summary>
    /// 스테이지 티켓 구매 진행
    /// </summary>
    public const int kNET_STATE_STAGE_TICKET_REQUEST = 28001;
    /// <summary>
    /// 일일 이벤트 보상 받기
    /// </summary>
    public const int kNET_STATE_GET_DAILY_EVENT_REWARD = 29001;
    /// <summary>
    /// 일일 이벤트 정보 받기
    /// </summary>
    public const int kNET_STATE_GET_DAILY_EVENT_INFO = 29002;
    /// <summary>
    /// 일일 이벤트 출석 체크
    /// </summary>
    public const int kNET_STATE_SET_DAILY_EVENT_CHECK = 29003;
    /// <summary>
    /// 튜토리얼 수행 및 저장
    /// </summary>
    public const int kNET_STATE_SET_TUTORIAL = 30001;
    /// <summary>
    /// 게임 옵션 설정 저장
    /// </summary>
    public const int kNET_STATE_GAME_OPTION = 80000;

    /// <summary>
    /// 암호화 키
    /// </summary>
    public const string ENC_KEY = "ENC_KEY_PLACEHOLDER";

    
    /// <summary>
    /// Web 패킷 Coomand
    /// </summary>
    public static class WebPacketCommand
    {
        /// <summary>
        /// 주사위 레벨업
        /// </summary>
        public const int DICE_BUILD_UP = 1;
        /// <summary>
        /// 오파츠 레벨업
        /// </summary>
        public const int OPARTS_BUILD_UP = 2;
        /// <summary>
        /// 챔피언 결전 참가
        /// </summary>
        public const int CHALLENGE_JOIN = 3;
        /// <summary>
        /// 공지사항
        /// </summary>
        public const int NOTICE = 4;
        /// <summary>
        /// 튜토리얼 시작
        /// </summary>
        public const int TUTORIAL_START = 5;
        /// <summary>
        /// 튜토리얼 종료
        /// </summary>
        public const int TUTORIAL_END = 6;
        /// <summary>
        /// 로그인
        /// </summary>
        public const int LOGIN = 7;
        /// <summary>
        /// 회원가입
        /// </summary>
        public const int REGISTER = 8;
        /// <summary>
        /// 스토리 시작
        /// </summary>
        public const int STORYSTART = 9;
        /// <summary>
        /// 메일함 모두 받기
        /// </summary>
        public const int MAILRECEIVEALL = 10;
        /// <summary>
        /// 네이버 가져올때 사용
        /// </summary>
        public const int NAVER_CAFE_JOINED = 11;
        /// <summary>
        /// 접속서버 리스트
        /// </summary>
        public const int SERVER_LIST = 12;
        /// <summary>
        /// 유저정보
        /// </summary>
        public const int USER_INFO = 13;
        /// <summary>
        /// 클라의 token을 서버에 등록한다.
        /// </summary>
        public const int FIREBASE_TOKEN_SET = 14;
        /// <summary>
        /// 친구 초대
        /// </summary>
        public const int FRIEND_INVITE = 15;
        /// <summary>
        /// 메일함 받기
        /// </summary>
        public const int MAILRECEIVE = 16;
        /// <summary>
        /// 닉네임 등록 및 변경
        /// </summary>
        public const int NICKNAMECHANGE = 17;
        /// <summary>
        /// 인게임 중 게임 결과에서 상자 받기
        /// </summary>
        public const int INGAMERESULTOPENBOX = 18;
        /// <summary>
        /// Has no summary. It is listed in IsMessageSkip, so its messages stay hidden, and
        /// GetPacketUrl maps it to "/battle/playlist".
        /// </summary>
        public const int WATCHINGLIST = 19;

        #region 일반 처리

        /// <summary>
        /// 클라이언트 리소스 다운로드
        /// </summary>
        public const int RESOURCE_LAST = 100;
        /// <summary>
        /// 서비스 약관 내용 및 버전
        /// </summary>
        public const int SERVICE_POLICY = 101;
        /// <summary>
        /// 개인정보 처리방침
        /// </summary>
        public const int PERSONAL_POLICY = 102;
        /// <summary>
        /// 네이버 카페 - 개별 스테이지 공략 모음에 게시물 정보 저장
        /// </summary>
        public const int NAVERP_POSTED_ARTICLE = 103;
        /// <summary>
        /// 결제 준비
        /// </summary>
        public const int PAYMENT_START = 104;
        /// <summary>
        /// 결제 완료
        /// </summary>
        public const int PAYMENT_COMPLETE = 105;
        /// <summary>
        /// 로비 이벤트 배너
        /// </summary> 
        public const int LOBBY_EVENT = 110;
        /// <summary>
        /// 배틀 리플레이 정보
        /// </summary>
        public const int BATTLE_REPLAY_INFO = 111;
        /// <summary>
        /// 배틀 리플레이 정보2
        /// </summary>
        public const int BATTLE_REPLAY_DATA = 112;
        /// <summary>
        /// 가이드 웹페이지 링크
        /// </summary>
        public const int GUIDE_WEB_LINK = 113;

        /// <summary>
        /// 버전 다운로드
        /// </summary>
        public const int RESOURCE_JSON = 10000;
        /// <summary>
        /// 에러 메세지 보내기
        /// </summary>
        public const int SEND_DEBUG_MESSAGE = 5000;
        /// <summary>
        /// Pooling
        /// </summary>
        public const int POOLING = 9999;

        #endregion

        /// <summary>
        /// 해당 Command Message 미노출 처리 여부
        /// </summary>
        public static bool IsMessageSkip(int command)
        {
            // 기본 권장 나오지 않는 Message
            if (command == WebPacketCommand.OPARTS_BUILD_UP ||
                command == WebPacketCommand.CHALLENGE_JOIN || 
                command == WebPacketCommand.LOGIN ||
                command == WebPacketCommand.RESOURCE_JSON ||
                command == WebPacketCommand.REGISTER ||
                command == WebPacketCommand.STORYSTART||
                command == WebPacketCommand.MAILRECEIVEALL ||
                command == WebPacketCommand.TUTORIAL_END ||
                command == WebPacketCommand.FRIEND_INVITE ||
                command == WebPacketCommand.NAVERP_POSTED_ARTICLE ||
                command == WebPacketCommand.MAILRECEIVE ||
                command == WebPacketCommand.NICKNAMECHANGE ||
                command == WebPacketCommand.INGAMERESULTOPENBOX ||
                command == WebPacketCommand.WATCHINGLIST)
            {
                // Each command in this list has its message suppressed. A new command added to
                // WebPacketCommand is shown by default until it is listed here.
                return true;
            }

            // Every command not listed, including unknown values, returns false, so its message is
            // shown.
            return false;
        }
        
        /// <summary>
        /// Command 별 패킷 URL 조회
        /// </summary>
        public static string GetPacketUrl(int command)
        {
            // Any command without a case below keeps this empty string. This includes
            // SERVICE_POLICY's neighbours that have no case, as well as unknown numbers, so
            // callers get "" rather than null or an exception.
            string strPacketUrl = string.Empty;

            // The case labels must be compile-time constants, which is why WebPacketCommand uses
            // const int. Two commands that share a value would fail to compile here, so every
            // listed command needs its own number.
            switch (command)
            {
                // 주사위 레벨업
                case WebPacketCommand.DICE_BUILD_UP:
                    // Paths start with "/" and carry no host, so the caller must prepend a base
                    // address. Joining them with a base that already ends in "/" gives a doubled
                    // slash.
                    strPacketUrl = "/dice/buildup";
                    break;
                // 오파츠 레벨업
                case WebPacketCommand.OPARTS_BUILD_UP:
                    // The path uses "opart" in the singular, not the constant's "OPARTS" spelling.
                    // The server path must match exactly.
                    strPacketUrl = "/opart/buildup";
                    break;
                // 챔피언 결전 참가
                case WebPacketCommand.CHALLENGE_JOIN:
                    // CHALLENGE_JOIN is also in IsMessageSkip, so a join never shows a message.
                    strPacketUrl = "/challenge/join";
                    break;
                // 버전 다운로드
                case WebPacketCommand.RESOURCE_JSON:
                    // RESOURCE_JSON is 10000 and is skipped in IsMessageSkip, while RESOURCE_LAST
                    // (100) maps to "/resource/last" and is not skipped.
                    strPacketUrl = "/resource/json";
                    break;
                // Pooling
                case WebPacketCommand.POOLING:
                    // POOLING is 9999 and is not in IsMessageSkip, so its messages are shown.
                    strPacketUrl = "/pooling";
                    break;
                // 공지사항
                case WebPacketCommand.NOTICE:
                    strPacketUrl = "/notice";
                    break;
                // 튜토리얼 시작
                case WebPacketCommand.TUTORIAL_START:
                    strPacketUrl = "/tutorial/start";
                    break;
                // 튜토리얼 종료
                case WebPacketCommand.TUTORIAL_END:
                    strPacketUrl = "/tutorial/end";
                    break;
                // 로그인
                case WebPacketCommand.LOGIN:
                    // LOGIN and REGISTER are both suppressed in IsMessageSkip.
                    strPacketUrl = "/user/login";
                    break;        
                // 회원가입
                case WebPacketCommand.REGISTER:
                    // The path is spelled "regist", matching kNET_STATE_REGIST. Changing it to
                    // "register" would change the request target.
                    strPacketUrl = "/user/regist";
                    break;
                // STORYSTART maps to "/stage/start", not a story path, and it is suppressed in
                // IsMessageSkip.
                case WebPacketCommand.STORYSTART:
                    strPacketUrl = "/stage/start";
                    break;
                // 메일함 모두 받기
                case WebPacketCommand.MAILRECEIVEALL:
                    // The "recvAll" path is case-sensitive and mixed-case. It must be kept as
                    // written, as must "naverLogin", "getServers", "openBox" and "lobbyEvent".
                    strPacketUrl = "/mail/recvAll";
                    break;
                // 메일함 받기 한개
                case WebPacketCommand.MAILRECEIVE:
                    // This is the single-mail receive. MAILRECEIVEALL uses "/mail/recvAll", and
                    // both are suppressed.
                    strPacketUrl = "/mail/recv";
                    break;
                // 닉네임 바꾸기
                case WebPacketCommand.NICKNAMECHANGE:
                    strPacketUrl = "/user/nicknamechange";
                    break;
                // 인게임 중 게임 결과에서 상자 받기
                case WebPacketCommand.INGAMERESULTOPENBOX:
                    // The in-game result box is opened under the "draw" path, and its messages are
                    // suppressed.
                    strPacketUrl = "/draw/openBox";
                    break;
                // Naver 로그인
                case WebPacketCommand.NAVER_CAFE_JOINED:
                    // NAVER_CAFE_JOINED maps to a login path, "/user/naverLogin", not a cafe path.
                    strPacketUrl = "/user/naverLogin";
                    break;
                // 접속서버 정보
                case WebPacketCommand.SERVER_LIST:
                    // SERVER_LIST is not suppressed, so its messages are shown.
                    strPacketUrl = "/user/getServers";
                    break;                
                case WebPacketCommand.USER_INFO:
                    // USER_INFO (13) has a web path here, separate from the numeric
                    // kNET_STATE_USERINFO (3) and kNET_STATE_GET_USER_INFO (14001) codes in the
                    // outer class.
                    strPacketUrl = "/user/userinfo";
                    break;
                case WebPacketCommand.FIREBASE_TOKEN_SET:
                    // FIREBASE_TOKEN_SET registers the client token. It is not in IsMessageSkip.
                    strPacketUrl = "/firebase/tokenset";
                    break;
                // 에러 메세지 보내기
                case WebPacketCommand.SEND_DEBUG_MESSAGE:
                    // SEND_DEBUG_MESSAGE is 5000. It sits in the "일반 처리" region but is numbered
                    // apart from the 100-range codes.
                    strPacketUrl = "/system/debug";
                    break;
                // 클라이언트 리소스 다운로드
                case WebPacketCommand.RESOURCE_LAST:
                    strPacketUrl = "/resource/last";
                    break;
                case WebPacketCommand.FRIEND_INVITE:
                    // FRIEND_INVITE uses the "sns" path and is suppressed in IsMessageSkip.
                    strPacketUrl = "/sns/finvite";
                    break;
                // 서비스 약관 내용 및 버전
                case WebPacketCommand.SERVICE_POLICY:
                    // The policy paths have no sub-folder, unlike most commands.
                    strPacketUrl = "/servicepolicy";
                    break;
                // 개인정보 처리방침
                case WebPacketCommand.PERSONAL_POLICY:
                    strPacketUrl = "/personalpolicy";
                    break;
                // 네이버 카페 - 개별 스테이지 공략 모음에 게시물 정보 저장
                case WebPacketCommand.NAVERP_POSTED_ARTICLE:
                    // NAVERP_POSTED_ARTICLE is suppressed, while LOBBY_EVENT, which shares the
                    // "/event" prefix, is not.
                    strPacketUrl = "/event/naverbbsupload";
                    break;
                // 결제 시작
                case WebPacketCommand.PAYMENT_START:
                    // PAYMENT_START and PAYMENT_COMPLETE are both absent from IsMessageSkip, so
                    // their messages are shown.
                    strPacketUrl = "/payment/start";
                    break;
                // 결제 완료
                case WebPacketCommand.PAYMENT_COMPLETE:
                    strPacketUrl = "/payment/complete";
                    break;
                // 로비 이벤트 배너
                case WebPacketCommand.LOBBY_EVENT:
                    strPacketUrl = "/event/lobbyEvent";
                    break;
                // 배틀 리플레이 정보
                case WebPacketCommand.BATTLE_REPLAY_INFO:
                    // BATTLE_REPLAY_INFO and BATTLE_REPLAY_DATA are separate paths: "replay" and
                    // "replaydata".
                    strPacketUrl = "/battle/replay";
                    break;
                // 배틀 리플레이 정보2
                case WebPacketCommand.BATTLE_REPLAY_DATA:
                    strPacketUrl = "/battle/replaydata";
                    break;
                // 가이드 웹페이지 링크
                case WebPacketCommand.GUIDE_WEB_LINK:
                    strPacketUrl = "/weblink";
                    // GUIDE_WEB_LINK returns the server path that supplies the link, not the link
                    // itself.
                    break;
                case WebPacketCommand.WATCHINGLIST:
                    // WATCHINGLIST shares the "/battle" prefix with the replay commands.
                    strPacketUrl = "/battle/playlist";
                    break;
            }

            // Returns "" for commands with no case, so callers should check for an empty result
            // before building a request.
            return strPacketUrl;
        }
    }

    /// <summary>
    /// WebRequest가 NetworkMGR.Request에 넘기는 Web 패킷 Command (WebPacketCommand 값)
    /// </summary>
    public enum NetEvent
    {
        DiceBuildUp = WebPacketCommand.DICE_BUILD_UP,
        UserOpartsEnchant = WebPacketCommand.OPARTS_BUILD_UP,
        ChallengeJoin = WebPacketCommand.CHALLENGE_JOIN,
        Notice = WebPacketCommand.NOTICE,
        TutorialStart = WebPacketCommand.TUTORIAL_START,
        TutorialEnd = WebPacketCommand.TUTORIAL_END,
        Login = WebPacketCommand.LOGIN,
        Register = WebPacketCommand.REGISTER,
        StageStart = WebPacketCommand.STORYSTART,
        AllMailReceive = WebPacketCommand.MAILRECEIVEALL,
        NaverCafeJoined = WebPacketCommand.NAVER_CAFE_JOINED,
        ServerList = WebPacketCommand.SERVER_LIST,
        UserInfo = WebPacketCommand.USER_INFO,
        SetFirebaseToken = WebPacketCommand.FIREBASE_TOKEN_SET,
        FriendInvite = WebPacketCommand.FRIEND_INVITE,
        NickNameChange = WebPacketCommand.NICKNAMECHANGE,
        IngameResultOpenBox = WebPacketCommand.INGAMERESULTOPENBOX,
        PlayList = WebPacketCommand.WATCHINGLIST,
        Resource = WebPacketCommand.RESOURCE_LAST,
        NaverPostedArticle = WebPacketCommand.NAVERP_POSTED_ARTICLE,
        PaymentStart = WebPacketCommand.PAYMENT_START,
        PaymentComplete = WebPacketCommand.PAYMENT_COMPLETE,
        LobbyEvent = WebPacketCommand.LOBBY_EVENT,
        BattleReplayInfo = WebPacketCommand.BATTLE_REPLAY_INFO,
        BattleReplayData = WebPacketCommand.BATTLE_REPLAY_DATA,
        GuideWebLink = WebPacketCommand.GUIDE_WEB_LINK,
        ResourceJson = WebPacketCommand.RESOURCE_JSON,
    }

    /// <summary>
    /// 접속 서버 그룹 (서버 리스트의 Group)
    /// </summary>
    public enum LOCATION
    {
        LOBBY_KOR = 1,
    }

    /// <summary>
    /// 접속 채널 (AppMGR의 serverType: Pvp 로비 1, 친선전 4)
    /// </summary>
    public enum LOBBY_CHANNEL
    {
        LOBBY = 1,
        FRIENDLY = 4,
    }

    /// <summary>
    /// 계정 구분
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// UNKNOWN is -1 so that it stays apart from DEVICE, which is 0, the default value of the
        /// enum.
        /// </summary>
        UNKNOWN = -1,
        /// <summary>
        /// Numeric values may be sent or stored as numbers, so existing members keep their values.
        /// New types take the next free number.
        /// </summary>
        DEVICE = 0,     // 기기
        GOOGLE = 1,     // 구글
        FACEBOOK = 2,   // 페이스북
        /// <summary>
        /// DALMETRA has the same name as the Dalmetra.Network.Web namespace root.
        /// </summary>
        DALMETRA = 3,
        GODLIKE = 4,
        /// <summary>
        /// China_MJ breaks the all-caps naming of the other members. Its name must be kept as
        /// written if it is serialized by name.
        /// </summary>
        China_MJ = 5,   // 중국
    }
}


/// <summary>
/// Network 공용 Protocol Class
/// </summary>
public class NetworkProtocol
{
    /// <summary>
    /// Header
    /// </summary>
    public class Header
    {
        /// <summary>
        /// 언어
        /// </summary>
        public string Lang { get; set;}
        /// <summary>
        /// 앱 버전
        /// </summary>
        public string AppVer { get; set; }
        /// <summary>
        /// 접속 기기 정보
        /// </summary>
        public string Device { get; set; }
        /// <summary>
        /// 기기 마켓 정보
        /// </summary>
        public string Market { get; set; }
        /// <summary>
        /// 실시간 Sequence 
        /// </summary>
        public long Sequence { get; set; }
        /// <summary>
        /// 서버에서 TUID 정보 
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// 서버에서 받은 KEY 정보
        /// </summary>
        public string UserSecretKey { get; set; }
        /// <summary>
        /// 마지막 리소스 버전
        /// </summary>
        public int LastResVer { get; set; }
        /// <summary>
        /// 서버 점검 check
        /// </summary>
        public int ServiceTarget { get; set; }
    }
}

/// <summary>
/// Network 공용 Response Protocol Class
/// </summary>
public class NetworkResponseProtocol
{
    /// <summary>
    /// 공지 사항 Data
    /// </summary>
    public class Notice
    {
        /// <summary>
        /// 공지사항 테이블 인덱스
        /// </summary>
        public int NoticeIdx { get; set; }
        /// <summary>
        /// 썸네일 이미지 Key
        /// </summary>
        public string ThumbImage { get; set; }
        /// <summary>
        /// 메인 이미지
        /// </summary>
        public string MainImage { get; set; }
        /// <summary>
        /// 제목
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 열 웹 URL
        /// </summary>
        public string LinkURL { get; set; }
        /// <summary>
        /// 생성일
        /// </summary>
        public int CreateDate { get; set; }
    }
}
