public class H_OOPARTS_TYPE
{
    // 오파츠 타입
    public const int TYPE_NORMAL = 1; // 기본
    public const int TYPE_LIMIT = 2; // 수량 한정형
    public const int TYPE_ENHANCE = 3; // 강화 전용
    public const int TYPE_EVENT = 4; // 이벤트 룰렛
    public const int TYPE_RENTAL = 5; // 임대형 오파츠
}
