public class H_KIND
{
    /// <summary>
    /// Skill effect kinds, which map one to one onto the table's skill kind column.
    /// </summary>
    public const int CHANGE_FORCED_OWNER = 1;                       // 통행료 강제 취득
    public const int FORCED_CALL = 2;                               // 강제소환
    public const int RAVIN_PROTECTION = 3;                          // 밭 보호
    public const int BUILDING_DESTRUCTION = 4;                      // 히진 이프리
    public const int CONSTRUCTION_COST_DISCOUNT = 5;                // 건설 비용 할인
    public const int GOLD_BONUS = 6;                                // 보너스 골드
    public const int TOUR_AFTER_ARRIVAL_MOVE = 7;                   // 투어 이동
    public const int MOVE_MY_CITY_LOCATION = 8;                     // 결전의 시간
    public const int ONE_FROM_THREE_MY_CITYS = 9;                   // 나의 도시 골라 한칸
    public const int RISE_TOLL_MY_CITY = 10;                        // 나의 도시 통행료 상승
    public const int DOUBLE3_POSITIONS = 11;                        // 이동 2배
    public const int DOUBLE_SALARY_GET = 12;                        // 급여 2배
    public const int CALL_AFTER_ARRIVAL_OPP = 13;                   // 도착시점에 상대 호출
    public const int CONSTRUCT_COST_RETURN_RECEIVE = 14;            // 재개발 비용 반환
    public const int CALL_LANDMARK = 15;                            // 랜드마크 건설
    public const int FREE_CONSTRUCTION = 16;                        // 재개발비 0
    public const int ISLAND_ARRIVAL_SALARY = 17;                    // 무인도 도착 급여
    public const int ONE_HERO_SKILL_USED = 18;                      // 영웅 스킬 1회 사용
    public const int OPP_CITY_AFTER_ARRIVAL_MOVE = 19;              // 도착 후 상대 도시로 이동
    public const int OPP_ARRIVAL_ADDITIONAL_TOLL = 20;              // 도착시 추가 상대 통행료 징수
    public const int TAKEOVER_DEFENSE = 21;                         // 보호하 건물
    public const int CAPITAL_DEPRIVATION = 22;                      // 자본주 강탈
    public const int CAPITAL_ACQUISITION = 23;                      // 자본주 강탈
    public const int DICE_CRITICAL_STAT = 24;                       // 주사위 크리티컬 확률 100% 스텟
    /// <summary>
    /// DICE_CRITICAL_STAT and DICE_LUCKY_STAT both hold 24, so the value alone cannot tell them
    /// apart.
    /// </summary>
    public const int DICE_LUCKY_STAT = 24;                          // 주사위 LUCKY 확률 100% 스텟
    /// <summary>
    /// Numbering carries on from 24, so DICE_DOUBLE_STAT is 25.
    /// </summary>
    public const int DICE_DOUBLE_STAT = 25;                         // 주사위 같은 눈 더블 보너스 확률 100% 스텟
    public const int IMMEDIATELY_USE = 26;                          // 즉시 사용
    public const int IMMEDIATELY_ESCAPE = 27;                       // 즉시 이탈
    public const int FIRST_TIME_DICE_MOVE_TWICE = 28;               // 첫 턴 주사위 위치 2배
    public const int FIRST_TIME_DICE_RETURN = 29;                   // 첫 턴 주사위 반환
    public const int FIRST_TIME_DICE_SALARY = 30;                   // 첫 턴 주사위 보너스
    public const int GET_ADD_SALARY = 31;                           // 매턴 수익 N만큼 인출
    public const int TOLL_EXEMPTION = 32;                           // 필드 N번 특수효과 이용료 면제
    public const int ADDITIONAL_DISCOUNT_TOLL = 33;                 // 필드 N번 특수효과 이용료 한정
    public const int DESTRUCTION_PROTECTION = 34;                   // 전설의 영웅 보호
    public const int PHASE_CHANGE_FREE_CONSTRUCTION = 35;           // N시기 재개발 무료
    public const int DICE_AGAIN = 36;                               // 주사위 다시 굴림
    public const int TRAP_INSTALLATION = 37;                        // 함정 설치
    public const int CALL_DEFENSE = 38;                             // 지역 방어
    public const int OOPARTS_ENHANCE_PROB_UP = 39;                  // 오파츠 강화 확률 업
    public const int TOUR_AFTER_BUY_TACKOVER_MOVE = 40;             // 시추지 매입후 A도시로 이동
    public const int TACKOVER_RISE_TOLL_MY_CITY = 41;               // 시추지 매입후 A도시 통행료 상승
    public const int LANDMARK_BUILD_RISE_TOLL_MY_CITY = 42;         // 랜드마크 건설후 A도시 통행료 상승
    public const int ENEMY_DEBUFF_USE_TURN = 43;                    // 적 특수효과 N턴간 무효화
    public const int IGNORE_UFO = 44;                               // UFO 무시
    public const int INCREASE_START_MONEY = 45;                     // 게임 시작시 수익 증가
    public const int NONE_DANGER = 46;                              // 재난사고 방지
    public const int PHASE_CHANGE_BUILDING_DESTRUCTION = 47;        // 특정시기 착공
    public const int CALL_ISLAND = 48;                              // 무인도 호출
    public const int TURN_START_DICE_CRITICAL = 49;                 // 턴 시작 크리티컬
    public const int TAKEOVER_ENEMY_CITY_DESTORY = 50;              // 상대도시 폭파
    public const int PHASE_CHANGE_ACTION = 51;                      // 시기 변조
    public const int DICE_SPEED_SLOW_DOWN = 52;                     // 속도 감소
    public const int LUCKY_SALARY_GET = 53;                         // 로또 보상
    public const int RAVIN_START_MONEY = 54;                        // 약탈 시작
    public const int ISLAND_AFTER_ARRIVAL_MOVE = 55;                // 무인도 이동
    public const int ISLAND_AFTER_ACTION = 56;                      // 무인도 도착후
    public const int ANGEL_AFTER_ARRIVAL_MOVE = 57;                 // 천사의 도시 1~4 도시 랜덤 이동
    public const int DEVIL_EFFECT_CHANGE = 58;                      // 인터넷 도박
    public const int EVENT_OOPARTS = 59;                            // 이벤트 오파츠

    /// <summary>
    /// This value must stay unique across the class when new kinds are added after 59.
    /// </summary>
    public const int GO_TO_FAR_CAPITAL_CHANGE = 60;                 // 재도시 개발 후 A도시 통행료 상승
}
