using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)
public class  H_SHOP_COLLABO
{
	/// <summary>
	/// Collaboration series ids are grouped together under the normal shop's collabo tab.
	/// </summary>
	public const int COLLABO_MUDO 			= 1;	// 무림전설
	public const int COLLABO_YULGANG 		= 2;	// 열혈강호
	public const int COLLABO_RAPPER 		= 3;	// 래퍼
}
