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
