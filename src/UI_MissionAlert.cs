/*
 * Queues mission alerts and plays them one at a time as a slide-in banner. ShowMissionAlert
 * appends to infoList and starts the routine only when none is running. Each run picks the daily
 * or event panel for the head entry, fills it through MissionAlertUI.SetUI, then tweens
 * tweenRootTr in, holds it, and tweens it out. OnTweenComplete drops the head entry and starts the
 * next run while entries remain, so coMissonAlertRoutine stays non-null for the whole chain. Init
 * must run before ShowMissionAlert because it creates infoList.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

public class UI_MissionAlert : ViewController
{
    /// <summary>
    /// Data for one alert. MissionType is compared against the MissionType enum and State against
    /// MissionState.
    /// </summary>
    public class MissonAlertInfo
    {
        public int MissionIdx { get; set; }
        public int MissionType { get; set; }
        public int CurrentCnt { get; set; }
        public int State { get; set; }
    }

    /// <summary>
    /// Serialized group of widgets for one banner variant, wired in the inspector as the daily,
    /// weekly and event panels.
    /// </summary>
    [System.Serializable]
    public class MissionAlertUI
    {
        public GameObject rootObj;
        public UISprite bg;
        public UISprite completeToggle;
        public UILabel missionType;
        public UILabel missionInfo;
        public UILabel progress;

        /// <summary>
        /// Looks up the quest row and fills the widgets. Returns false and leaves the panel
        /// untouched when the resolved index is not positive.
        /// </summary>
        public bool SetUI(MissonAlertInfo info)
        {
            bool result = false;

            int id = 0, stringId = 0, missionCount = 0;
            // Day uses the daily quest table. Every other type, including event, is resolved
            // through the tutorial quest table.
            if (info.MissionType == (byte)MissionType.Day)
            {
                var dailyQuestInfo = SingletonGO<TableMGR>.Instance.DailyQuestInfoData.FindFromQuestIndex(info.MissionIdx);
                id = dailyQuestInfo.QuestIdx;
                stringId = dailyQuestInfo.QuestScript;
                missionCount = dailyQuestInfo.QuestCnt;
            }
            else
            {
                var tutorialQuestInfo = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(info.MissionIdx);
                id = tutorialQuestInfo.TutorialIdx;
                stringId = tutorialQuestInfo.QuestScript;
                missionCount = tutorialQuestInfo.QuestCnt;
            }

            // A non-positive id means the lookup gave no usable row, so the caller gets false and
            // skips this alert.
            result = (id > 0);
            if (result)
            {
                bool isComplete = (info.State == (int)MissionState.Complete);
                rootObj.SetActive(true);
                bg.spriteName = GetBG(isComplete, info.MissionType);
                missionType.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 189);
                // Line breaks are replaced with spaces so the mission text stays on one line in
                // the banner.
                var strMissionInfo = SingletonGO<StrMGR>.Instance.GetString(stringId).Replace("\n", " ");
                missionInfo.text = string.Format("{0}", strMissionInfo);
                // For CurrentCnt 2 and a quest count of 5 this reads "(2/5)".
                progress.text = string.Format("({0}/{1})", info.CurrentCnt, missionCount);
                missionInfo.color = GetInfoTxtColor(isComplete);
                completeToggle.gameObject.SetActive(isComplete);
            }

            return result;
        }

        /// <summary>
        /// Picks the background sprite by type and completion. Types other than Day and Event get
        /// an empty sprite name.
        /// </summary>
        private string GetBG(bool isComplete, int missionType)
        {
            string _bg = string.Empty;

            switch ((MissionType)missionType)
            {
                case MissionType.Day:
                    _bg = isComplete ? BG_DAILY_COMPLETE : BG_DAILY_ING;
                    break;
                case MissionType.Event:
                    _bg = isComplete ? BG_EVENT_COMPLETE : BG_EVENT_ING;
                    break;
            }

            return _bg;
        }

        /// <summary>
        /// Completed missions get a light text tint and unfinished ones a dark tint.
        /// </summary>
        private Color32 GetInfoTxtColor(bool isComplete)
        {
            Color32 result = Color.white;

            if (isComplete)
            {
                result = new Color32(255, 235, 70, 255);
            }
            else
            {
                result = new Color32(53, 2, 21, 255);
            }

            return result;
        }
    }


    /// <summary>
    /// Local X positions of tweenRootTr: the banner slides from X_STARTPOS to X_TWEEN_DEST, then
    /// back.
    /// </summary>
    private const float X_TWEEN_DEST = -438;
    private const float X_STARTPOS = -840f;

    #region SprName
    private const string BG_DAILY_ING = "img_alert_missionday_ing_bg";
    private const string BG_DAILY_COMPLETE = "img_alert_missionday_finish_bg";    
    private const string BG_WEEKLY_ING = "img_alert_missionweek_ing_bg";
    private const string BG_WEEKLY_COMPLETE = "img_alert_missionweek_finish_bg";
    private const string BG_EVENT_ING = "img_alert_missionevent_ing_bg";
    private const string BG_EVENT_COMPLETE = "img_alert_missionevent_finish_bg";
    #endregion

    public Transform tweenRootTr;
    public MissionAlertUI dailyMission;
    public MissionAlertUI weeklyMission;
    public MissionAlertUI eventMission;

    /// <summary>
    /// Pending alerts. Index 0 is the one showing or about to show.
    /// </summary>
    private List<MissonAlertInfo> infoList;
    /// <summary>
    /// Non-null while an alert chain is running. ShowMissionAlert checks it to avoid starting a
    /// second chain.
    /// </summary>
    private IEnumerator coMissonAlertRoutine;
    private Color32 INFOTXT_COLOR_ING = new Color32(53, 2, 21, 255);
    private Color32 INFOTXT_COLOR_Fin = new Color32(255, 235, 70, 255);

    /// <summary>
    /// Creates an empty queue and clears the running routine. It must be called before
    /// ShowMissionAlert.
    /// </summary>
    public void Init(List<MissonAlertInfo> dataList)
    {
        infoList = new List<MissonAlertInfo>();
        coMissonAlertRoutine = null;
    }

    /// <summary>
    /// New entries join the queue. If a chain is already running, they show after the entries
    /// already waiting.
    /// </summary>
    public void ShowMissionAlert(List<MissonAlertInfo> dataList)
    {
        infoList.AddRange(dataList);
        if (coMissonAlertRoutine == null)
        {
            coMissonAlertRoutine = coShowMissonAlertRoutine();
            CoroutineManager.Instance.StartCoroutine(coMissonAlertRoutine);
        }            
    }

    /// <summary>
    /// Shows infoList[0]. The coroutine ends after one frame, and the tween callbacks carry the
    /// chain on.
    /// </summary>
    private IEnumerator coShowMissonAlertRoutine()
    {
        MissionAlertUI missionUI = GetAlertUI(infoList[0]);

        // When there is no matching panel or SetUI fails, the entry is dropped at once so the
        // queue keeps moving.
        if (missionUI == null)
        {
            OnTweenComplete(missionUI);
            yield break;
        }

        missionUI.rootObj.SetActive(true);

        // Slides in for 0.5 s, holds for 3 s through SetDelay, then slides out for 0.5 s. Each
        // alert therefore takes about 4 s before the next one starts.
        tweenRootTr.DOLocalMoveX(X_TWEEN_DEST, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            tweenRootTr.DOLocalMoveX(X_STARTPOS, 0.5f).SetEase(Ease.OutQuad).SetDelay(3.0f).OnComplete(() =>
            {
                OnTweenComplete(missionUI);
            });
        });

        yield return null;
    }

    private void OnTweenComplete(MissionAlertUI missionUI)
    {
        // Removes the head entry that just finished, so the list must not be empty when this runs.
        infoList.Remove(infoList[0]);
        // Cleared first so that a later ShowMissionAlert can restart the chain once the queue has
        // emptied.
        coMissonAlertRoutine = null;

        if (infoList.Count > 0)
        {
            // The finished panel is hidden only when another alert follows. After the last alert
            // the panel stays active while the banner sits back at X_STARTPOS.
            if (missionUI != null)
            {
                missionUI.rootObj.SetActive(false);
            }

            coMissonAlertRoutine = coShowMissonAlertRoutine();
            CoroutineManager.Instance.StartCoroutine(coMissonAlertRoutine);
        }
    }

    /// <summary>
    /// Hides all three panels, then chooses daily for Day and event for Event. Other types,
    /// including weekly, yield null. It also returns null when SetUI rejects the entry.
    /// </summary>
    private MissionAlertUI GetAlertUI(MissonAlertInfo info)
    {
        dailyMission.rootObj.SetActive(false);
        weeklyMission.rootObj.SetActive(false);
        eventMission.rootObj.SetActive(false);

        MissionAlertUI result = null;
        switch ((MissionType)info.MissionType)
        {
            case MissionType.Day:
                result = dailyMission;
                break;
            case MissionType.Event:
                result = eventMission;
                break;
        }
            
        return (result != null && result.SetUI(info)) ? result : null;
    }
}
