/*
 * Confirms a forced loss. Init shows the local user's current battle points and the point
 * deduction. OK reports the battle end to the server and exits the game only if the request
 * succeeds. Cancel or the back key just closes the view.
 */
using dalmeTra;
using UnityEngine;
using UnityHelper.Network;

public class GameUI_DecideLose : ViewController
{
    public UILabel messageTxt;
    public UILabel curPoint;
    public UILabel minusAmount;
    public UILabel okBtnTxt;
    public UILabel cancelBtnTxt;

    public void Init()
    {
        // 여기서 초기화
        var minusPoint = GameController.Instance.MinusPoint;
        // 확인
        okBtnTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 95);
        // 취소
        cancelBtnTxt.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 96);
        // 현재 point 설정.
        curPoint.text = AppMGR.Instance.GetNetPlayerInfoById(SingletonGO<UserAccount>.Instance.UserInfo.UserId).BattlePt.ToString();
        // 차감 point 설정.
        minusAmount.text = "(" + minusPoint + ")";

        AllowBackKey = true;
    }

    public void OnClickOk()
    {
        // 백키 막고.
        AllowBackKey = false;
        // All UI input is ignored until the server answers, so the buttons can't send a second
        // request in the meantime.
        UICamera.ignoreAllEvents = true;

        // The request always reports zero disconnects, along with the current mode name, chapter
        // id and challenge index.
        int disconnectCnt = 0;
        string gameType = GameController.Instance.Mode.ToString();
        string chapterId = AppMGR.Instance.PvpInfo.chapterId;
        int pvpIndex = AppMGR.Instance.ChallengeIdx;

        WebRequest.BattleEnd(disconnectCnt, gameType, chapterId, pvpIndex, (response) =>
        {
            UICamera.ignoreAllEvents = false;
            // Input is re-enabled before either branch runs; on failure the view stays open with
            // the back key still disabled.
            if (response.Success)
            {
                // 정상적일 때만 게임 종료.
                GameClient.Instance.ExitGame();
            }
            else
            {
                // 끄지 않고 다시 백키 막아봄.
                this.AllowBackKey = false;
            }
        });
    }

    public void OnClickCancel()
    {
        ViewControllerMGR.Instance.RemoveViewController( this );
    }

    protected override void BackButton()
    {
        OnClickCancel();
    }
}
