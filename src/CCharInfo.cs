using UnityEngine;

/// <summary>
/// One row of the character table, holding string ids for the name and details.
/// </summary>
public class CCharInfo : CInfoBase
{
    public CCharInfo()
    {
    }

    /// <summary>
    /// 리소스인덱스
    /// </summary>
    public int ResIdx { get; set; }
    /// <summary>
    /// 성별 0이면 출력안함
    /// </summary>
    public int Gender { get; set; }
    /// <summary>
    /// 이름
    /// </summary>
    public int CharNameStrIdx { get; set; }
    /// <summary>
    /// 설명
    /// </summary>
    public int CharDetailStrIdx { get; set; }
}
