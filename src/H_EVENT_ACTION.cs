/// <summary>
/// Action codes run densely from 1 to 49 and can index a table of size 50 with slot 0 unused; the
/// rates quoted in the comments (for example 80%, 120%, 25%) are noted values, not constants held
/// here.
/// </summary>
public class H_EVENT_ACTION {
    public const int BCACT_OPP_RANDOM_FORCED_MOVE                   =  1;   // 상대방 무작위 강제 이동
    public const int BCACT_BUILD_LEVEL_UP1_SELECT                   =  2;   // 건축 1단계 상승 <- 버틀러1
    public const int BCACT_MY_MONEY_DECREASE_RATE                   =  3;   // 자신 금액 일정비율 감소 <- 포켓에이스 : 변경 고정값 50
    public const int BCACT_GET_MONEY                                =  4;   // 획득 금액 
    public const int BCACT_LANDMARK_EXCEPT_FORCEDSALE_SELECT        =  5;   // 랜드마크 몰수 면제 <- 볼리권총
    public const int BCACT_BUILD_AND_LEVEL_UP1_2_SELECT             =  6;   // 건축 및 건물 1~2단계 상승
    public const int BCACT_OPP_MONEY_DECREASE_SELECT                =  7;   // 상대 금액 일정비율 감소 <- 버틀러2
    public const int BCACT_MY_CITY_INCREASE_TOLL_SELECT             =  8;   // 자신 도시 통행료 일정비율 증가 <- 자유무역
    public const int BCACT_LANDMARK_EXCEPT_DESTROY_SELECT           =  9;   // 랜드마크 파괴 면제
    public const int BCACT_OPP_ISLAND_FORCED_MOVE_SELECT            = 10;   // 상대 무인(무덤-고정값, 무인도-랜덤값) 강제 이동 <- 갤럭시
    public const int BCACT_MY_HERO_SKILL_RESURRECTION_SELECT        = 11;   // 자신 히어로 능력 되살리기 <- 감정
    public const int BCACT_MY_CITY_MOVE_SELECT                      = 12;   // 자신 도시 강제 이동
    public const int BCACT_ALL_OPP_CITY_TOLL_DECREASE_RATE_TURN     = 13;   // 상대 모든 도시 통행요금 일정비율(80%) N턴 감소 (현재:N턴) <- 고난의 행군
    public const int BCACT_ALL_MY_CITY_INCREASE_TOLL_RATE           = 14;   // 자신 모든 도시 통행료 일정비율(120%) 증가 <- 관광산업
    public const int BCACT_ALL_OPP_CITY_LANDMARK_EXCEPT_DESTROY_RATE = 15;  // 상대 모든 도시 0-1.0 일정 확률(40~50%) 랜드마크 파괴 면제 <- 백골단
    public const int BCACT_MY_CITY_BUILD_LEVEL_UP1_RATE             = 16;   // 자신 도시 건축 일정 확률(50%) 1단계 상승 <- 붉은백작
    public const int BCACT_ALL_OPP_MONEY_DECREASE                   = 17;   // 상대 모두 금액 일정비율(25%) 감소 <- 분열의바다
    public const int BCACT_BUILD_LEVEL_UP1_EMPTY_CITY               = 18;   // 건설(빌딩-랜덤, 빌라-고정) 도시1단계 상승 (도시 미보유 일때 출현)
    public const int BCACT_ALL_OPP_MONEY_RAVIN_RATE                 = 19;   // 상대 모두 금액 강탈(0-1.0) 일정비율(25%) 감소 <- 펜타곤
    public const int BCACT_GET_MONEY_EMPTY_CITY                     = 20;   // 획득 금액 (목표 위치 도시 미보유 일때 출현)
    public const int BCACT_ALL_OPP_DICE_ONE_USE_TURN                = 21;   // 상대 모두 주사위 일회 사용 N턴 제한(현재:N턴) <- 인터넷
    public const int BCACT_ALL_OPP_GET_MONEY_RAVIN_RATE_TURN        = 22;   // 상대 모두 월급 강탈(0-1.0) 일정비율(100%) N턴 감소(현재:N턴) <- 시추선
    public const int BCACT_ALL_OPP_HERO_SKILL_SEAL_TURN             = 23;   // 상대 모두 본인 히어로 능력 강제 발동 N턴 제한 <- 사법부
    public const int BCACT_MY_TOUR_UPGEADE                          = 24;   // 목표 위치 관광지 조회수(MCTourDepartment.visit_count) 강제 상승 <- 관광전단
    public const int BCACT_SOLDIER_INCREASE_SELECT                  = 25;   // 병사 모집
    public const int BCACT_SOLDIER_DECREASE_SELECT                  = 26;   // 병력 감소
    public const int BCACT_SOLDIER_DECREASE_SAME_LOCATION           = 27;   // 병사 추격당한 목표 위치 병력 감소발동1단계 : 힘팰때 2단계 : 힘풀릴때
    public const int BCACT_TRAVEL_DISTANCE_DECREASE                 = 28;   // 이동 거리 차감
    public const int BCACT_MY_TOUR_CITY_MONEY_GET                   = 29;   // 범위 내 관광지 미보유 건물 획득(시청, 문화원, 예식장) <- 페로몬
    public const int BCACT_BUILD_LEVEL_UP4_SELECT                   = 30;   // 건물 최대 4단계까지 상승 <- 심해공작
    public const int BCACT_MY_CITY_INCREASE_TOLL_SELECT_LV2         = 31;   // 자신 도시 통행료 일정비율(120%) 증가 변경 <- 태극기 통행료증가(Lv2)
    public const int BCACT_MY_CITY_INCREASE_TOLL_SELECT_TURN        = 32;   // 자신 도시 통행료 일정비율(120%) N턴 증가 <- 태극기 통행료증가(N턴)    
    public const int BCACT_OPP_CITY_MONEY_DECREASE                  = 33;   // 상대 도시 유동 금액(30,000~60,000)만큼 무작위 감소 <- 산사태
    public const int BCACT_MY_TOUR_UPGEADE_SELECT                   = 34;   // 목표 위치 관광지 조회수(MCTourDepartment.visit_count) 강제 상승(범위선택) <- 관광열차
    public const int BCACT_MY_CITY_SHIELD_TURN                      = 35;   // 자신 도시 x턴 통행료 무료
    public const int BCACT_VERTEX_SELECT                            = 36;   // 궁극기 <- 마하은하포
    public const int BCACT_OPP_MONEY_RAVIN_SELECT                   = 37;   // 선택한 상대방 금액 강탈(0-1.0) 일정비율
    public const int BCACT_OPP_FREEZING_TURN                        = 38;   // 상대방 주사위 이동 대신 50% 이동(X턴) 이동/건/강삭 금지
    public const int BCACT_OPP_TOUR_DESTROY                         = 39;   // 상대방 목표 위치 관광지 파괴
    public const int BCACT_OPP_GOLDKEY_DESTROY                      = 40;   // 상대방 목표 위치 황금열쇠 파괴
    public const int BCACT_OPP_HERO_SKILL_SEAL_TURN                 = 41;   // 상대방 히어로 능력 제한(X턴)
    public const int BCACT_SOLDIER_DECREASE_SELECT_INT              = 42;   // 병력 소모
    public const int BCACT_STORY_NAPOALPS_ODD                       = 43;   // 홀수 눈
    public const int BCACT_STORY_SPECIAL_CITY_NAPOTRAP				= 44;	// 나폴레옹 프랑스 도시 제한1(보유 중단)
    public const int BCACT_STORY_SPECIAL_CITY_NAPOSOLDIER			= 45;	// 나폴레옹 프랑스 도시 제한2(이동 중단)
    public const int BCACT_STORY_TAGET_CITY							= 46;   // 나폴레옹 프랑스 도시 Step1
    public const int BCACT_STORY_FINAL_TAGET_CITY                   = 47;   // 나폴레옹 프랑스 도시 Step2(점령지 Only)
    public const int BCACT_STORY_VERSAILLES							= 48;   // 베르사유도시(오스트리아 재초기화)
    public const int BCACT_OPP_RANDOM_FORCED_MOVE_ENEMY_CITY        = 49;   // 상대방 무작위 강제 이동 (적도시 랜덤)
};
