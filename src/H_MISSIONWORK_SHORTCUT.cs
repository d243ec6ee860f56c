// 미션 처리용 숏컷  존재
public class H_MISSIONWORK_SHORTCUT
{
	// 캐릭터 이동
	public const int MISSION_SHORTCUT_NONE = -1; // 안함

	public const int MISSION_SHORTCUT_CHAR0 = 0; // 안함
	public const int MISSION_SHORTCUT_CHAR1 = 1; // 더스틴
	public const int MISSION_SHORTCUT_CHAR2 = 2; // 유리
	public const int MISSION_SHORTCUT_CHAR3 = 3; // 레우
	/// <summary>
	/// Values 1 to 3 pick characters, and 4 onward pick UI tabs.
	/// </summary>
	public const int MISSION_SHORTCUT_DICE = 4; // 주사위 탭으로 이동히며 주사위와 연관됨
	public const int MISSION_SHORTCUT_HERO = 5; // 영웅 탭으로 이동하며 영웅과 연관됨
	public const int MISSION_SHORTCUT_PVP = 6; // PVP(경쟁전)
	public const int MISSION_SHORTCUT_CHALLENGE = 7; // 챌린지
	public const int MISSION_SHORTCUT_ADV = 8; // 모험
	public const int MISSION_SHORTCUT_GOODSSHOP_GEM = 9; // 상점 > 보석 상품창
	public const int MISSION_SHORTCUT_GOODSSHOP_GOLD = 10; // 상점 > 골드
	public const int MISSION_SHORTCUT_GOODSSHOP_BALLON = 11; // 상점 > 에너지
	public const int MISSION_SHORTCUT_SHOP_PACKAGE = 12; // 상점 > 패키지
	public const int MISSION_SHORTCUT_SHOP_CHAR = 13; // 상점 > 캐릭터
	public const int MISSION_SHORTCUT_SHOP_OOPARTS = 14; // 상점 > 오파츠
	public const int MISSION_SHORTCUT_FRIENDSHIP = 15; // 우정 스테이지
	public const int MISSION_SHORTCUT_STORY = 16; // 스토리
    /// <summary>
    /// Story shortcuts 17 to 22 follow STORY at 16 in order.
    /// </summary>
    public const int MISSION_SHORTCUT_STORY1 = 17; // 스토리
    public const int MISSION_SHORTCUT_STORY2 = 18; // 스토리
    public const int MISSION_SHORTCUT_STORY3 = 19; // 스토리
    public const int MISSION_SHORTCUT_STORY4 = 20; // 스토리
    public const int MISSION_SHORTCUT_STORY5 = 21; // 스토리
    public const int MISSION_SHORTCUT_STORY6 = 22; // 스토리
    
    public const int MISSION_SHORTCUT_SHOP_COLLABO = 23; // 주츄러스상점
    public const int MISSION_SHORTCUT_COLLABO = 24; // 주츄러 > 미션 창
    public const int MISSION_SHORTCUT_MISSION_DAY = 25; // 일일미션
    public const int MISSION_SHORTCUT_MISSION_WEEK = 26; // 주간미션
    public const int MISSION_SHORTCUT_MISSION_EVENT = 27; // 이벤트미션
    public const int MISSION_SHORTCUT_ACHIEVEMENT = 28; // 업적
    public const int MISSION_SHORTCUT_ADV_SPACE = 29; // 모험(우주)
    public const int MISSION_SHORTCUT_ADV_HISTORIC = 30; // 모험(역사여행)
    public const int MISSION_SHORTCUT_ADV_TIME = 31; // 모험(시간선물)
    public const int MISSION_SHORTCUT_MAILBOX = 32; // 우편
    public const int MISSION_SHORTCUT_SOCIAL_EVENT = 33; // 사회이벤트
    public const int MISSION_SHORTCUT_GOODSSHOP_DAILYPACK = 34; // 상점 > 데일리팩
    public const int MISSION_SHORTCUT_TUTORIAL_QUEST = 35; // 튜토리얼 퀘스트
    public const int MISSION_SHORTCUT_QUEST = 36; // 퀘스트
    public const int MISSION_SHORTCUT_EVENT = 37; // 이벤트
    public const int MISSION_SHORTCUT_COSTUME = 38; // 코스튬
    public const int MISSION_SHORTCUT_SHOP_HEROPIECE = 39; // 상점 > 영웅조각교환소

    /// <summary>
    /// The seven-day attendance shortcut sits at 99, apart from the 0 to 39 run.
    /// </summary>
    public const int MISSION_SHORTCUT_SEVEN_ATTENDANCE = 99; // 7일 출석
}
