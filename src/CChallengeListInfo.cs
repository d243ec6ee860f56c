/// <summary>
/// One row of the challenge list table. Its open and close dates are stored as strings.
/// </summary>
public class CChallengeListInfo : CInfoBase
{
    public CChallengeListInfo()
    {
    }

    /// <summary>챌린지 인덱스</summary>
    public int ChallengeIdx { get; set; }
    /// <summary>챌린지 유형</summary>
    public int ChallengeKindIdx { get; set; }
    /// <summary>챌린지 구분 </summary>
    public string ChallengeType { get; set; }
    /// <summary>챕터 순서</summary>
    public int ChapterOrder { get; set; }
    /// <summary>개방 유형 (스테미너 차감 , 주사위 획득)</summary>
    public int OpenType { get; set; }
    /// <summary>개방일</summary>
    public string OpenDate { get; set; }
    /// <summary>폐쇠일</summary>
    public string CloseDate { get; set; }
    /// <summary>챌린지명</summary>
    public int ChallengeNameStr { get; set; }
    /// <summary>챌린지설명</summary>
    public int ChallengeDescStr { get; set; }
    /// <summary>기본 영웅인덱스</summary>
    public int BasicHeroIdx { get; set; }
}
