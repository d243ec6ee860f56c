using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)
public class   H_SHOP_CATEGORY
{
	/// <summary>
	/// SHOP_ETC is 99, which leaves a gap after the numbered categories.
	/// </summary>
	public const int SHOP_GOODS 		= 1;	// 상품
	public const int SHOP_NORMAL 		= 2;	// 일반
	public const int SHOP_BLACK 		= 3;	// 블랙마켓
	public const int SHOP_RENTAL 		= 4;	// 임대
	public const int SHOP_COSTUME 		= 5;	// 코스튬
	public const int SHOP_ETC	 		= 99;	// 기타 묶음 상품
}
