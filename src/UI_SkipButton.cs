using UnityEngine;
using UnityObject = UnityEngine.Object;

/// <summary>
/// Skip button that asks for confirmation before leaving the game.
/// </summary>
public class UI_SkipButton : MonoBehaviour
{
    UI_CommonPopup commonPopup = null;

	bool Skip = false;

	public void OnClick()
    {
        // Only one confirmation popup can be open, and only while the game is playing.
        if (!GameController.Instance.IsGamePlaying || commonPopup != null) return;

		UI_CommonPopup.DelOk delOk = () => {
			CancelInvoke("InvokeTimeOut");
			UnityHelper.MonoSingleton<GameClient>.Instance.ExitGame();
		};
		UI_CommonPopup.DelCancel delCancel = () =>
		{
			this.CancelInvoke("InvokeTimeOut");
			this.commonPopup = null;
		};

        string strTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);      // 확인
        string strMsg   = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 949);      // "건너뛰기를 진행하면 "즉시" 게임이 종료됩니다. 이 때, 경험치, 보상 등의 정보는 지급되지 않습니다. \n\n * 차후 [포인트 지급] 또는 [보상 일괄 지급]으로 지급 됩니다."
        commonPopup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup2(strTitle, strMsg, delOk, delCancel);

		// An unanswered popup cancels itself after 5 seconds.
		Invoke("InvokeTimeOut", 5.0f);
	}

    void InvokeTimeOut()
    {
        if(commonPopup != null)
        {
            commonPopup.OnCancelClick();
        }
    }

}
