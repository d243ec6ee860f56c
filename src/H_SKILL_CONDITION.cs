using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)
public class H_SKILL_CONDITION
{
	// skill condition
	public const int COND_BUY_BUILD										= 2001;	// 건물 구입 시
	public const int COND_VISIT_MY_TOUR							= 2002;	// My 관광지에 들렷을때
	public const int COND_VISIT_MY_CITY							= 2003;	// My 도시 방문시
	public const int COND_PHASE_CHANGE							= 2004;	// 페이즈 구간 통과시
	public const int COND_VISIT_MY_LANDMARK					= 2005;	// My 랜드마크(etener 등)에 들렷을때
	public const int COND_OPP_MY_MONEY_RAVIN						= 2006;	// 상대방 도착지 점령시
	
	public const int COND_DOUBLE										= 2007;	// 더블 스탯 상승시
	public const int COND_DOUBLE_TRIPLE								= 2008;	// 더블 + 트리플 스탯 상승시
	public const int COND_BUY_MY_LANDMARK						= 2009;	// MY의 랜드마크 구입할때(easy 등)-잠시 사용 안함[path002]
	public const int COND_VISIT_ISLAND									= 2010;	// 무인도에 들렸을때
	public const int COND_VISIT_OPP_CITY						= 2011;	// 상대 도시 방문시
	public const int COND_VISIT_OPP_CITY_LANDMARK				= 2012;	// 상대방의 랜드마크에 들렷을때
	/// <summary>
	/// The server sets the arrival point to the space the opponent reached. It does not use the
	/// player's own position.
	/// </summary>
	public const int COND_VISIT_OPP_LOCATION					= 2013;	// 상대가 도착했을때(상대 유저가 도착한 시점과 도착했던 공간 id를 주어 현재 도착 지점으로 만듦)[path046]
	
	public const int COND_OPP_MY_CITY_VISIT					= 2014;	// 상대방이 방문시
	public const int COND_OPP_MY_CITY_TAKEOVER				= 2015;	// 상대방이 인수시
	public const int COND_OPP_PASS							= 2016;	// 상대방이 나를 넘어감[path176]
	public const int COND_OPP_MY_CITY_DESCREASE				= 2017;	// 나의 건물이 하락함[path102]
	public const int COND_OPP_MY_LOCATION_VISIT				= 2018;	// 상대가 나의 영역에 들어옴( 나의 city, tour, station, palce, 방어막 지역에 상대 유저 방문시)[path125]
	public const int COND_OPP_MY_CALL						= 2019;	// 나의 위치로 부름(상대선택, 겁화)[path108]
	
	// 이동이벤트 그룹
	public const int COND_VISIT_SPACETRIP						= 2020;	// 우주여행지 방문시
	public const int COND_USE_SPACETRIP							= 2021;	// 우주여행지를 통해 강제 이동시

	// 급여
	public const int COND_SALARY_RATE							= 2022;	// 급여 비율이 상승함

	// 이동
	public const int COND_MOVE							= 2023;	// 이동시[path109]
	public const int COND_WEARING						= 2024;	// 코스튬 착용시[path110]
	public const int COND_MY_FIRST_TURN_FIRST_DICE				= 2025;	// 자신의 순서이지만 첫번쨰 턴이면 사용 가능하게 함[path120]
	/// <summary>
	/// This condition assumes that only blank land lies ahead in the direction of travel.
	/// </summary>
	public const int COND_VISIT_BLANK_LAND						= 2026;	// blank city 방문시(신의 발바닥[path013, 014, 015, 016, 017, 018], 후쿠오카 방문 제외[path020, 027]), 가는 방향 일방에 blank만 존재 한다는 가정이 있음
	public const int COND_VISIT_ALL_CITY						= 2027;	// 소유한 모든 도시(My)를 밣았을 때
	public const int COND_VISIT_HISTORIC						= 2028;	// 과거로 이동시 즉시 적용
	public const int COND_VISIT_STARTPOINT						= 2029;	// 처음으로 이동시 즉시 적용
	public const int COND_BUY_CITY								= 2030;	// 인수 및 구매 완료시
	
	public const int COND_ENHANCE						= 2031;	// 리모델링시[path053]
	public const int COND_ENCOUNTER						= 2032;	// 인연 게임시

	public const int COND_TOUR_BUY_TAKEOVER				= 2033;	// 관광지 인수 및 구매 완료시
	public const int COND_OPP_CITY_TAKEOVER				= 2034;	// 상대방 도시 구입시(오)
	public const int COND_VISIT_UFO_BADUFO				= 2035;	// UFO 방문시
	public const int COND_ACTIVATE_DICE_CRITICAL		= 2036;	// 위기상황일때 이동스탯 100% 발동시(path131)
	/// <summary>
	/// When a tour space has several owners, a coefficient is applied to the result.
	/// </summary>
	public const int COND_VISIT_TOUR					= 2037;	// 관광지 방문시(관광지의 주인이 여러명일 경우에는 계수포함[path024, 025, 026])

	public const int COND_OPP_MY_LANDMARK_TAKEOVER		= 2038;	// 상대방의 랜드마크 구입시
	public const int COND_ACTIVATE_DICE_LUCKY			= 2039;	// result dice up
	public const int COND_GAME_START  					= 2040;	// 게임 시작시 즉시 발동

	// ANGEL
	public const int COND_VISIT_ANGEL  					= 2041;
	public const int COND_ANGEL_BLESS  					= 2042;

	// HELL
	public const int COND_VISIT_DEVIL  					= 2043;
	public const int COND_DEVIL_CARSE  					= 2044;

	// 오파츠 수집[path 279, 280, 281]
	public const int COND_OOPARTS_EVENT_COLLECT  		= 2045;

	/// <summary>
	/// Combo conditions 2047/2048 check accumulated hero cards, while 2046 fires on each single
	/// use.
	/// </summary>
	public const int COND_HERO_USE			  			= 2046;	// 다른 영웅카드가 사용시
	public const int COND_HERO_COMBO1		  			= 2047;	// 누적된 영웅카드 조합 체크
	public const int COND_HERO_COMBO2		  			= 2048;
}
