using UnityEngine;

/// <summary>
/// Card row with activation settings, mana cost and wait turns.
/// </summary>
public class CCHNCardInfo : CCardInfo
{
    /// <summary>
    /// 발동시간
    /// </summary>
    public int ActivateTime { get; set; }
    /// <summary>
    /// 발동타입
    /// </summary>
    public int ActivateLand { get; set; }
    /// <summary>
    /// 발동확률
    /// </summary>
    public int ActiveRatio { get; set; }
    /// <summary>
    /// 행동력
    /// </summary>
    public int NeedMana { get; set; }
    /// <summary>
    /// 대기턴
    /// </summary>
    public int WaitTurn { get; set; }
    public string ImageName { get; set; }
    /// <summary>
    /// 알림 장면타입
    /// </summary>
    public int Notice { get; set; }

    public int CharacterPop { get; set; }
}
