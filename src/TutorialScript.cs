/*
 * Shows a list of text pages one at a time in a label driven by a typewriter. A click while the
 * typing is still running finishes it. A click after that shows the next page, and ClickCallback
 * fires only on a click made after the last page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 스크립트 튜토리얼
/// </summary>
public sealed class TutorialScript : TutorialBase
{    
    [SerializeField]
    private UILabel label;
    
    [SerializeField]
    private TypewriterEffect typeWriter;

    private List<string> scripts = null;

    private bool finished = false;

    private int index = 0;

    public UnityAction ClickCallback;

    #region MonoBehaviour
    private void Awake()
    {
        if (label != null)
        {
            // The label grows downward to fit long pages instead of clipping them.
            label.overflowMethod = UILabel.Overflow.ResizeHeight;
        }
    }
    #endregion

    #region Function
    /// <summary>
    /// 진행 여부
    /// </summary>
    public bool IsActive
    {
        get
        {
            if (this.typeWriter != null)
            {
                // With no typewriter, IsActive is false, so every click goes straight to the next
                // page.
                return this.typeWriter.isActive;
            }
            return false;
        }
    }
    
    /// <summary>
    /// 종료
    /// </summary>
    public void End()
    {
        if (typeWriter != null)
        {
            this.typeWriter.Finish();
        }
    }

    /// <summary>
    /// 텍스트를 설정
    /// </summary>
    /// <param name="text"></param>
    private void SetText(string text)
    {
        if (label != null)
        {
            label.text = text;
        }

        if (typeWriter != null)
        {
            // The typewriter is restarted after the text is set so it types the new page from its
            // first character.
            typeWriter.ResetToBeginning();
        }
    }

    /// <summary>
    /// 다음 스크립트를 설정
    /// </summary>
    /// <returns></returns>
    public bool NextScript()
    {
        if (scripts == null)
        {
            return false;
        }

        // The index is read and then incremented, so it always names the next page to show; for 3
        // pages, the fourth call returns false.
        if (scripts.Count > index)
        {
            SetText(scripts[index++]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 스크립트를 설정
    /// </summary>
    /// <param name="scripts"></param>
    public void SetScript(List<string> scripts)
    {
        // An empty list shows nothing, and the first click then fires ClickCallback.
        index = 0;

        this.scripts = scripts;
        NextScript();
    }
    #endregion

    /// <summary>
    /// 터치 시 발생하는 액션
    /// </summary>
    public override void OnClick()
    {
        if (IsActive)
        {
            if (this.typeWriter != null)
            {
                typeWriter.Finish();
            }
        }
        else
        {
            if (!NextScript())
            {
                this.ClickCallback?.Invoke();
            }
        }
    }
}
