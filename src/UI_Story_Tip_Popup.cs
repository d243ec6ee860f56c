/*
 * Pooled story-mode tip popup showing the stage title, turn limit, win condition and tip text.
 * Start fills the labels from the stage tables, and OnEnable plays the open animation each time
 * the object is enabled. isPlaying and AllowBackKey block closing until an animation ends. Closing
 * plays the close animation, then Finished runs the close callback once, recycles the object and
 * re-enables the back key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;

public sealed class UI_Story_Tip_Popup : ViewController
{
	public UILabel m_Condition;
	public UILabel m_ChapterTitle;
	public UILabel m_WinCondition;
	public UILabel m_LoseCondition;

    public UnityEngine.Animation aniOpenClose;

    private bool isPlaying = false;

    const string ANI_NAME_OPEN  = "ui_story_tip_popup_open";
    const string ANI_NAME_CLOSE = "ui_story_tip_popup_close";

    public UnityAction CloseCallback;

    [SerializeField] UISprite[] decoLine = null;

    void Awake()
	{
		AllowBackKey = false;
	}

    void Start()
    {
        CSettingInfo stageSettingInfo = SingletonGO<TableMGR>.Instance.StageSettingInfoData.FindFromInfo(SingletonGO<AppMGR>.Instance.SettingInfo);
        CStoryModeInfo sInfo = SingletonGO<TableMGR>.Instance.GetStoryModeInfoByStageId(SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX);

        m_ChapterTitle.text  = sInfo.StageOrder.ToString() + "." + SingletonGO<StrMGR>.Instance.GetString(sInfo.StageNameStrIdx);
        m_Condition.text     = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI,215), stageSettingInfo.LimitOfTurns);
        m_WinCondition.text  = string.Format(SingletonGO<StrMGR>.Instance.GetString(sInfo.WinTx), stageSettingInfo.LimitOfTurns);
        m_LoseCondition.text = SingletonGO<StrMGR>.Instance.GetString(sInfo.TipTx);

        // For any language other than index 0, the decoration lines are narrowed to width 80.
        if (AppSettings.Instance.CurrentLanguage != 0)
        {
            for (int i = 0; i < decoLine.Length; i++)
            {
                decoLine[i].width = 80;
            }
        }
    }

    void OnEnable()
    {
        StartCoroutine(coOnStart());
    }

    private IEnumerator coOnStart()
    {
        if (aniOpenClose != null)
        {
            isPlaying = true;

            AllowBackKey = false;
            aniOpenClose.Play(ANI_NAME_OPEN);
            // Waits only for the open clip, and the back key stays disabled until that clip
            // finishes.
            yield return new WaitUntil(() => { return !aniOpenClose.IsPlaying(ANI_NAME_OPEN); });
            AllowBackKey = true;
            isPlaying = false;
        }
    }

    public void OnCancelClick()
    {
        BackButton();
    }

    protected override void BackButton()
    {
        if (isPlaying) return;
        StartCoroutine(coOnClose());
    }

    private void Finished()
    {
        if (CloseCallback != null) CloseCallback();
        // Cleared after the call so a reused pooled instance does not fire an earlier caller's
        // callback.
        CloseCallback = null;

        InGamePoolManager.Recycle(this.gameObject);

        isPlaying = false;
        AllowBackKey = true;
    }

    private IEnumerator coOnClose()
    {
        if (aniOpenClose != null)
        {
            isPlaying = true;
            AllowBackKey = false;
            aniOpenClose.Play(ANI_NAME_CLOSE);
            // Waits for any clip on the Animation to stop, not just the close clip. Without an
            // Animation component, Finished runs at once.
            yield return new WaitUntil(() => { return !aniOpenClose.isPlaying; });

        }
        Finished();
    }
}
