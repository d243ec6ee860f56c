using UnityEngine;

/// <summary>
/// 튜토리얼 콘텐츠 UI
/// </summary>
public sealed class TutorialContent : MonoBehaviour
{
    /// <summary>
    /// The object whose type decides how the screen drives this step: script, action or picture.
    /// </summary>
    [SerializeField]
    private TutorialBase tutorialData;

    [SerializeField]
    private TutorialScript script;

    [SerializeField]
    private TutorialAction action;

    /// <summary>
    /// 스크립트 객체
    /// </summary>
    public TutorialScript Script { get { return script; } }

    /// <summary>
    /// 액션 객체
    /// </summary>
    public TutorialAction Action { get { return action; } }

    /// <summary>
    /// 튜토리얼 데이터
    /// </summary>
    public TutorialBase Data { get { return tutorialData; } }

    #region Properties
    /// <summary>
    /// 보이기
    /// </summary>
    public bool Visible { set { gameObject.SetActive(value); } }
    #endregion // Properties
}
