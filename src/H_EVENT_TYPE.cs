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
