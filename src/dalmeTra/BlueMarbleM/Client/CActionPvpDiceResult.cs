using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// PacketEvent.Param : server message Json based

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 주사위 결과 처리 및 랜드 간 이동
    /// </summary>
    public sealed class CActionPvpDiceResult : CActionBase
    {
        private bool finished = false;
        private float skipTimeStart;    // 주사위 결과 연출 스킵 시간 기준

        public CActionPvpDiceResult()
            : base()
        {
            Command = GlobalDefine.Net.Command.Server.Play.DiceResult;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
            // Records the start time for the two-second cap on waiting for the dice roll.
            skipTimeStart = Time.time;
            SingletonGO<ActionMGR>.Instance.StartCoroutine(Action());
        }

        public override bool Update(float deltaTime)
        {
            return finished;
        }

        private IEnumerator Action()
        {
            // 주사위 연출이 끝난 뒤 결과를 처리한다
            while (SingletonGO<DiceMGR>.Instance.IsBusyDice)
            {
                // 예외 상황에서의 무한 루프 방지용. 주사위 굴리는 도중 결과 패킷이 오면 결과 처리가 멈춰버림.
                if (Time.time - skipTimeStart >= 2f)
                    break;

                // Waits a frame while dice are still rolling, but gives up after two seconds so a
                // result that arrives mid-roll never stalls the queue.
                yield return null;
            }

            // 일부 연출 64(할리우드) 86~112(혈혼)에서 이동이 지연될 경우 체크
            // @ PVP는 랜드 변경 버그 때문에 2초 조건 추가
            float elapsedTime = Time.time + 2f;
            // A second wait, also capped at two seconds, for a land change in progress; the
            // deadline is set ahead of time as now plus two.
            while (SingletonGO<LandMGR>.Instance.IsLandChanging)
            {
                if (Time.time > elapsedTime)
                    break;

                yield return null;
            }

            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponseDiceResult response = ResponseGame.Create<ResponseDiceResult>(packetEvent);

            CPlayer player = GameController.Instance.GetPlayerByTurn(response.UserId);
            // Clears the turn player's balloon before the new dice result is shown.
            player.ShowBalloon(CPlayer.eBaloonType.NONE);

            // 주사위 결과 알림(UI 출력 및 애니 이벤트)
            SingletonGO<DiceMGR>.Instance.m_nState = response.ActionResult.State;
            SingletonGO<DiceMGR>.Instance.UseStat = response.ActionResult.UseStat;
            // DEState carries the move direction: negative means backward, and backward within
            // three tiles moves in a straight line.
            SingletonGO<DiceMGR>.Instance.SetDiceValue(response.Params.DiceValues, response.DEState);
            SingletonGO<DiceMGR>.Instance.ThrowDice();
            SingletonGO<DiceMGR>.Instance.diceBtnUI.DiceResult();

            // 주사위 결과 따른 UI 출력
            CBlock block = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(player);
            // Escape toasts appear only when the player stands on a prison tile; a Result below
            // zero shows nothing.
            if (block != null && block.BlockType(GlobalDefine.ResBlock.Event.TYPE_PRISON))
            {
                if (response.ActionResult.Result > 0)
                {
                    UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(Constants.SOUND_BLOCK_ESCAPE_ISLAND_SUCCESS, SoundInfoData.SoundType.VOICE);
                    GameObject toastUI = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, Constants.POPUP_CORNER_EVENT_TOAST, Constants.POPUP_CORNER_EVENT_TOAST);
                    GameUI_CornerEventToast CornerEventToast = toastUI.GetComponent<GameUI_CornerEventToast>();
                    CornerEventToast.Init(GameUI_CornerEventToast.ToastType.IslandSuccess, 0);
                }
                else if (response.ActionResult.Result == 0)
                {
                    UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(Constants.SOUND_BLOCK_ESCAPE_ISLAND_FAIL, SoundInfoData.SoundType.VOICE);
                    GameObject toastUI = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, Constants.POPUP_CORNER_EVENT_TOAST, Constants.POPUP_CORNER_EVENT_TOAST);
                    GameUI_CornerEventToast CornerEventToast = toastUI.GetComponent<GameUI_CornerEventToast>();
                    // On failure the toast also gets ActionResult.Param, the result value; the
                    // success toast passes 0.
                    CornerEventToast.Init(GameUI_CornerEventToast.ToastType.IslandFail, response.ActionResult.Param);
                }
            }

            // 연출과의 타이밍 조정
            yield return new WaitForSeconds(2f);

            // finished is set only after the fixed two-second pause, so the queue holds for the
            // animation.
            finished = true;
        }

        private sealed class ResponseDiceResult
        {
            public long UserId; // Param["UserId"]
            /// <summary>
            /// Fields are filled by name from the packet's Param keys noted beside each one.
            /// </summary>
            public int DEState; // Param["DEState"] 이동 방향 설정, 뒤로 이동은 음수, 3칸 이내의 음수는 선형 이동

            public ResultData ActionResult; // Param["ActionResult"]
            public ParamData Params; // Param["Param"]

            // 사용하지 않음.
            [Obsolete("Not using.")]
            public int TargetLandId; // Param["LandId"] 이동한 후 위치한 타일 보드 번호

            [Serializable]
            public sealed class ResultData
            {
                public int Param;           // 결과 수치
                public int Result;          // 결과, 1: 성공, 0: 실패
                public int State;
                public int UseStat;
            }

            [Serializable]
            public sealed class ParamData
            {
                public List<int> DiceValues;
            }
        }
    }
}
