using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public sealed class TutorialPicture : TutorialBase
{
    [SerializeField]
    private UITexture texture;

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private TypewriterEffect typeWriter;

    private List<string> scripts = null;

    private bool finished = false;

    private int index = 0;

    public UnityAction ClickCallback;

    #region MonoBehaviour
    /// <summary>
    /// The label grows freely up to 800 pixels wide before wrapping, so the picture text keeps to
    /// one line where it can.
    /// </summary>
    private void Awake()
    {
        if(label != null)
        {
            label.overflowMethod = UILabel.Overflow.ResizeFreely;
            label.overflowWidth = 800;
        }
    }

    /// <summary>
    /// Marks the text finished once the typewriter stops; without a typewriter, only a tap sets it.
    /// </summary>
    private void Update()
    {
        if (typeWriter != null)
        {
            if (!typeWriter.isActive)
            {
                this.finished = true;
            }
        }
    }
    #endregion

    #region Function
    /// <summary>
    /// 진행 여부
    /// </summary>
    public bool IsActive { get { return !this.finished; } }
    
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

        this.finished = false;

        if (typeWriter != null)
        {
            typeWriter.ResetToBeginning();
        }
    }

    /// <summary>
    /// 다음 스크립트를 설정
    /// </summary>
    /// <returns></returns>
    private bool NextScript()
    {
        // Before SetScript, no page is shown and a tap goes straight to ClickCallback.
        if (scripts == null)
        {
            return false;
        }

        // Shows the page at index and moves forward one; false means every page has been shown.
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
        // Index is reset, so the same object can be given a new list of pages.
        index = 0;

        this.scripts = scripts;
        // The first page is shown at once, so the first tap finishes or advances it.
        NextScript();
    }
    #endregion

    /// <summary>
    /// 터치 시 발생하는 액션
    /// </summary>
    public override void OnClick()
    {
        // The first tap finishes the typing; the next shows the next page, and only after the last
        // page does it call ClickCallback.
        if (IsActive)
        {
            if (this.typeWriter != null)
            {
                typeWriter.Finish();
            }
            else
            {
                this.finished = true;
            }
        }
        else
        {
            // The finished flag is reset for the new page by SetText; it becomes true again once the
            // typewriter stops or a tap finishes it.
            if (!NextScript())
            {
                this.ClickCallback?.Invoke();
            }
        }
    }
}
