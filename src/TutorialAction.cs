using UnityEngine.Events;

/// <summary>
/// 튜토리얼 클릭 액션
/// </summary>
public class TutorialAction : TutorialBase
{
    /// <summary>
    /// Set by the screen that owns this step; a null callback makes a tap do nothing.
    /// </summary>
    public UnityAction ClickCallback;

    /// <summary>
    /// 터치 시 발생하는 액션
    /// </summary>
    public override void OnClick()
    {
        this.ClickCallback?.Invoke();
    }
}
