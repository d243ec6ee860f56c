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
