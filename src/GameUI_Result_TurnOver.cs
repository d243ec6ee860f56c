/*
 * Turn-over result panel: shows a formatted info string and, on confirm, sends a stage item
 * request with item 9002 for the current chapter and stage. It destroys itself from AddTurnOk or
 * the stage-end callback.
 */
using System.Collections;
using UnityEngine;

public class GameUI_Result_TurnOver : GameUIParent
{
    public GameObject GO_Panel;

    public UILabel m_UIInfo;
    public UIButton m_UIConfirm;
    public UIButton m_UICancel;

    private const int CLEAR = 1;
    private const int NOT_CLEAR = 0;

    private void Start()
    {
        // String 358 is formatted with 1 and 5 as its two arguments.
        m_UIInfo.text   = string.Format(SingletonGO<StrMGR>.Instance.GetString(358), 1, 5);
    }

    public void onClickConfirm()
    {
        WebRequest.UseStageItem(SingletonGO<AppMGR>.Instance.ModeInfo.ChapterIDX, SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX, 9002, ResponseUseStageItem);
    }

    private void ResponseUseStageItem(WebResponse.ResponseData response)
    {
    }

    public void AddTurnOk()
    {
        Destroy(gameObject);
    }

    public void OnClickCancel()
    {
    }

    private void RequestStageEndCallBack(IDictionary json)
    {
        Destroy(gameObject);
    }
}
