using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)
public class H_SHOP_NORMAL_TAB
{
		/// <summary>
		/// Normal shop tab ids start at 1. The same numbers are reused by the goods tabs, so which
		/// table applies depends on the category.
		/// </summary>
		public const int TAB_PRODUCTS		= 1;	// 추천상품
		public const int TAB_PACKAGE		= 2;	// 패키지
		public const int TAB_COLLABO		= 3;	// 콜라보 // 2014.05.23 - 여러시리즈 통합
		public const int TAB_CHAR			= 4;	// 캐릭터
		public const int TAB_OOPARTS		= 5;	// 오파츠
		public const int TAB_BLACKMARKET	= 6;	// 블랙마켓
		public const int TAB_RENTAL			= 7;		// 임대
		public const int TAB_HERO			= 8;		// 영웅카드
}
