/// <summary>
/// The 10xx values look like the base type plus 1000 for the gacha variant. For example 31 becomes
/// 1031 and 41 becomes 1041.
/// </summary>
public class H_ITEM_TYPE
{
	public const int GOODS = 1; // 게임머니, 보석, 에너지 (영구화폐 
	public const int GOODS_MONTH_AMOUNT = 2; // 달마다 지급되는 화폐	

	/// <summary>
	/// Gold bars are granted before every other item.
	/// </summary>
	public const int GOLDBAR = 10; // 무조건 가장 먼저 지급처리하는 아템 (골드바 )

	public const int HERO_PIECE = 31; // 영웅조각
    public const int GACHA_HERO_PIECE = 1031; // 영웅가챠기능 영웅조각

    /// <summary>
    /// 1131 is 1031 plus 100 and marks the result of a hero piece gacha.
    /// </summary>
    public const int RESULT_HERO_PIECE_GACHA = 1131; // 영웅가챠 결과

	public const int REWARD_CHEST = 51; // 보상보물상자 

	// 캐릭터/오파츠 가챠 타입 
	// 가챠종류 + 가챠뽑기
	public const int GACHA_CHAR = 71;
	public const int FIXED_GACHA_CHAR = 72;
	public const int GACHA_OOPARTS = 81;
	public const int FIXED_GACHA_OOPARTS = 82;
    public const int MIX_GACHA_OOPARTS = 83;
	public const int CHAR = 1071;
	public const int OOPARTS = 1081;
    public const int HERO = 1091;
    /// <summary>
    /// COSTUME, 117, falls outside the paired gacha ranges around it.
    /// </summary>
    public const int COSTUME = 117;

	// 캐릭터/오파츠 콜라보 가챠 타입 
	// 가챠종류 + 가챠뽑기
	public const int GACHA_COLLABOCHAR = 91;
	public const int FIXED_GACHA_COLLABOCHAR = 92;

	// 사용타입(DB에 보관하면서 사용하는 템)
	public const int ITEM_CHAR_SYNTHESIS = 101; // 캐릭터 합성 로직
	public const int ITEM_OOPARTS_SYNTHESIS = 201; // 오파츠 합성 로직
    public const int ITEM_HERO_UPGRADE = 301; // 영웅 진급 로직

    // 가챠겸 합성 로직 아이템
    public const int ITEM_CHAR_SYNTHESIS_GACHA = 1101; // 캐릭터 합성 로직
	public const int ITEM_OOPARTS_SYNTHESIS_GACHA = 1201; // 오파츠 합성 로직
    public const int ITEM_HERO_UPGRADE_GACHA = 1301; // 영웅 진급 로직

    public const int ITEM_PAKAGE = 901; // 패키지 구성품. 추가를 위해 숫자만 만듬

    public const int GACHA_PACKAGE = 902; // 가챠패키지
    public const int COSTUME_PAKAGE = 903; // 코스튬패키지

    // 사용타입
    public const int ITEM_ETC = 801; // 게이지 충족, 탐험 가능 지역 추가

    	// 바로 사용인데 가챠아이템을 넣을시 바로 결과 창 띄우는 기능
	public const int RESULT_CHAR_GACHA = 401;
	public const int RESULT_OOPARTS_GACHA = 501;

	// 캐릭터/오파츠 콜라보 짜투리(DB에 보관하면서 사용하는 템)
	public const int COLLABO_PIECE = 41;
	public const int GACHA_COLLABO_PIECE = 1041;

    // 가챠조합뽑기
    public const int MIX_GACHA = 7101;

    // 선택형박스
    public const int SELECT_BOX = 8101;
}
