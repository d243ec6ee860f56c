using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)
public class H_SKILL_ACTION
{// ===========================================
	// skill action number> 상단 1001 ~1099 는 서버에서 사용하지 않음(error in server if not using it) 
	// ===========================================
	// 1. 이벤트 카드 영웅 : 061 ~ 072
	public const int ACT_MOVE_HISTORIC 		= 1001;	// 이벤트 카드 영웅 - 옛날 유적지 히스토릭으로 이동
	public const int ACT_MOVE_STARTPOINT 	= 1002;	// 이벤트 카드 영웅 - 시작점으로 이동
	public const int ACT_BUILD_LEVEL_UP1 	= 1003;	// 이벤트 카드 영웅 - 일정 시간 동안 건설 완료된 건물로 들어오는 통행료가 50% 상승
	public const int ACT_INCREASE_TOLL 		= 1004;	// 이벤트 카드 영웅 - 뽑힌 공간의 통행료가 대폭 상승
	public const int ACT_RANDOM_CITY_LANDMARK_COMPLETE 	= 1005;	// 이벤트 카드 영웅 - 랜덤 지역 완공
	public const int ACT_AROUND_CALL 		= 1006;	// 이벤트 카드 영웅 - 주변 유저 무조건 불러오기
	public const int ACT_ERECTION_MONEYBACK_RATE 		= 1007;	// 이벤트 카드 영웅 - 건설비의 20%를 즉시 보상
	public const int ACT_OPP_RANDOM_CALL 	= 1008;	// 이벤트 카드 영웅 - 랜덤 유저 불러오기
	public const int ACT_RANDOM_INCREASE_TOLL 	= 1009;	// 이벤트 카드 영웅 - 랜덤지역 통행료 상승
	public const int ACT_BLOCK_INSTALL 		= 1010;	// 이벤트 카드 영웅 - 다이나마이트 설치
	public const int ACT_SPACETRIP_OPP_CALL = 1011;	// 이벤트 카드 영웅 - 다른 유저 우주여행으로 이동
	public const int ACT_RAVIN_SHIELD_OPP_MONEY 		= 1012;	// 이벤트 카드 영웅 - 보호막을 펼치고 주목 받는 유저의 보호막을 무효화하고 대신 보호막을 무시하고 주목받는 유저에게 통행료 100% 지불
	public const int ACT_SALARY_RATE 		= 1013;	// 이벤트 카드 영웅 - 일정 시간 동안 급여 매턴 마다 지급
	public const int ACT_MOVE_SPACETRIP 	= 1014;	// 우주미아[path185] > 우주여행 강제 이동(우주비용은 끝나야 발생)
	public const int ACT_DICE_ONCEMORE 		= 1015;	// 우주미아[path185] > 이동 후 추가턴 획득
	public const int ACT_ESCAPE_IMMEDIATELY = 1016;	// 좌충우돌[path025] > 즉시 탈출(무인도)
	public const int ACT_LANDMARK_EXCEPT_FORCEDSALE 	= 1017;	// 좌충우돌[path028] > 강제매각 대상에서 제외(단, 핸드로 사용시 강매실행)
	public const int ACT_TOLL_PAY_DRAIN_IGNORE 	= 1018;	// 좌충우돌[path032] > 강탈 무시
	
	// 2. 이벤트 카드 그룹 	: 073 ~ 086
	public const int ACT_MOVE_EMPTY_CITY		= 1019;	// 스피드왕[path125] > 빈 지역으로 이동
	public const int ACT_LANDMARK_EXCEPT_DESTROY		= 1020;	// 건물파괴 무시
	public const int ACT_DISCOUNT_TOLL		= 1021;	// 통행료가 랜덤 할인됨
	public const int ACT_FREE_TOLL		= 1022;	// 어쿠스틱다인[path048], 통행료가 무료
	public const int ACT_LANDMARK_INCLUDE_FORCEDSALE		= 1023;	// 강매대상에 포함됨, auto use로 사용시 강매실행
	public const int ACT_ADD_TOLL		= 1024;	// 어쿠스틱다인[path137] - addToll > 108. [padding_toll_init, padding_toll, sub_toll, padding_toll_final, padding_toll_turn]
	public const int ACT_TAKEOVER_SHIELD		= 1025;	// 무조건 인수 보호막 설치
	public const int ACT_DESCREASE_SHIELD_BUILD_LEVEL		= 1026;	// 건물 레벨업 후 전투 승리 시 보상 절반으로 줄이고 건설 레벨 하락
	public const int ACT_OPP_MY_CITY_EXPENSIVE_CALL		= 1027;	// 내 도시 소개[path041] > 가장 비싼 도시를 가진 유저 불러오기
	public const int ACT_CALL_SHIELD		= 1028;	// 전투 보수 더블, 보호막 내 위치로 불러오기
	public const int ACT_SPACETRIP_IMMEDIATELY		= 1029;	// 즉시 사용 우주여행
	
	// 3. 액션 카드 그룹 	: 087 ~ 099
	// 101, 청음[path158] > 급여(자동)	> 건물의 통행료 증가
	public const int ACT_ADD_MONEY_RATE = 1030;	// 돈 보상 지급(보유 돈에 상승), 잭슨보[path061] > 금액 + 에너지
	public const int ACT_DISCOUNT_ERECTION_STAT = 1031;	// 건설시간 단축
	public const int ACT_RESULT_ADD_GOLD_BONUS = 1032;	// 결과 골드 보너스 추가(자동)
	public const int ACT_INCREASE_DOUBLE_STAT_RATE = 1033;	// 더블 스텟 상승
	public const int ACT_INCREASE_CONTROL_STAT_RATE = 1034;	// 원격제어 스텟 상승
	public const int ACT_INCREASE_LUCKY_STAT_RATE = 1035;	// 심사원 스텟 상승
	public const int ACT_MOVE_DOUBLE = 1036;	// 이동 렉사[path045] > 스킬 사용 시 주인공 타워를 제외한 지역 중 하나를 무작위로 추첨해 1회 2배 이동
	public const int ACT_MOVE_BACKWARD = 1037;	// 일렉스[path188] > 3턴 동안 후진 가능
	public const int ACT_SALARY_GET_MONEY_RATE = 1038;	// 경험이 쌓이는 신겜[path100] > 급여(자동)
	public const int ACT_RANDOM_CITY_UPGRADE = 1039;	// 도시를 무작위로 레벨업
	public const int ACT_HEROSKILL_RESURRECTION = 1040;	// 영웅 스킬을 한번 더
	
	/// <summary>
	/// Several comments in this block mention a range the player chooses. Skills with _RANGE in
	/// their names take that range as a parameter.
	/// </summary>
	public const int ACT_GET_MONEY 			= 1041;	// 소매치기 > 런얼라이브 무조건 계색 얻기[path007]
	public const int ACT_GET_MONEY_BLANK_CITY_RANGE 			= 1042;	// 범위 정해서 계색 얻기[path014]
	public const int ACT_GET_MONEY_BLANK_CITY_RANGE_TOLLUP 			= 1043;	// 범위 정해서 계색 얻고,통행료상승[path018]
	public const int ACT_DESCREASE_BUILD_LEVEL_LANDMARK_MONEY_RATE_NA 			= 1044;	// 건설 레벨을 한 단계 하락, 빼앗음[path030]
	public const int ACT_DESCREASE_BUILD_LEVEL_LANDMARK_MONEY_RATE 			= 1045;	// 건물 레벨을 한 단계 하락, 자동발생[path021]
	public const int ACT_DESTORY_ALLBUILDING 			= 1046;	// 건물을 모두 파괴[path023]
	public const int ACT_DESTORY_ALLBUILDING_MONEY_RATE 			= 1047;	// 건물을 모두 파괴시키고 파괴된 건물의 10퍼센트에 해당하는 돈만큼 지급받기[path029]
	// 범위 선택 : 건물을 모두 파괴시키고 파괴된 건물의 40퍼센트에 해당하는 돈만큼 지급[path035]
	public const int ACT_DESTROY_ALLBUILIDING_MONEY_RATE_RANGE = 1048;
	
	public const int ACT_RAVIN_OPP_MONEY 			= 1049;	// 나포[path066] > 주인의 소지금을 최대 계색의 2배 까지 빼앗아 옴
	public const int ACT_OPP_LOCATION_RAVIN_RANGE 	= 1050;	// 지정한 영역안의 타인으로부터 2배 계색을 가져옴
	
	public const int ACT_DESTORY_ALLBUILDING_DISCOUNT_TOLL 	= 1051;	// 건물을 모두 파괴시키는 대신 행운을 잡아라(통행료 할인), 자동발생[path103]
	public const int ACT_DESTROY_ALLBUILIDING_MONEY_DISCOUNT_TOLL 	= 1052;	// 선택한 1영역을 건물을 모두 파괴시키고 파괴된 건물의 40퍼센트에 해당하는 돈만큼 지급 + 자신의 통행료 면역[path104]
	// 건물을 제거하는 1010이 있어 이것을 토대로 재개발됨.
	public const int ACT_OPP_CITY_BLANK 	= 1053;	// 수색, 무조건 우주여행 or 범위를 정함[path048].
	public const int ACT_OPP_CITY_BLANK_RANGE 	= 1054;	// 찬통[path150]
	public const int ACT_RAVIN_PASS_OPP_CITY_MONEY = 1055;	// 자신이 주주인 도시에 방문했을때 주인에게 돈 지급
	public const int ACT_MY_CITY_VISIT_IMMEDIATELY_LANDMARK_STEP3 = 1056;	// 하이퍼[path044] > 랜드마크 완공시 3턴이어도 최후반으로 줄이기
	public const int ACT_MY_CITY_VISIT_IMMEDIATELY_LANDMARK = 1057;	// 스핀[path139] > 최후반으로 단축 시킴(자신소유의 도시)
	public const int ACT_IMMEDIATELY_BUILD_LANDMARK = 1058;	// 점핸드[path097] > 영웅 스킬로 즉시 완공
	public const int ACT_IMMEDIATELY_BUILD_LANDMARK_COMPLETE_TURN = 1059;	// 점핸드[path101] > 영웅 스킬로 즉시 완공시 랜드마크 턴 조절 2
	public const int ACT_IMMEDIATELY_BUILD_LANDMARK_TOLLUP = 1060;	// 점핸드[path102] > 즉시 완공시 램드마크 통행료 상승 (my, your)
	public const int ACT_IMMEDIATELY_COMPLETE_LANDMARK = 1061;	// 스핀[path117] > 범위를 정해서 즉시 완공
	public const int ACT_IMMEDIATELY_COMPLETE_LANDMARK_ADD_TOLL = 1062;	// 드로바이스[path128] > 범위를 정해서 즉시 완공 및 전체 추가 계색 얻기(addgold에 합쳐짐)
	public const int ACT_IMMEDIATELY_COMPLETE_LANDMARK_TOLLUP = 1063;	// 스핀[path154] > 범위를 정해서 즉시 완공 랜드마크 통행료 상승
	public const int ACT_INCREASE_TOLL_ALL_SHIELD = 1064;	// 전국에 주된 요금만큼 보호막 설치[path162]
	public const int ACT_MY_CITY_INCREASE_TOLL_ALL_SHIELD = 1065;	// 전국에서 자신의 소유의 가장 비싼 요금만큼 보호막 설치[path066]
	public const int ACT_INCREASE_TOLL_ALL_SHIELD_RANGE = 1066;	// 범위내 주된 보호막 턴만큼 설치[path122 + path142]
	public const int ACT_MAKESHIELD_TURN_RANGE = 1067;	// 범위내 보호막 설치[path133]
	public const int ACT_MAKESHILED_TOLLUP_TURN_RANGE			= 1068;	// 보호막 + 요금 up[path155] - 단 자신이 주인인곳 요금 up은 없음
	public const int ACT_PASS_OPP_CITY_MAKESHILED_TOLLUP_TURN_RANGE = 1069;	// 다른 소유자가 통과시 보호막+통행료 up
	// 103, 팬클럽[path134] > 통행료(자동) > 내 도시 방문시 보호막 부여 및 통행료 상승
	public const int ACT_RAVIN_PASS_MY_OPP_CITY_MONEY			= 1070;	// 보호막이 없는 상태로 내 주소 지나감
	public const int ACT_GETDONATION_PASS_MY_OPP_CITY_GO_STARTPOINT			= 1071;	// 시점 도착시 특정 도시 소유자에게 기부금
	public const int ACT_GETDONATION_PASS_MY_OPP_CITY_GO_CORNER			= 1072;	// 모서리 도착시 특정 도시 소유자에게 기부금
	public const int ACT_GETDONATION_PASS_MY_OPP_CITY_GO_SPACETRIP			= 1073;	// 우주여행 도착시 특정 도시 소유자에게 기부금
	public const int ACT_DECREASE_DISCOUNT_TOLL			= 1074;	// 내 도시 소유 개수에 따라 통행료 절감
	public const int ACT_USURP_FREE_TOLL			= 1075;	// 찬이[path133] > 무조건 인수 무료 보상 설치
	public const int ACT_BARGINTOLLRATE_SEIZECITY			= 1076;	// 무조건 통행료 지불할인 및 타곳 방문 마다 보호막 설치
	public const int ACT_BARGINTOLLRATE_SEIZECITY_TOLLUP			= 1077;	// 무조건 통행료 지불할인 및 타곳 방문 마다 보호막 설치(통행료 상승 0.5배)
	public const int ACT_TIME_ACCELERATION_CITY_UPGRADE_MORE			= 1078;	// 건설가속보다 레벨값이 높은 id에 대하여 증가
	public const int ACT_TIME_ACCELERATION_CITY_UPGRADE_ONE 			= 1079;	// 건설가속을 통하여 1단계업그레이드
	public const int ACT_TIME_ACCELERATION_CITY_UPGRADE_ONE_MAKESHIELD_TURN_RANGE			= 1080;	// 건설가속을 통하여 1단계업그레이드 + 보호막
	public const int ACT_TIME_ACCELERATION_CITY_UPGRADE_ONE_TOLLUP			= 1081;	// 건설가속을 통하여 1단계업그레이드 + 통행료증가
	public const int ACT_OPP_HAUL_RANGE = 1082;	// 강탈 범위
	public const int ACT_FORCECALLOPP_RANGE = 1083;	// 돈 까이더라도 범위 지정 들어오면 자동 매각
	public const int ACT_RAVIN_FORCECALLOPP_RANGE = 1084;	// 돈 까이더라도 범위 지정 들어오면 자동 매각
	public const int ACT_DESTROY_BUILD_DYNAMITE_ONE = 1085;	// 선택하지 않고 건물 파괴
	public const int ACT_DESTROY_BUILD_DYNAMITE_MORE = 1086;	// 범위지정 건물 파괴
	public const int ACT_OPP_ISLAND_MOVE_RANGE			= 1087;	// 범위미션 무인도 탈출
	public const int ACT_OPP_ISLAND_MOVE_RANGE_LIMIT_ESCAPE 			= 1088;	// 범위미션 무인도 진입후 탈출 불가능
	public const int ACT_OPP_ISLAND_MOVE_RANGE_LIMIT_ESCAPE_RAVIN_MONEY		= 1089;	// 범위 무인도 체류 + 돈 털기
	public const int ACT_OPP_DICE_CRITICAL_REMOVE 			= 1090;	// 크리티컬 발생시 사용가능(영웅스킬 딜레이 대상시 불가)
	public const int ACT_OPP_DICE_CRITICAL_REMOVE_HERO_APPLY 			= 1091;	// 크리티컬 발생시 사용가능(영웅스킬 딜레이 대상)
	public const int ACT_MOVE_HISTORIC_TOLL 			= 1092;	// 이동후 유적지의 도시 절반금액
	public const int ACT_GET_MONEY_OPP_CITY_RANGE = 1093;	// 2배의 금액을 털기
	public const int ACT_GET_PASS_MY_CITY_MONEY = 1094;	// 영웅스킬 사용시 내 도시 지나감 횟수에 따른 비례 금액
	public const int ACT_GET_PASS_OPP_CITY_MONEY = 1095;	// 영웅스킬 사용시 다른 유저 도시 지나감 횟수에 따른 비례 금액
	public const int ACT_IMMEDIATELY_MOVE_SPACETRIP = 1096;	// 이벤트 영웅 즉시 우주여행
	
	public const int ACT_ENHANCE_PROB_X2 = 1097;	// 이벤트 영웅 카드 건물 강화 실패 2배
	public const int ACT_DESTORY_ALLBUILDING_TOLL_PAY = 1098;	// 모든 건물 파괴 비용지불
	public const int ACT_ENEMY_DICE_ONE_USE_TURN = 1099;	// 상대 주사위 사용 
	/// <summary>
	/// 1100 continues past the 1001..1099 block described in the header comment.
	/// </summary>
	public const int ACT_MOVE_ONE_FULLCIRCLE = 1100;	// 지정된 영역 한바퀴 돌기
	// 46, 무인도체류
	public const int ACT_ESCAFE_ISLAND_MOVE_EMPTY_CITY = 1101;	// 무인도 탈출후 빈땅 이동(액션화)
	public const int ACT_IGNORE_UFO_EFFECT = 1102;	// UFO 이벤트 공간 이펙트 무효화(강탈)
	public const int ACT_INCREASE_CONTROL_LUCKY_STAT_RATE = 1103;	// 행운합 원격 스텟 상승
	public const int ACT_INCREASE_LUCKY_CONTROL_STAT_RATE = 1104;	// 원격 행운합 스텟상승
	public const int ACT_INCREASE_DOUBLE_STAT_RATE_ADD_GOLD_BONUS = 1105;	// 돈 + 더블 스텟
	public const int ACT_DISCOUNT_TOLL_MOVE_EMPTY_CITY = 1106;	// 빈지역 이동 + 통행료 할인
	public const int ACT_DECREASE_MY_MONEY_DECREASE_ENEMY_MONEY = 1107;	// 통행료 50% 할인, 상대 지불시 1명에 강탈이나 50% 감소 공유
	public const int ACT_DANGER_NONE = 1108;	// 방좌[path072] > 스킬 사용시 특정 영역을 위기상황을 제거
	public const int ACT_RANDOM_CITY_DESTROY = 1109;	// 용왕[path113] > 2무작위 도시 파괴
	public const int ACT_INCREASE_START_MONEY = 1110;	// [path111] > 출발지의 지급금 상승
	public const int ACT_TURN_START_ACTIVATE_DICE_CRITICAL = 1111;	// 옹메[path131] > 턴 시작시 위기게이지가 100% 유지됨 : 영웅사용시가 아니라 턴시작시로 변경
	public const int ACT_MOVE_EMPTY_CITY_NO_PENALTY = 1112;	// 경공술[path027] - 단정[path048]과 universal과 연계
	public const int ACT_ENEMY_MOVE_ISLAND = 1113;	// 조건없이 무인도 시전
	public const int ACT_INCREASE_START_MONEY_AND_SALARY_RATE = 1114;	// 출발지 보유 현금 List만큼 지급+급여가 발생하는 이벤트 공간 사용시 계색+급여 보너스
	public const int ACT_RAVIN_OPP_MONEY_ENEMY_ONE = 1115;	// 1명의 계색 강탈
	public const int ACT_RAVIN_OPP_START_MONEY_ENEMY_ONE = 1116;	// 1명의 출발지 지급 보유 계색만큼 강탈
	public const int ACT_DICE_SPEED_SLOW_DOWN = 1117;	// 영웅 스킬 사용시 일정 턴동안 느리기
	public const int ACT_DISCOUNT_TOLL_MOVE_HISTORIC = 1118;	// 이동후 통행료가 20프로 할인
	public const int ACT_DISCOUNT_TOLL_MOVE_STARTPOINT = 1119;	// 시작지점 이동 + 통행료 할인
	public const int ACT_INCREASE_TOLL_MY_CITIES = 1120;	// 소유한 모든도시 계색 증가
	public const int ACT_ESCAFE_ISLAND_MOVE_EMEMY_LOCATION = 1121;	// 상대 영웅의 위치로 이동합니다(무인도에서 나온경우 원하는 곳으로의 이동)
	public const int ACT_DESTORY_ENEMY_TOUR = 1122;	// 상대 영웅이 소유한 관광지의 건물을 모두 파괴시킨다.(많이 구입한 관광지, 가격비싼순)
	public const int ACT_MOVE_BLESS_BY_ANGEL = 1123;	// 천사의 축복으로 이동
	public const int ACT_DEVIL_ENEMY_CITY_BLANK_RANGE = 1124;	// 악마가 지정한 도시를 가르킴 
	public const int ACT_OOPARTS_EVENT_COLLECT = 1125;	// 오파츠 수집[path 279, 280, 281]
	/// <summary>
	/// The comment describes a gauge of at least 90, kept there because using the skill pushes it
	/// to 100.
	/// </summary>
	public const int ACT_DICE_CRITICAL = 1126;	// 스킬 사용(다른 유저만 적용 W, 타 유저 90% 사용후 100%가 되는 문제-> 사용후 100%가 되기 때문에 90이상 유지):2014.08.12기준부터 사용 가능
	public const int ACT_HERO_COMBO = 1127;	// 히어로카드 조합
	public const int ACT_SALARY_RATE_AND_RESULT_ADD_GOLD_BONUS = 1128;	// 빙뇌[path95] > 급여(자동) : skill = 237 증가
}
