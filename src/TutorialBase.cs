using UnityEngine;

/// <summary>
/// 튜토리얼 뷰의 객체의 기반이 되는 클래스
/// </summary>
public abstract class TutorialBase : MonoBehaviour
{
    /// <summary>
    /// Called by the view for a tap on this tutorial object.
    /// </summary>
    public abstract void OnClick();
}
