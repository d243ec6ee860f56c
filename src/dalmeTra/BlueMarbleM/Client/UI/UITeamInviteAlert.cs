/*
 * Shows a timed team invite alert for a friend. Init fills the message and the character display
 * and starts a progress bar from full. When the bar reaches zero, the coroutine removes the invite
 * response listener, runs and clears the app's fail callback, and closes the alert.
 */
using UnityHelper.Network;
using System.Collections;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITeamInviteAlert : ViewController
    {
        public UICharacterDisplayInfo CharacterDisplayInfo;
        public UIProgressBar ProgressBar;
        public UILabel DescLabel;

        public void Init(Friend friend)
        {
            // 초대하기 {0}님을 팀원으로 초대합니다.
            DescLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 280), friend.nickname);

            CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(friend.charIdx); //친구에게 설정된 캐릭터로 바꾸기위해.
            CharacterDisplayInfo.SetDisplay(friend.charIdx);

            ProgressBar.value = 1.0f;
            StartCoroutine(WaitProgressCor());
        }

        IEnumerator WaitProgressCor()
        {
            // The step is computed once from the first frame's delta time, so the duration depends
            // on that frame: a value of 1 and a delta of 0.02 give a step of 0.002, or 500 frames.
            float Val = (ProgressBar.value * UnityEngine.Time.deltaTime)*0.1f;
            while (0 < ProgressBar.value)
            {
                ProgressBar.value -= Val;
                yield return null;
            } //end while

            //내비두면, 시간 지나서 서버랑 통신오류 날 수 있으니 리무브.
            UnityHelper.MonoSingleton<LobbyClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, SingletonGO<AppMGR>.Instance.ResponsePvpTeamInviteSEL);

            // The callback is cleared after it runs, so it fires only once.
            if (SingletonGO<AppMGR>.Instance.OnResponseFailCallback != null)
            {
                SingletonGO<AppMGR>.Instance.OnResponseFailCallback();
            }
            SingletonGO<AppMGR>.Instance.OnResponseFailCallback = null;
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

    }

} //Namespace
