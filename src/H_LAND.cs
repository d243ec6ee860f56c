public class H_LAND
{
    //팔수 있는 종류
    public const int PROPERTY_TYPE_NORMAL = 0;
    public const int PROPERTY_TYPE_EVENT = 1;

    // 팔수 있는 제한 목록(혹시 추가될수 있으니 넉넉히 숫자 기재)
    public const int RESTRICT_NONE = 0;
    public const int RESTRICT_NOT_FOR_SALE = 1; //매입금지
    public const int RESTRICT_GREEN_BELT = 2; //개발제한구역
    public const int RESTRICT_FIXED = 3; //매입고정

    //팔수 있는 제한 활셩화 목록(혹시 추가될수 있으니 넉넉히 숫자 기재)
    public const int RESTRICT_ACTIVATED_BY_ALL = 0; //게임에 참가한 인원
    /// <summary>
    /// The index is the player's index on the server, not a local seat.
    /// </summary>
    public const int RESTRICT_ACTIVATED_BY_PLAYER_INDEX = 1; //특정인(서버 인덱스)
    public const int RESTRICT_ACTIVATED_BY_TURN_COUNT = 2; //턴시간

    //땅의 반환타입
    public const int LANDBUY_TYPE_OK = 1;
    public const int LANDBUY_TYPE_NO = 0;

    //Event 종류
    public const int EVENT_PRISONED = 0;
    public const int EVENT_PRISONED_CONSECUTIVE = 1;
    public const int EVENT_VISIT_TOUR = 2;
    public const int EVENT_GET_SOCIAL_FUND = 3;
    public const int EVENT_COLLECT_SOCIAL_FUND = 4;
    public const int EVENT_GET_SALARY = 5;
    public const int EVENT_USE_VEHICLE = 6;
    public const int EVENT_OPEN_GOLD_KEY_CARD = 7;
    public const int EVENT_VISIT_BASE = 8;
    public const int EVENT_VISIT_MART = 9;
    public const int EVENT_VISIT_ENERGY = 10;

}
