using UnityEngine;

/// <summary>
/// One row of the challenge chapter table, holding acceleration values and the levels at which free
/// items unlock.
/// </summary>
public class CChallengeChapterInfo : CInfoBase
{
    public CChallengeChapterInfo()
    {
    }

    public int ChapterIdx { get; set; }
    /// <summary>챕터 순서</summary>
    public int ChapterOrder { get; set; }
    /// <summary>주사위 가속도</summary>
    public int DiceAcceleration { get; set; }
    /// <summary>인기도 가속도</summary>
    public int PopAcceleration { get; set; }
    /// <summary>무료 도우미 사용가능 단계</summary>
    public int ChallengeFreeCharLV { get; set; }
    /// <summary>무료 오파츠 사용가능 단계</summary>
    public int ChallengeFreeOopartsLV { get; set; }
    /// <summary>무료 영웅 사용가능 단계</summary>
    public int ChallengeFreeHeroLV { get; set; }
    /// <summary>무료 주사위 사용가능 단계</summary>
    public int ChallengeFreeDiceLV { get; set; }
    /// <summary>이상한 모험 설정 횟수</summary>
    public int ChallengeEqualGroup { get; set; }
    /// <summary>
    /// The name and description are stored as strings here, but as int string ids in the list
    /// table.
    /// </summary>
    public string ChallengeNameStr { get; set; }
    public string ChallengeDescStr { get; set; }
}
