using UnityEngine;

/// <summary>
/// One row of the challenge kind table.
/// </summary>
public class CChallengeKindInfo : CInfoBase
{
    public CChallengeKindInfo()
    {
    }

    /// <summary>챌린지 유형</summary>
    public int ChallengeKindIdx { get; set; }
    /// <summary>챌린지 구분 </summary>
    public string ChallengeType { get; set; }
    /// <summary>챕터 순서</summary>
    public int ChapterOrder { get; set; }
    /// <summary>챌린지명</summary>
    public int ChallengeNameStr { get; set; }
    /// <summary>챌린지설명</summary>
    public int ChallengeDescStr { get; set; }
    /// <summary>기본 영웅인덱스</summary>
    public int BasicHeroIdx { get; set; }

}
