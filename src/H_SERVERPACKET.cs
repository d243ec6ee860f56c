using UnityEngine;

// ※ 절대 수정하지 마세요(변경이 필요할때는 서버개발자에게 문의)

public class H_SERVERPACKET
{
	/// <summary>
	/// Message ids follow a visible pattern: a six-digit group code, then a last digit of 0 for a
	/// client-to-server request and 1 for a server-to-all-clients message. For example, 303050
	/// passes the turn and 303051 answers it.
	/// </summary>
	public const int GI_RES_GAMEINFO_S2AC = 301021;
	public const int GI_RES_STARTCARDINFO_S2AC = 302021;
	public const int GI_RES_RESULT_SELECTEDSTARTCARD_S2AC = 302041;

	/// <summary>
	/// Turn-pass ids 303051 and 303061 share the 3030 prefix, so the last two digits are what tell
	/// them apart. Check the whole number before giving a new id any prefix.
	/// </summary>
	public const int TC_RES_PASSTURN_S2AC = 303051;
	public const int TC_PASS_TURNRESULT_S2AC = 303061;

	public const int TSA_RES_PROGRESS_S2AC = 304011;
	public const int TSA_DICERESULT_S2AC = 304031;

	/// <summary>
	/// The land-buy (305), takeover (306) and toll (307) groups each use xx011 for the server
	/// prompt, xx020 for the player's action and xx031 for the result.
	/// </summary>
	public const int VA_RES_BUYLAND_S2AC = 305011;
	public const int VA_LANDBUY_RESULT_S2AC = 305031;

	public const int VA_RES_PAYTOLLFEE_S2AC = 307011;
	public const int VA_PAY_TOLLFEERESULT_S2AC = 307031;

	public const int VA_RES_TAKEOVER_S2AC = 306011;
	public const int VA_TAKEOVER_RESULT_S2AC = 306031;

	/// <summary>
	/// Client-to-server ids end in 0. A handler that keys on an S2AC id will never see one of
	/// these.
	/// </summary>
	public const int TC_PASSTURNACTION_C2S = 303050;

	public const int VA_TAKEOVERACTION_C2S = 306020;
	public const int VA_PAYTOLLFEEACTION_C2S = 307020;
	public const int VA_LANDBUYACTION_C2S = 305020;
	public const int TSA_DICEACTION_C2S = 304020;


	/// <summary>
	/// Ids in the 500xxx range are general game-state updates that the server pushes without any
	/// client request.
	/// </summary>
	public const int GA_REQGETMONEY_S2AC = 500011;
	public const int GA_PLAYERMOVE_S2AC = 500021;
	public const int VA_REQPAYSOCIALFUND_S2AC = 403011;
	public const int VA_PAYSOCIALFUNDACTION_C2S = 403020;
	public const int VA_PAYSOCIALFUNDRESULT_S2AC = 403031;
	public const int UPDATEGAMESTATE_S2AC = 500031;

	public const int VA_EVENTACTION_S2AC = 309011;
	public const int GA_NOTIFICATIONMESSAGE_S2AC = 401011;
	public const int GA_NOTIFICATIONSTRING_S2AC = 401013;
	public const int CA_USE_C2S = 303030;
	public const int CA_USE_S2AC = 303031;
	public const int GE_GAMERESULT_S2AC = 300071;

	// 각 이모티콘 사용
	public const int GA_EMOTICON_C2S = 500060;
	public const int GA_EMOTICON_S2AC = 500061;

	/// <summary>
	/// This id has no direction suffix in its name and ends in 1, so it is sent by the server.
	/// </summary>
	public const int GI_RECONNECTCOMPLETE = 300091;

	public const int GA_WHOPLAY_S2AC = 310001;			// 차례

	public const int GA_DANGER_ESCAPE_C2S = 310020;		// 위기 탈출 확률

	/// <summary>
	/// The target-selection flow runs as 601011 (server asks), 601020 (client picks) and 601021
	/// (result). These three only make sense in that order.
	/// </summary>
	public const int GA_SELECT_TARGET_S2AC = 601011;	// 타겟팅 시작 요청(719는 플레이어 건물선택 기능을 통합한 패킷!)
	public const int GA_SELECT_TARGET_C2S = 601020;		// 타겟팅 대상 선택
	public const int GA_SELECT_TARGETRESULT_S2AC = 601021;	// 타겟팅 결과 내보내기

	public const int VA_LANDSELL_S2AC = 308011;			// 건물, 땅 매각 요청
	public const int VA_LANDSELL_RESULT_S2AC = 308031;	// 건물, 땅 매각 결과
	public const int VA_LANDSELL_C2S = 308020;			// 건물, 땅 매각 하기

	public const int TSA_SPACETRIP_ACTION_C2S = 402020;	// 우주여행으로 강제 게임 이동
	public const int TSA_SPACETRIP_RESULT_S2AC = 402031;	// 우주여행 강제 이동 알림

	public const int TSA_PRISON_ACTION_C2S = 401020;	// 감옥탈출 시도

	/// <summary>
	/// GM cheat ids 777720/777721 sit outside the game's normal id ranges. They only matter when GM
	/// mode is on.
	/// </summary>
	public const int GM_CHEAT_S2AC = 777721;			// GM 모드시 주사위 변경 응답

	public const int GL_OUT_LOBBY_S2AC = 300081;
	/// <summary>
	/// This value is 300092 and the reconnect-complete id is 300091. The two differ only by their
	/// last digit, so they are easy to mix up.
	/// </summary>
	public const int GL_ERR_JOIN_LOBBY_S2AC = 300092;
	public const int TSA_PRISON_ACTION_S2AC				= 401031; // 감옥탈출 시도 응답

	public const int CA_CHANCECARD_BEFORE_DICE_S2AC		= 303001; // 주사위 굴리기 전 돌발카드 있을시 보냄
	public const int CA_CHANCECARD_AFTER_VISIT_S2AC		= 303002; // 주사위 굴린 후(돌발카드 도착 후) 돌발카드 있을시 보냄
	public const int GM_CHEAT_C2S						= 777720;		// GM 모드시 주사위 변경
	public const int GA_SELECT_LANDINFO_C2S				= 310030;
	/// <summary>
	/// The S2C suffix here, where other ids use S2AC, suggests the reply goes only to the
	/// requester. The shown code does not confirm this.
	/// </summary>
	public const int GA_SELECT_LANDINFO_S2C				= 310031;
	public const int GA_AUTO_PLAY_S2AC					= 310011;
	// 게임이벤트 변경
	public const int UPDATEGAMEEVENT_S2AC 				= 310041; // 생산건물 수입 GetGoods
	public const int GL_EXIT_LOBBY_C2S 					= 300110;
	public const int GL_EXIT_LOBBY_S2C 					= 300111;

	// 추가; 결투 (2014.09.30)
	public const int BA_USER_S2AC						= 410011;
	public const int BA_USER_C2S						= 410010;
	public const int BA_USER_RESULT_S2AC				= 410021;

	// 추가; 결투 (2014.09.30)
	public const int BA_LANDMARK_S2AC					= 410111;
	public const int BA_LANDMARK_C2S					= 410110;
	public const int BA_LANDMARK_RESULT_S2AC			= 410121;

	/// <summary>
	/// Hero ids use the 80xxxx range. The leading digits separate appear (801), disappear (802),
	/// transform (803), land change (804) and skill (805).
	/// </summary>
	public const int GA_APPEARHERO_S2AC					= 801011;	// 영웅생성(등장)
	public const int GA_DISAPPEARHERO_S2AC				= 802011;	// 영웅소멸(퇴장)
	public const int VA_CHARCHANGE_S2AC					= 803011;	// 캐릭터 변신(개별 보상)
	public const int GA_LANDCHANGE_S2AC					= 804011;	// 역사 지점 도착
	public const int GA_SKILL_ACTION_S2AC				= 805011;	// 스킬(영웅카드) 사용

	public const int GA_REQLANDTOLL_C2S					= 310060;	// 건물 정보 요청
	public const int GA_REQLANDTOLL_S2C					= 310061;	// 건물 정보 응답

	public const int GA_ADDHERO_S2AC					= 802111;	// 돌발 카드(영웅)
	public const int GA_UPDATEHEROESINFO_S2C			= 801021;	// 영웅 정보 업데이트

	/// <summary>
	/// Block-object ids step by 10 within 8061xx: add 101, act 111, remove 121, full sync 131.
	/// Player objects continue the same sequence at 141 through 171.
	/// </summary>
	public const int GA_ADDBLOCKOBJECT_S2AC				= 806101;	// 블록오브젝트(공간에 보이는) 추가 [덧셈]
	public const int GA_ACTBLOCKOBJECT_S2AC				= 806111;	// 블록오브젝트(공간에 보이는) 사용 [곱셈]
	public const int GA_REMOVEBLOCKOBJECT_S2AC			= 806121;	// 블록오브젝트(공간에 보이는) 누적효과 제거 [([덧셈]:무시)  [곱셈] : 무시, 차이(-)값은 적용안됨] 건물을 모두 매각한 경우
	public const int GA_ALLBLOCKOBJECT_S2A				= 806131;	// 블록오브젝트 정보 업데이트

	public const int GA_ADDPLAYEROBJECT_S2AC			= 806141;	// 플레이어오브젝트(공간에 보이는) 추가 [덧셈]
	public const int GA_ACTPLAYEROBJECT_S2AC			= 806151;	// 플레이어오브젝트(공간에 보이는) 사용 [곱셈]
	public const int GA_REMOVEPLAYEROBJECT_S2AC			= 806161;	// 플레이어오브젝트(공간에 보이는) 누적효과 제거 [덧셈 : 무시, 차이(-)값은 적용안됨] 건물을 모두 매각한 경우
	public const int GA_ALLPLAYEROBJECT_S2A				= 806171;	// 플레이어오브젝트 정보 업데이트

	public const int GA_MESSAGE_S2C						= 810001;

	// 인게임 메세지
	public const int GA_INGAME_MESSAGE_S2AC				= 820001;

	// 액션 type 종류
	public const int ACTION_TYPE_DICE					= 0;
	public const int ACTION_TYPE_PRISON					= 1;
	public const int ACTION_TYPE_SPACESHIP				= 2;
	public const int ACTION_TYPE_PASSTURN				= 3;

	// 건물 종류
	public const int BUILDING_TYPE_LAND					= 0;	// 땅
	public const int BUILDING_TYPE_VILLA				= 1;	// 별장
	public const int BUILDING_TYPE_BUILDING				= 2;	// 빌딩
	public const int BUILDING_TYPE_HOTEL				= 3;	// 호텔
	public const int BUILDING_TYPE_LANDMARK_READY		= 4;	// 랜드마크(완공예정)
	public const int BUILDING_TYPE_LANDMARK				= 5;	// 랜드마크(완공)

	// 이동 종류
	public const int WITH_STEP_TELEPORT					= 0;	// 텔레포트
	public const int WITH_STEP_WALK						= 1;	// 걷기
	public const int WITH_STEP_EXPRESS_WAY				= 2;	// 정기노선/ 시외버스
	public const int WITH_STEP_BACK_WALK				= 3;	// 뒷걸음질
	public const int WITH_STEP_BACK_UFO					= 4;	// 미니UFO
	public const int WITH_STEP_JUMP						= 5;	// 카드 점프

	// 지정된 탈것
	public const int WITH_VEHICLE_NORMAL				= 0;	// 신밧드의 무한궤도(일반)
	public const int WITH_VEHICLE_COLOMBIA				= 1;	// 산타마리아호
	public const int WITH_VEHICLE_ELIZABETH				= 2;	// 엘리자베스호
	public const int WITH_VEHICLE_CONCORD				= 3;	// 콩코드호
	public const int WITH_VEHICLE_BUS					= 4;	// 일반 시외버스
	public const int WITH_VEHICLE_SANTAMARIA			= 5;	// 니냐
	public const int WITH_VEHICLE_PINTA					= 6;	// 핀타
	public const int WITH_VEHICLE_BALLOON				= 7;	// 열기구

	// 물가 타입
	// 요금컬럼 추가(영웅 스킬 쿨타임을 위한 변경)
	public const int PRICE_TYPE_PAY_TOLL				= 0;	// 통행료
	public const int PRICE_TYPE_SOCIAL_FUND				= 1;	// 사회복지기금
	public const int PRICE_TYPE_SALARY					= 2;	// 급여
	public const int PRICE_TYPE_PRISON					= 3;	// 감옥
	public const int PRICE_TYPE_TAKEOVER				= 4;	// 인수
	public const int PRICE_TYPE_LAND_BUY				= 5;	// 토지 매입
	public const int PRICE_TYPE_LAND_SELL				= 6;	// 토지 매각
	public const int PRICE_TYPE_GOLD_KEY				= 7;	// GoldKey 카드 보상
	public const int PRICE_TYPE_CHANCE_CARD				= 8;	// ChanceCard 카드 보상

	// 시작 action 종류
	public const int START_ACTION_TYPE_DICE				= 0;	// 진행(주사위 굴림)
	public const int START_ACTION_TYPE_PAY				= 1;	// 비용 지불
	public const int START_ACTION_TYPE_COUNT_OF_FREEPASS	= 2;	// 무임승차 횟수

	// 타겟팅 유저 종류
	public const int TARGET_TYPE_NONE = 0;	// TARGET_TYPE_NONE:0 - 해당 없음
	public const int TARGET_TYPE_USER = 1;	// TARGET_TYPE_USER:1 - 다른 유저 - 타겟팅 값은 UserIdx(0 ~ ...)
	public const int TARGET_TYPE_SOCIAL_FUND = 2;	// TARGET_TYPE_SOCIAL_FUND:2 - 사회복지기금
	public const int TARGET_TYPE_PRISON = 3;	// TARGET_TYPE_PRISON:3 - 감옥


	/// <summary>
	/// Sell-state values are bit flags and can be combined with OR. For example, a bankrupt
	/// auto-sale is 0x02 | 0x08 = 0x0A, so test each flag with &amp; and not with ==.
	/// </summary>
	public const int SELL_STATE_BIT_LOAN		= 0x00000001;	// 파산 이유 (매각은 제외)
	public const int SELL_STATE_BIT_BANKRUPT	= 0x00000002;
	public const int SELL_STATE_BIT_SELL		= 0x00000004;	// 매각
	public const int SELL_STATE_BIT_AUTO_SELL	= 0x00000008;	// 자동 매각 여부

	/// <summary>
	/// EVENT_TYPE_GOLD_KEY and EVENT_TYPE_CHANCE_CARD use 0 and 1, and the board EVENT_TYPE_*
	/// values further down start again at 1. Those two sets share a prefix but they are separate
	/// code spaces.
	/// </summary>
	public const int EVENT_TYPE_GOLD_KEY	= 0;
	public const int EVENT_TYPE_CHANCE_CARD	= 1;

	public const int SELECT_TYPE_LAND	= 0;
	public const int SELECT_TYPE_USER	= 1;
	public const int SELECT_TYPE_HERO	= 2;

	public const int NOTIFICATION_TYPE_ERROR		= 0;
	public const int NOTIFICATION_TYPE_NOTICE		= 1;	// 추후 사이트에서 파일을 다운 받는 경우로...
	public const int NOTIFICATION_TYPE_GOLD_KEY		= 2;
	public const int NOTIFICATION_TYPE_CHANCE_CARD	= 3;
	public const int NOTIFICATION_TYPE_GM			= 4;
	// 아이콘에 대한 다양화는 최대한 자제...

	public const int NOTIFICATION_TYPE_SIMPLE_MESSAGE = 100;
	public const int NOTIFICATION_TYPE_CHAR_BALLON = 101;
	public const int NOTIFICATION_TYPE_ICON_BALLON = 102;	// 아이콘에 대한 다양화는 최대한 자제...
	public const int NOTIFICATION_TYPE_COMMON_POPUP = 103;

	public const int EFFECT_TYPE_OWNER	= 0;	// 효과 주체의 정의 - 각 그룹당 발생하는 수는 다른 경우도 있음[건물(빌딩)당 1개 발생 / 영웅당 1개 발생]
	public const int EFFECT_TYPE_CHILD	= 1;	// 효과의 대상 - 각 그룹당 발생하는 수는 다른 경우도 있음[건물이 가지는 버프(1, n), 영웅이 가지는 버프(1, n), 유저가 가지는 버프(1, 6)]

	public const int OBJECT_TYPE_USER	= 0;
	public const int OBJECT_TYPE_LAND	= 1;
	public const int OBJECT_TYPE_ROOM	= 2;

	/// <summary>
	/// Battle type, mode and hand selections all start at 1, so 0 does not stand for any valid
	/// choice.
	/// </summary>
	public const int BATTLE_TYPE_USER		= 1;
	public const int BATTLE_TYPE_LANDMARK	= 2;

	public const int BATTLE_MODE_R_P_S	= 1;	// 가위 바위 보

	public const int BATTLE_SELECT_SCISSORS	= 1;
	public const int BATTLE_SELECT_ROCK		= 2;
	public const int BATTLE_SELECT_PAPER	= 3;

	/// <summary>
	/// Error codes 0..5 are a separate space from the 9xx server message codes further down.
	/// </summary>
	public const int ER_GAME_UNKNOWN			= 0;	// 알 수 없는 오류
	public const int ER_GAME_NO_ROOM			= 1;	// 접속 실패
	public const int ER_GAME_NO_USER			= 2;	// 사용자 오류
	public const int ER_GAME_USE_USER			= 3;	// 사용자 중복
	public const int ER_GAME_MIS_UNSEND_PACKET	= 4;	// 패킷 강제 종료
	public const int ER_GAME_TIMEOUT			= 5;	// ??? 패킷 강제 종료

	#region effect resource
	// 상승/하강 1순위
	public const int EFFECT_ID_MONEY_UP			= 101;	// addgold
	public const int EFFECT_ID_MONEY_DOWN		= 102;	// subgold
	public const int EFFECT_ID_TOLL_UP			= 103;	// Add Toll
	public const int EFFECT_ID_TOLL_DOWN		= 104;	// Sub Toll
	public const int EFFECT_ID_GET_MONEY		= 105;	// Get Gold

	// 상승/하강 2순위
	public const int EFFECT_ID_WALL				= 106;	// Disable_Step
	public const int EFFECT_ID_HURDLE			= 107;	// Perpend_Step
	public const int EFFECT_ID_TEAM				= 108;
	public const int EFFECT_ID_BUILD_UP			= 109;	// 건물 상승
	public const int EFFECT_ID_BUILD_DOWN		= 110;	// 건물 하강
	public const int EFFECT_ID_ENCOUNTER		= 111;	// 인연 상승
	public const int EFFECT_ID_DYNAMITE			= 112;	// 폭탄주 상승/하강

	public const int EFFECT_KIND_SALARY			= 10;	// 급여
	public const int EFFECT_KIND_TOUR			= 11;	// 지역명
	public const int EFFECT_KIND_LINE_COLOR		= 12;	// 지역 라인
	public const int EFFECT_KIND_PHASE			= 13;	// 페이츠
	public const int EFFECT_KIND_MONEY			= 14;	// 부도
	public const int EFFECT_KIND_SKILL			= 15;	// 영웅스킬
	public const int EFFECT_KIND_ROB			= 16;	// 나포
	public const int EFFECT_KIND_KNOCK_BACK		= 17;	// 넉백
	public const int EFFECT_KIND_BUILD			= 18;	// 건물(수입) - 건물 옆에 보여지는 발광후

	//버프 - 주인이 있는 버프(유저)
	public const int BUF_USER_DICE				= 51;	// 결과주사위
	public const int BUF_USER_TAX				= 52;	// 세금
	public const int BUF_USER_HERO				= 53;	// 영웅(스킬 사용중 상태 또는 이벤트 카드에 의한)
	public const int BUF_USER_ICE				= 54;	// 빙결

	//버프 - 블럭(건물일때만)
	public const int BUF_BLOCK_TOLL_UP			= 61;	// 통행료 상승
	public const int BUF_BLOCK_TOLL_DOWN		= 62;	// 통행료 하강
	public const int BUF_BLOCK_SHIELD			= 63;	// 쉴드(보호막)
	public const int BUF_BLOCK_DYNAMITE			= 64;	// 폭탄주

	/// <summary>
	/// Board event types 1..9 are fixed spaces. Values from 101 up are events that attach to a user
	/// or a block.
	/// </summary>
	public const int EVENT_TYPE_STARTPOINT		= 1;	// 출발지
	public const int EVENT_TYPE_HISTORICSITE	= 2;	// 유적지
	public const int EVENT_TYPE_ISLAND			= 3;	// 무인도
	public const int EVENT_TYPE_SPACETRAVEL		= 4;	// 우주여행
	public const int EVENT_TYPE_SKILL_OOPART	= 5;	// 봉인된 유물
	public const int EVENT_TYPE_SKILL_HERO		= 6;	// 뽑힌 영웅
	public const int EVENT_TYPE_NPCHERO			= 7;	// NPC 영웅(미리가짐)
	public const int EVENT_TYPE_STORY			= 8;	// 신화/ 민담
	public const int EVENT_TYPE_TEAM			= 9;	// 돼지고기(한돈) - 넓은 범위 통행료 100%상승
	public const int EVENT_TYPE_ATTACH_USER		= 101;	// 루팡(해당유저 카드 뽑음)
	public const int EVENT_TYPE_ATTACH_BLOCK	= 102;	// 거지(해당블럭 카드 뽑음)
	public const int EVENT_TYPE_HERO_ATTATCH_USER	= 103;	// 새로운 영웅(해당유저 카드 뽑음)
	public const int EVENT_TYPE_HERO_ATTATCH_BLOCK	= 104;	// 새로운 영웅(해당블럭 카드 뽑음)

	public const int HERO_ADDTYPE_NPC_APPEAR			= 0;	// NPC 영웅의 등장(턴 시작)
	public const int HERO_ADDTYPE_RESTORE				= 1;	// 해당 턴에서 영웅 능력을 한번 사용하고 다시 회복됨

	public const int GOLDKEY_OPEN	= 1;
	public const int GOLDKEY_USE	= 2;
	public const int GOLDKEY_UNUSE	= 3;
	public const int GOLDKEY_CHANGE	= 4;
	public const int GOLDKEY_STARTITEM	= 5;
	#endregion

	#region ServerType
	// Server Type
	public const int SERVER_TYPE_PARM		= 0;	// 파라메터 서버
	public const int SERVER_TYPE_LOBBY		= 1;	// 로비 서버
	public const int SERVER_TYPE_GAME		= 2;	// 게임 서버

	public const int SERVER_GROUP_PVP				= 1;
	public const int SERVER_GROUP_STORY				= 2;
	public const int SERVER_GROUP_CHALLENGE			= 3;
	public const int SERVER_GROUP_FRIENDLY			= 4;
	public const int SERVER_GROUP_WEBSOCKET			= 5;
	public const int SERVER_GROUP_POLICY_SERVICE	= 6;
	public const int SERVER_GROUP_POLICY_PERSON		= 7;
	public const int SERVER_GROUP_CONTACT			= 8;

	public const int DICE_TYPE_DANGER				= 1;
	public const int DICE_TYPE_NORMAL				= 2;

	/// <summary>
	/// Dice action states rise with the danger gauge, from 0 (none) to 3 (critical). Any comparison
	/// by order depends on this sequence.
	/// </summary>
	public const int DICE_ACTION_STATE_NONE			= 0;	// 아무일 안함(기본)
	public const int DICE_ACTION_STATE_LUCKY		= 1;	// 에너지가 아직 100% 아님
	public const int DICE_ACTION_STATE_DANGER		= 2;	// 에너지가 100% 이지만 아직 위기아님
	public const int DICE_ACTION_STATE_CRITICAL		= 3;	// 에너지가 100%이고 위기가능성 높음
	#endregion

	#region Notification Resource
	/// <summary>
	/// MAILICON_SOCIAL is 99 rather than 7, which leaves a gap for more icons.
	/// </summary>
	public const int MAILICON_ADMIN				= 0;	// 관리자
	public const int MAILICON_PVP				= 1;	// PVP
	public const int MAILICON_CHALLENGE			= 2;	// 도장깨기
	public const int MAILICON_SHOP				= 3;	// 상점
	public const int MAILICON_MISSION			= 4;	// 미션
	public const int MAILICON_ACHIEVEMENTS		= 5;	// 성과
	public const int MAILICON_ATTENDANCE		= 6;	// 출석
	public const int MAILICON_SOCIAL			= 99;	// 소셜 게임
	#endregion

	#region User Goods
	public const int USER_GOODS_HERO		= 90;	// 영웅
	public const int USER_GOODS_GOLDKEY		= 91;	// 황금열쇠
	public const int USER_GOODS_MONEY		= 92;	// 보너스금액
	#endregion

	#region Server Msg
	/// <summary>
	/// Server message codes 901..911 refer to in-game reasons an action was refused.
	/// </summary>
	public const int SVR_MSG_IMPOSSIBLE_BUILDING 	= 901;	// 고립된 지역에 건물을 건설하려함
	public const int SVR_MSG_NOTACQUISITION			= 902;	// 구입 불가능
	public const int SVR_MSG_NOTAVAILABLE			= 903;	// 사용 불가능
	public const int SVR_MSG_NONE_CITY 				= 904; 	// 건설할 도시가 없습니다.
	public const int SVR_MSG_NONE_TOUR 				= 905;	// 건설할 관광지가 없습니다.
	public const int SVR_MSG_NONE_PLAYER 			= 906;	// 건설할 플레이어가 없습니다.
	public const int SVR_MSG_NONE_SKILL 			= 907;	// 스킬 대상이 없습니다.
	public const int SVR_MSG_WAR_BUILDING 			= 908;	// 점령이 불가능 합니다. - 건물이 있어서 설치가 안됨
	public const int SVR_MSG_WAR_KEYPOINT_TAKE 		= 909;	// 점령이 불가능 합니다. - 건물적용시 다른 행성에 주둔해야함
	public const int SVR_MSG_USE_MOVE_ODD			= 910;	// 홀수 행성으로만 이동 가능합니다.
	public const int SVR_MSG_USE_MOVE_EVEN			= 911;	// 짝수 행성으로만 이동 가능합니다.
	#endregion

	#region MailType
	/// <summary>
	/// Pay types start at 301, clear of the other small code ranges in this class.
	/// </summary>
	public const int PAYTYPE_COMMON		= 301;		// General
	public const int PAYTYPE_SALARY		= 302;		// Salary
	public const int PAYTYPE_TOLL		= 303;		// Fee
	public const int PAYTYPE_BUY		= 304;		// Buy Building
	public const int PAYTYPE_BUILD		= 305;		// Build Building
	public const int PAYTYPE_TAKEOVER	= 306; 		// PayTo Takeover
	public const int PAYTYPE_SELL		= 307; 		// Sell Building(매각)
	public const int PAYTYPE_BONUS		= 308; 		// Bonus
	public const int PAYTYPE_USEPAY		= 309;		// Use UseCard
	public const int PAYTYPE_ESCAPE		= 310;		// Escape
	public const int PAYTYPE_GK_LOTERY	= 311;		// 황금열쇠-로터리(복권)
	public const int PAYTYPE_GK_REPAIR	= 312;		// 황금열쇠-수리비
	public const int PAYTYPE_GK_PRIZE	= 313;		// 황금열쇠-상금
	public const int PAYTYPE_HERO		= 314;		// 영웅카드관련
	public const int PAYTYPE_OPARTS		= 315;		// 오파츠카드관련
	public const int PAYTYPE_START		= 316;		// 시작지점관련
	public const int PAYTYPE_HISTORIC	= 317;		// 유적지관련
	public const int PAYTYPE_ISLAND		= 318;		// 무인도관련
	public const int PAYTYPE_TEAM		= 319;		// 신화관련 : 돼지보기
	public const int PAYTYPE_HERO_SUMMON	= 320;	// 영웅소환 : 영웅카드(newhero) - 닌자학교,엠프(소환)
	#endregion

	#region ShowPosition
	/// <summary>
	/// Show mode decides whether a result is sent all at once or stepped out in stages.
	/// </summary>
	public const int SHOW_DIRECT	= 0;		// 직접 보내기
	public const int SHOW_STEP		= 1;		// 스텝으로 단계 보내기
	#endregion
}
