/*
 * Shows an in-game message from the server and finishes in its first Update. Only BalloonAndToast
 * display mode is handled; packets in any other mode show nothing. A message code tied to a user
 * is turned into text. It is shown as a toast in replay mode or for the local user, and as a
 * balloon over any other player. A separate free-text Message, when present, is also toasted, so
 * one packet can show two messages.
 */
namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// 서버에서 날라오는 인게임 메세지
    /// </summary>
    public sealed class CActionPvpIngameMessage : CActionBase
    {
        public CActionPvpIngameMessage()
            : base()
        {
            // ----------------------------------------------------------------------------
            // 서버 이벤트 핸들러(MultInGame::OnGameMessage())에 의해 
            // Command는 "810001"로 PacketEvent에서 처리됨
            // ----------------------------------------------------------------------------
            Command = GlobalDefine.Net.Command.Server.Play.InGameMessage;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override bool Update(float deltaTime)
        {
            PacketEvent packetEvent = Params[0] as PacketEvent;

            ResponseInGameMessage response = ResponseGame.Create<ResponseInGameMessage>(packetEvent);
            if (response.DisplayMode == GlobalDefine.Net.InGameMessage.BalloonAndToast)
            {
                // Both ids must be nonzero. A zero UserId or MsgCode skips the player message but
                // still allows the Message toast below.
                if (response.UserId != 0 && response.MsgCode != 0)
                {
                    // 일반 몬스터 도망, AI가 골드부족으로 도망, FirstItemFree 등
                    CNetPlayer player = (CNetPlayer)GameController.Instance.GetPlayerByTurn(response.UserId);
                    string strMessage = ComUtils.ConvertMsgCodeToString(response.MsgCode);
                    // In replay mode the toast is used whichever player the message belongs to,
                    // and the local-user check is skipped.
                    if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == true)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(strMessage,
                            0,
                            Global.ToastType.toast_default,
                            Constants.POPUP_TOAST_TIME);
                    }
                    else
                    {
                        if (player.IsUserPlayer == true)
                        {
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(strMessage,
                                0,
                                Global.ToastType.toast_default,
                                Constants.POPUP_TOAST_TIME);
                        }
                        else
                        {
                            // Other players get the text in a server-message balloon above their
                            // piece instead of a toast.
                            player.ShowBalloon(CPlayer.eBaloonType.SEVER_MESSAGE, strMessage);
                        }
                    }
                }

                // CASH 아이템 문구
                if (string.IsNullOrEmpty(response.Message) == false)
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.Message,
                        0,
                        Global.ToastType.toast_default,
                        Constants.POPUP_TOAST_TIME);
                }
            }

            return true;
        }
    }
}
