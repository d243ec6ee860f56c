/*
 * Defines daily and tutorial quest records and three parsers built on JsonUtility.
 * WebResponseQuestList and WebResponseQuestTutorialList only parse.
 * WebResponseQuestTutorialAchieved.Set also routes the achieved tutorial quests. In the Lobby
 * scene, with a nonempty m_ActiveList, it opens the tutorial quest popup and hands it the list.
 * Otherwise it stores the list on UserAccount, unless the Title scene is active.
 */
using System;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;

[Serializable]
public class DailyQuestData
{
    public int SlotIdx;
    public int QuestIdx;
    public int KindIdx;
    public int AchieveCnt;
    public int CurrentCnt;
    public int NoticeState;
    public int State;
}

public class WebResponseQuestList
{
    [Serializable]
    public class QuestDailyStateData
    {
        public List<DailyQuestData> current = null;
        public List<DailyQuestData> updated = null;
    }

    [Serializable]
    public class QuestData
    {
        public int CurQp; //퀘스트 갯수
        public int ChangeCnt; //새로고침 횟수
        public int StageLevel;
        public int RewardIdx; //보상상자 index
        public int RemainTime; //퀘스트 갯수 충전 시간.
    }
    public QuestDailyStateData questdaily;
    public QuestData quest;
    public List<IngameResultRewardItem> rewards;

    public WebResponseQuestList() { }

    public static WebResponseQuestList Create(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseQuestList>(source.Value.ToString());

        return response;
    }
}

public class WebResponseQuestTutorialAchieved
{
    public List<QuestTutorialData> achievedQuests;

    public static WebResponseQuestTutorialAchieved Set(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseQuestTutorialAchieved>(source.Value.ToString());
        // Both conditions must hold for the popup path: ViewControllerMGR's m_ActiveList must be
        // nonempty and the Lobby scene must be active.
        if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count > 0 && ComUtils.IsActiveScene("Lobby"))
        {
            (SingletonGO<ViewControllerMGR>.Instance.CreateViewControllerManual(AssetBundlePathes.Ui_Prefab_Tutorial, "ui_tutorial_out_quest", SingletonGO<CamMGR>.Instance.GetDepth100()) as UITutorialQuestPopup)
                .init(response.achievedQuests);
        }
        else
        {
            // In the Title scene the list is dropped: neither the popup nor AchievedQuests
            // receives it.
            if (!ComUtils.IsActiveScene("Title"))
                SingletonGO<UserAccount>.Instance.AchievedQuests = response.achievedQuests;
        }

        return response;
    }
}

[Serializable]
public class QuestTutorialData
{
    public int Idx;
    public int TutorialIdx;
    public int KindIdx;
    public int AchieveCnt;
    public int CurrentCnt;
    public int NoticeState;
    public int State;
}

public class WebResponseQuestTutorialList
{
    [Serializable]
    public class QuestTutorial
    {
        public List<QuestTutorialData> current = null;
        public List<QuestTutorialData> updated = null;
    }
    public List<Item> rewards;
    public QuestTutorial questTutorials;

    public WebResponseQuestTutorialList() { }

    public static WebResponseQuestTutorialList Create(WebResponse.ResponseData source)
    {
        var response = UnityEngine.JsonUtility.FromJson<WebResponseQuestTutorialList>(source.Value.ToString());

        return response;
    }
}
