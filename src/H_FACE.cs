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
