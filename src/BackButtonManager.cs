/*
 * Routes the Escape key, which is also the Android back button, to the one handler that should own
 * it, checking candidates in a fixed priority order each frame, and raises OnClickE on every
 * primary mouse press. A busy network state or an open toast swallows the key. A tutorial gets it
 * next. Then the in-game right-side buttons may consume it, and only if none did does the top view
 * controller receive it.
 */
using UnityEngine;


[UnityHelper.Persistent(true)]
public sealed class BackButtonManager : UnityHelper.MonoSingleton<BackButtonManager>
{
    public delegate void OnClickEventHandler();

    /// <summary>
    /// Raised on each frame the left mouse button goes down, independently of any Escape handling
    /// in the same frame.
    /// </summary>
    public event OnClickEventHandler OnClickE;

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (SingletonGO<NetworkMGR>.Instance != null && SingletonGO<NetworkMGR>.Instance.IsStateIdle == false) // 서버로 요청 처리중인 경우..
            {
                return;
            }

            if (ViewControllerMGR.ToastViewController != null) // 뒤로가기 무시..
            {
                return;
            }
            if (ViewControllerMGR.TutorialViewController != null) // 튜토리얼
            {
                ViewControllerMGR.TutorialViewController.OnClickBackButton();
                return;
            }
            // ButtonsRightSide returns true when it consumed the press; false lets it fall through
            // to the top view controller.
            if (GameController.Instance != null && GameController.Instance.ButtonsRightSide != null)
            {
                if (GameController.Instance.ButtonsRightSide.OnClickBackButton()) // GameController.ButtonsRightSide 에서 뒤로가기를 처리한 경우..
                {
                    return;
                }
            }

            if (ViewControllerMGR.TopViewController != null)
            {
                ViewControllerMGR.TopViewController.OnClickBackButton(); // 모바일기기 뒤로가기 처리 - 안드로이드 백버튼..
            }
        }


        // 클릭 이벤트가 필요할 경우에 사용..
        if (Input.GetMouseButtonDown(0))
        {
            if (OnClickE != null)
            {
                OnClickE();
            }
        }
    }
}
