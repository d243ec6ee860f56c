/*
 * Handles the story exit menu. Exit and restart both report the stage end to the server with
 * chapter, stage, win flag and turn count, and act only when the response succeeds. Exit then
 * leaves the game. Restart reports the result and waits for a packet event before calling
 * ReStartGame, and that listener is removed either when the event arrives or when the view is
 * disabled.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine.Events;

public class GameUI_StoryExit : ViewController
{
    /// <summary>
    /// Packet event id that triggers RestartGame after a successful OnClickRestart.
    /// </summary>
    private const int SUMMON_CHARACTER_AND_INFO_EVENT = 300031;

    /// <summary>
    /// Removes a pending restart listener so a disabled view does not restart the game afterwards.
    /// </summary>
    private void OnDisable()
    {
        GameClient.Instance.RemovePacketEventListener(SUMMON_CHARACTER_AND_INFO_EVENT, RestartGame);
    }
    public void OnClickExit()
    {
        CGameModeInfoBase ModeInfo = SingletonGO<AppMGR>.Instance.ModeInfo;
        int chapterIdx = ModeInfo.ChapterIDX;
        int storyIdx = ModeInfo.StageIDX;
        int iswin = GameController.Instance.IsWin ? 1 : 0;
        int isFriendlyFirePlay = 0;
        // Sends TurnCurCount + 1 as the turn count, with the friendly-fire flag fixed at 0.
        WebRequest.StoryStageEnd(true, chapterIdx, storyIdx, iswin, GameController.Instance.TurnCurCount + 1, isFriendlyFirePlay, 0,
            (response) =>
            {
                if (response.Success)
                {
                    this.gameObject.SetActive(false);
                    SingletonGO<AppMGR>.Instance.ExitGame();
                }
            });
    }

    public void OnClickRestart()
    {
        CGameModeInfoBase ModeInfo = SingletonGO<AppMGR>.Instance.ModeInfo;
        int chapterIdx = ModeInfo.ChapterIDX;
        int storyIdx = ModeInfo.StageIDX;
        int iswin = GameController.Instance.IsWin ? 1 : 0;
        int isFriendlyFirePlay = 0;

        WebRequest.StoryStageEnd(true, chapterIdx, storyIdx, iswin, GameController.Instance.TurnCurCount + 1, isFriendlyFirePlay, 0, 
            (response) =>
            {
                if (response.Success)
                {
                    this.gameObject.SetActive(false);
                    GameClient.Instance.ResultGame(true);
                    // The listener is added only after the server confirms the stage end.
                    GameClient.Instance.AddPacketEventListener(SUMMON_CHARACTER_AND_INFO_EVENT, RestartGame);
                }
            });
    }

    /// <summary>
    /// Unregisters itself first so one restart request restarts the game only once.
    /// </summary>
    private void RestartGame(PacketEvent packetEvent)
    {
        GameClient.Instance.RemovePacketEventListener(SUMMON_CHARACTER_AND_INFO_EVENT, RestartGame);
        SingletonGO<AppMGR>.Instance.ReStartGame();
    }

    private bool CheckBalloon()
    {
        bool _result = true;

        if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < 1)
        {
            string _str = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 171);
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(_str);
            _result = false;
        }

        return _result;
    }

    public void OnClickContinue()
    {
        this.gameObject.SetActive(false);
    }
}
