/// <summary>
/// Gold key card ids start at 10001. The range stays apart from the small-number codes elsewhere.
/// </summary>
public class H_GOLDKEY
{
    // 황금열쇠
	public const int GOLDKEY_LOTTERY = 10001;           // 복권
	public const int GOLDKEY_GO_ISLAND = 10002;         // 이동초이스
	public const int GOLDKEY_EXPRESS = 10003;           // 고속이동권
	public const int GOLDKEY_SPACE_TICKET = 10004;      // 우주행 티켓
	public const int GOLDKEY_HISTORIC_TICKET = 10005;   // 역사문화투어권 추가
	public const int GOLDKEY_SPECIAL_TICKET_0 = 10006;  // 시간선물투어권
	/// <summary>
	/// 10007 is skipped. Ids are fixed by data, so gaps must not be filled by renumbering.
	/// </summary>
	public const int GOLDKEY_SELL_HALF = 10008;         // 50% 소유권포기권
	public const int GOLDKEY_ESCAPE_TICKET = 10009;     // 해피트립(관광여행정산)
	public const int GOLDKEY_MOVE1 = 10010;             // 모험이동
	public const int GOLDKEY_MOVE2 = 10011;             // 모험이동
	public const int GOLDKEY_BIRTHDAY = 10012;          // 생일렬쇠
	public const int GOLDKEY_REPAIR_BUILDING = 10013;
	/// <summary>
	/// Per its note this card is unused, but the id still stays reserved.
	/// </summary>
	public const int GOLDKEY_DEFENCE_TICKET = 10014;    // 타지역 완벽방어 - 사용안함
	public const int GOLDKEY_CALL_FORCE = 10015;        // 랜드마크 강제소환
	public const int GOLDKEY_DEVELOP_NEW_CITY = 10016;  // 신도시 개발
	public const int GOLDKEY_DEVELOP_CITY = 10017;      // 재도시 개발
	public const int GOLDKEY_ATTACHMENT = 10018;        // 소유권강탈권 - 사용안함
    public const int GOLDKEY_DEFAULT_TOLL_TICKET = 10019;   // 통행료 세배, 랜드마크 건설 시 통행료 즉시 세배

    /// <summary>
    /// Capacity types are a separate 0-based set from the card ids above.
    /// </summary>
    public const int TYPE_CAPA_LAND = 0;
    public const int TYPE_CAPA_VBH = 1;
    public const int TYPE_CAPA_LM_READY = 2;
    public const int TYPE_CAPA_LM_COMPLITE = 3;
    public const int TYPE_CAPA_PVP_CITY = 4;
    public const int TYPE_CAPA_STORY_BUNKER = 5;
}
