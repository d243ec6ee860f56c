public class H_ITEM
{
	/// <summary>
	/// Item type codes start at 1, so 0 means no type.
	/// </summary>
	public const int TYPE_GOODS = 1; // 기간 재화템
	public const int TYPE_GACHATICKET = 2; // 가챠
	public const int TYPE_ETCITEM = 3; // 아이템
	public const int TYPE_STARTITEM = 4; // 게임 시작 아이템
	public const int TYPE_CHANCECARD = 5; // 찬스카드
	public const int TYPE_DICE = 6; // 주사위
    public const int TYPE_CHARACTER = 7; // 캐릭터
    public const int TYPE_LANDMARKTICKET = 8; // 랜드마크 건설 티켓
}
