using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)
public class  H_SHOP_GOODS_TAB
{
	/// <summary>
	/// Goods tab ids start at 1 and only have meaning inside the goods category.
	/// </summary>
	public const int TAB_DAILY_PACK 	= 1;	// 데일리팩
	public const int TAB_MARBLEGEM 		= 2;	// 마블잼
	public const int TAB_GOLD 			= 3;	// 골드
	public const int TAB_BALLOON 		= 4;	// 색깔 열기구
}
