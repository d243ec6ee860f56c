public class H_EVENT {
    /// <summary>
    /// This mask covers all activate bits 0 through 10, so masking a flag word with it keeps every
    /// activate property and drops the other bits.
    /// </summary>
    public const int MASK_PROPERTY_ACTIVATE					    = PROPERTY_ACTIVATE_RANDOM | PROPERTY_ACTIVATE_FROM_START | PROPERTY_ACTIVATE_BY_ITEM | PROPERTY_ACTIVATE_BY_CHANCECARD | PROPERTY_ACTIVATE_BY_DANGER | PROPERTY_ACTIVATE_BY_STARTPOINT | PROPERTY_ACTIVATE_BY_SPACE | PROPERTY_ACTIVATE_BY_ISLAND | PROPERTY_ACTIVATE_BY_HISTORIC | PROPERTY_ACTIVATE_BY_HERO | PROPERTY_ACTIVATE_BY_STORY;			// 발동속성

	public const int PROPERTY_ACTIVATE_RANDOM					= (0x00000001<<0);			// 모든곳
	public const int PROPERTY_ACTIVATE_FROM_START				= (0x00000001<<1);			// 시작점통과[시작점,무인륙지,청계천,황금열쇠]
	public const int PROPERTY_ACTIVATE_BY_ITEM					= (0x00000001<<2);			// 아이템			[시작점,무인륙지,청계천,황금열쇠]
	public const int PROPERTY_ACTIVATE_BY_CHANCECARD			= (0x00000001<<3);			// 찬스카드			[시작점,무인륙지,청계천,황금열쇠]
	public const int PROPERTY_ACTIVATE_BY_DANGER				= (0x00000001<<4);			// 위험지역			[무인륙지,청계천]
	public const int PROPERTY_ACTIVATE_BY_STARTPOINT			= (0x00000001<<5);			// 시작점
	public const int PROPERTY_ACTIVATE_BY_SPACE					= (0x00000001<<6);			// 우주여행			[호화 주거지,우주왕복선]
	public const int PROPERTY_ACTIVATE_BY_ISLAND				= (0x00000001<<7);			// 무인도			[무인륙지,청계천]
	public const int PROPERTY_ACTIVATE_BY_HISTORIC				= (0x00000001<<8);			// 역사적인 장소	[무인륙지]
	public const int PROPERTY_ACTIVATE_BY_HERO				    = (0x00000001<<9);			// 히어로	[]
	public const int PROPERTY_ACTIVATE_BY_STORY				    = (0x00000001<<10);			// 스토리이벤트	[]

	/// <summary>
	/// The regist mask is bit 10, the same bit as PROPERTY_ACTIVATE_BY_STORY, so a flag word
	/// carrying a story activation also reads as PROPERTY_REGIST_TRUE unless the two kinds of flags
	/// live in separate fields.
	/// </summary>
	public const int MASK_PROPERTY_REGIST						= (0x00000001<<10);			// 무덤설치유무
	public const int PROPERTY_REGIST_TRUE						= (0x00000001<<10);
	public const int PROPERTY_REGIST_FALSE						= 0;

	/// <summary>
	/// The mask spans two separate bits, 12 and 16, so (flags &amp; MASK_PROPERTY_UI_PHASE) yields
	/// 0, 4096, 65536 or 69632; compare against the single-phase values rather than testing for
	/// nonzero.
	/// </summary>
	public const int MASK_PROPERTY_UI_PHASE						= (0x00000001<<12) | (0x00000001<<16);
	public const int PROPERTY_UI_PHASE_1						= (0x00000001<<12);
	public const int PROPERTY_UI_PHASE_2						= (0x00000001<<16);
	public const int PROPERTY_UI_PHASE_NO						= 0;

    // 시전자:본인 0, 타인 1
    public const int PROPERTY_FUNC_SELECT_TARGET_PLAYER         = (0x00000001<<0);
    // 사용대상 땅 : 0  건물 : 1
    public const int PROPERTY_FUNC_SELECT_TARGET_LAND           = (0x00000001<<1);
};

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

/// <summary>
/// EV_CORNER_BALCKUFO and EV_TOLL_UP are both 5001, so an ID of 5001 cannot tell a corner UFO from
/// a toll rise; in a switch only one of them can be a case label.
/// </summary>
public class H_EVENT_LIST {
	public const int	EV_CORNER_BALCKUFO				= 5001;	// 블랙UFO
	public const int	EV_SP_BLACKUFO					= 4000;	// 블랙UFO
	public const int	EV_SP_UFO						= 4001;	// 우주선
	public const int	EV_IS_BLACKUFO					= 3000;	// 블랙UFO
	public const int	EV_IS_MANSUR					= 3001;	// 해적왕 만수르
	public const int	EV_IS_PIRATE					= 3002;	// 로빈슨크로우의 모험
	public const int	EV_IS_TREASURE					= 3003;	// 보물
	public const int	EV_HI_BLACKUFO					= 2000;	// 블랙UFO
	public const int	EV_HI_MAYA						= 2001;	// 마야
	public const int	EV_HI_ITRANTIS					= 2002;	// 아틀란티스
	public const int	EV_HI_PARAO						= 2003;	// 피라미드
	public const int	EV_HI_GRAIL						= 2004;	// 성배
	public const int	EV_HI_TROY						= 2005;	// 트로이 목마
	public const int	EV_HI_BERMUDA					= 2006;	// 버뮤다 트라이앵글
	public const int	EV_HI_RHODES						= 2007;	// 프라하성
	public const int	EV_HI_ICARUS						= 2008;	// 이카루스의 날개
	public const int	EV_HI_SAMBA						= 2009;	// 삼바 연금술 비밀교단
	public const int	EV_HI_ZEUS						= 2010;	// 제우스의 분노
	public const int	EV_HI_ANOTHERDIMENSION			= 2011;	// 이차원
	public const int	EV_HI_WOMANOFIRON				= 2012;	// 철의 여인
	public const int	EV_HI_QUEENOFSNOW				= 2013;	// 눈의 여왕
	public const int	EV_HI_KRAKEN						= 2014;	// 크라켄
	public const int	EV_HI_MASTERPIECE					= 2015;	// 걸작
	public const int	EV_HI_LONGINUS						= 2016;	// 롱기누스

	/// <summary>
	/// 1011 is not used in this list; H_EVENTDEF.SPACETRIP_UFO holds 1011.
	/// </summary>
	public const int	EV_ST_BLACKUFO					= 1000;	// 우주여행
	public const int	EV_ST_BLACKMONDAY				= 1001;	// 검은먼데이
	public const int	EV_ST_INDUSTRIAL				= 1002;	// 산업혁명
	public const int	EV_ST_WWII						= 1003;	// 세계대전
	public const int	EV_ST_RENAISSANCE				= 1004;	// 르네상스
	public const int	EV_ST_PIRATE						= 1005;	// 대해적시대
	public const int	EV_ST_NEWWORLD					= 1006;	// 신대륙 발견
	public const int	EV_ST_SLAVE						= 1007;	// 노예해방
	public const int	EV_ST_WORLDTOUR					= 1008;	// 세계일주
	public const int	EV_ST_OILSHORK					= 1009;	// 석유쇼크
	public const int	EV_ST_ECONOMIC					= 1010;	// 서로발전
	public const int	EV_ST_FRENCHREVOLUTION			= 1012;	// 프랑스 혁명
	public const int	EV_ST_WORLDCUP					= 1013;	// 월드컵
	public const int	EV_ST_GENETICDISCOVERY			= 1014;	// 유전자 발견
	public const int	EV_ST_ARCHITECTURE				= 1015;	// 건축
	public const int	EV_ST_OLYMPIC					= 1016;	// 올림픽
	public const int	EV_ST_BUBBLE						= 1017;	// 버블
	public const int	EV_ST_CURRENCYREFORM				= 1018;	// 화폐개혁

	public const int    EV_TOLL_UP                      = 5001; //통행료 업
	public const int    EV_TOLL_DOWN                    = 5002; //통행료 다운

    /// <summary>
    /// The story IDs 2201 to 2209 sit inside the 2xxx historic range, so a range check on 2000 to
    /// 2999 treats them as historic events as well.
    /// </summary>
    public const int    EV_STORY_HI_NAPOALPS_ODD        = 2204; //홀수 눈
    public const int    EV_STORY_SPECIAL_CITY_NAPOTRAP  = 2205; //나폴레옹 프랑스 도시 제한1(보유 중단)
    public const int    EV_STORY_SPECIAL_CITY_NAPOSOLDIER = 2206;  //나폴레옹 프랑스 도시 제한2(이동 중단)
    public const int    EV_STORY_TAGET_CITY                 = 2207;    //나폴레옹 프랑스 도시 Step1
    public const int    EV_STORY_HI_VERSAILLES              = 2208;   //베르사이유 및 베르사이유 궁전 점령
    public const int    EV_STORY_IS_JOSEPHINE               = 2209;  //조세핀의 키스 카드 사용시 발동 조건

    public const int	EV_HI_CAPTIVE					= 2201;	// 포로스캔들
	public const int	EV_HI_DISEASE					= 2202;	// 질병확산
	public const int	EV_HI_SHOOT						= 2203;	// 타계의탄생
};

/// <summary>
/// These are caps on how many times or how many stacks each event may apply; the values are either
/// 5 or 10.
/// </summary>
public class H_EVENT_MAX_DEF {
	public const int	MAX_CITYMANAGEMENT				= 5;
	public const int	MAX_ALLWELFARE					= 10;
	public const int	MAX_INFLATION					= 5;
	public const int	MAX_POPULARITY					= 5;
	public const int	MAX_TAXBOMB						= 10;
	public const int MAX_RICH						= 5;
	public const int MAX_WELFARE						= 10;
};

/// <summary>
/// Type codes 1 to 11 are plain values, not bits, so one event has exactly one type.
/// </summary>
public class H_EVENT_TYPE {
	public const int	TYPE_STARTPOINT					= 1;		// 내부이벤트 > 시작지점
	public const int	TYPE_HISTORICSITE				= 2;		// 내부이벤트 > 역사적인곳
	public const int	TYPE_ISLAND						= 3;		// 내부이벤트 > 무인도
	public const int	TYPE_SPACETRAVEL				= 4;		// 내부이벤트 > 우주여행
	public const int	TYPE_SKILL_OOPART				= 5;	// 히어로
	public const int	TYPE_SKILL_HERO					= 6;	// 히어로
	public const int    TYPE_NPCHERO                    = 7;
    public const int    TYPE_STORY                      = 8;
	public const int TYPE_TOUR						= 9;
	public const int	TYPE_CORNER						= 10;
	public const int TYPE_SKILL_COSTUME	            = 11;		// 내부이벤트 > 히어로 코스튬 슬롯
};

/// <summary>
/// Several IDs collide: JOSEPHINE and MOVE_BUS are both 177, and STORY_ENCOUNTER 4001 equals
/// H_EVENT_LIST.EV_SP_UFO, so a lookup keyed only on the ID mixes them up. The 1xx IDs refer to
/// movement and trap tiles, not the 1000 to 5000 event bands.
/// </summary>
public class H_EVENTDEF {
	public const int	ISLAND_MANSOUR					= 3001;
	public const int	ISLAND_PIRATE					= 3002;
	public const int	ISLAND_TREASUREBOX				= 3003;
	public const int	HISTORIC_MAYA					= 2001;
	public const int	HISTORIC_ATLANTIS				= 2002;
	public const int	HISTORIC_PYRAMID				= 2003;
	public const int	HISTORIC_BABYLON				= 2004;
	public const int	HISTORIC_TROY					= 2005;
	public const int	HISTORIC_BERMUDA				= 2006;
	public const int	HISTORIC_PRAGUE					= 2007;
	public const int	START_BLACKMONDAY				= 1001;
	public const int	START_INDUSTRIAL_REVOLUTION		= 1002;
	public const int	START_WWII						= 1003;
	public const int	START_RENAISSANCE				= 1004;
	public const int	START_PIRATE					= 1005;
	public const int	START_TRADE_ROUTE				= 1008;
	public const int	START_HUMAN_RIGHT_MOVEMENT		= 1007;
	public const int	START_DISCOVER_NEWWORLD			= 1006;			// 히어로 별자리 정의에 잡혀 있음
	public const int	START_OIL_CRISIS				= 1009;
	public const int	START_ECONOMIC_COOPERATION		= 1010;
	public const int	MOVE_COLUMBIA					= 173;
	public const int	MOVE_QUEENELIZABETH				= 174;
	public const int	MOVE_CONCORDE					= 175;
	public const int	SPACETRIP_UFO					= 1011;
	public const int    JOSEPHINE                       = 177;
    public const int    VERSAILLES                      = 178;
    public const int TRAP_MAGNET                      = 179; 
    public const int TRAP_LOSSARMS                    = 180;    
    public const int SPECIAL_ARMS                     = 181;
    public const int MOUNTAIN_ALPS                    = 182;

	public const int    STORY_ENCOUNTER                 = 4001; //나폴레옹 마주침
	public const int    STORY_MOVEDISTANCEDROP          = 4002; //나폴레옹 거리감소

	/// <summary>
	/// HOT_AIR_BALLOON 176 sits between CONCORDE 175 and JOSEPHINE 177; keep any new 17x ID clear
	/// of the values already taken.
	/// </summary>
	public const int	HOT_AIR_BALLOON					= 176;		// 히어로 별자리 정의에 잡혀 있음
	public const int	MOVE_BUS						= 177;		// 히어로 별자리 정의에 잡혀 있음


	public const int 	TOLL_UP							= 5001;
	public const int 	TOLL_DOWN						= 5002;
};

/// <summary>
/// Trigger points are bits, so one event can fire at several moments, e.g. EF_VISIT | EF_PAY = 16 |
/// 64 = 80; EF_NONE (0) never matches an AND test.
/// </summary>
public class H_EVENTFIRE_DEF {
	public const int	EF_NONE							= 0;
	public const int	EF_CREATE						= (1 << 0);
	public const int	EF_START						= (1 << 1);
	public const int	EF_BEFORE_DICE					= (1 << 2);
	public const int	EF_DICE							= (1 << 3);
	public const int	EF_VISIT						= (1 << 4);
	public const int	EF_BATTLE						= (1 << 5);
	public const int	EF_PAY							= (1 << 6);
	public const int	EF_BUY							= (1 << 7);
	public const int	EF_TAKEOVER						= (1 << 8);
	public const int	EF_CHANCECARD					= (1 << 9);
	public const int	EF_TURNEND						= (1 << 10);
	public const int	EF_SPACESHIP					= (1 << 11);
	public const int	EF_DESTROY_BUILD				= (1 << 12);
	public const int	EF_ROB_MONEY					= (1 << 13);
};

/// <summary>
/// Expression codes run from 0 to 45 with no gaps and are grouped by mood (happy, sorrow, angry,
/// fear, frighten); SORROW_BANKRUPTCY comes last at 45, outside its sorrow group, so a mood cannot
/// be found from a numeric range.
/// </summary>
public class H_FACE {
	public const int	HAPPY_LANDMARK_BUILD		= 0;		// 랜드마크 건설할 예정일 때
	public const int	HAPPY_START_ARRIVE			= 1;		// 시작점 도착
	public const int	HAPPY_TOLLCOST_UP			= 2;		// 통행료 인상할 예정일 때
	public const int	HAPPY_SPACE_USE				= 3;		// 우주여행일 때
	public const int	HAPPY_BATTLE_WIN			= 4;		// 전투에서 승리할 예정일 때
	public const int	HAPPY_ASSET_LOAN			= 5;		// 대출할 예정일 때
	public const int	HAPPY_TOLLCOST_STEAL		= 6;		// 통행료 갈취할 예정일 때
	public const int	HAPPY_TOURISM_ARRIVE		= 7;		// 관광지 미개척지에 도착했을 때
	public const int	HAPPY_MOVECITY_ARRIVE		= 8;		// 도시이동지 미개척지에 도착했을 때
	public const int	HAPPY_SUDDEN_SPACE			= 9;		// 돌발로 우주여행당했을 때
	public const int	HAPPY_SUDDEN_BLESSING		= 10;		// 돌발로 축복받았을 때
	public const int	HAPPY_SUDDEN_GETRICH		= 11;		// 돌발로 부유층에게 당했을 때
	public const int	HAPPY_SUDDEN_CHARITY		= 12;		// 돌발로 사회공헌재단에게 당했을 때
	public const int	HAPPY_SUDDEN_FESTIVAL		= 13;		// 돌발로 대박축제일 때
	public const int	HAPPY_SUDDEN_OILSHOCK		= 14;		// 돌발로 영토확장당했을 때
	public const int	HAPPY_SUDDEN_LANDOCCUPATION		= 15;		// 돌발로 국문화당했을 때
	public const int	HAPPY_SUDDEN_WORLDCUP			= 16;		// 돌발로 세계문화유산에 등록될 때
	public const int	HAPPY_GOLDCARD_AWARD			= 17;
	public const int	SORROW_LANDMARK_ARRIVE		= 18;		// 랜드마크 도착했을 때
	public const int	SORROW_LAND_ARRIVE			= 19;		// 건물소유지 도착했을 때
	public const int	SORROW_ISRAND_ARRIVE		= 20;		// 무인도 도착했을 때
	public const int	SORROW_BATTLE_LOSE			= 21;		// 전투에서 패배할 예정일 때
	public const int	SORROW_ASSET_LACK			= 22;		// 자금부족일 때
	public const int	SORROW_SUDDEN_SECURITY		= 23;		// 돌발로 치안담당일 때
	public const int	SORROW_SUDDEN_SQUALL		= 24;		// 돌발로 병사이탈일 때
	public const int	SORROW_GOLDCARD_FINE		= 25;		// 돌발로 방화범일 때
	public const int	ANGRY_LAND_BUILD			= 26;		// 모든 건물건축할 예정일 때
	public const int	ANGRY_SPACE_USE				= 27;		// 우주여행일때
	public const int	ANGRY_ASSET_SALE			= 28;		// 매각할 예정일 때
	public const int	ANGRY_WELFARE_PAY			= 29;		// 복지비지출할 예정일 때
	public const int	ANGRY_SUDDEN_GREENBELT		= 30;		// 돌발로 현대화 당했을 때
	public const int	ANGRY_SUDDEN_HACKING		= 31;		// 돌발로 해킹일 때
	public const int	ANGRY_SUDDEN_SPEED			= 32;		// 돌발로 고속도로 구축 당했을 때
	public const int	FEAR_LAND_BUILD				= 33;		// 건물건축할 예정일 때
	public const int	FEAR_POSITION_OCCUPATION	= 34;		// 위치점령일 때 / 돌발로 독재정치당했을 때
	public const int	FEAR_TOURISM_ARRIVE			= 35;		// 관광지 도착했을 때
	public const int	FEAR_WELFARE_PAY			= 36;		// 복지비 지출할 예정일 때
	public const int	FEAR_SUDDEN_EARTHQUAKE		= 37;		// 돌발로 지진일 때
	public const int	FEAR_SUDDEN_TORNADO			= 38;		// 돌발로 강풍일 때
	public const int	FEAR_SUDDEN_LANDOCCUPATION	= 39;		// 돌발로 전쟁일 때
	public const int	FEAR_SUDDEN_PLAGUE			= 40;		// 돌발로 전염병 유행일 때
	public const int	FRIGHTEN_MOVECITY_ARRIVE	= 41;		// 미개척지에 도착했을 때
	public const int	FRIGHTEN_SUDDEN_TRADE		= 42;		// 돌발로 무역협정일 때
	public const int	FRIGHTEN_SUDDEN_SYNCHOLE	= 43;		// 돌발로 싱크홀일 때
	public const int	FRIGHTEN_SUDDEN_BLACKHOLE	= 44;		// 돌발로 블랙홀일 때

	public const int	SORROW_BANKRUPTCY			= 45;		// 파산기습
};
