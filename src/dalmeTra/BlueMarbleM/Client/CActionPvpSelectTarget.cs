/*
 * Handles a server request to pick a target. Update parses the response, starts the selecting
 * player's gauge, and stores the event id and type on AppMGR. It shows an attack balloon for
 * user-type picks. Only when the selecting player is the local user does it open a picker that
 * matches SelectType: a land selection action, a position-switch action over candidate user ids,
 * or a hero revival UI. The action ends in one frame.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionPvpSelectTarget : CActionBase
    {
        public CActionPvpSelectTarget()
        {
            this.Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        // Use this for initialization
        override public void Enter()
        {

        }

        // Update is called once per frame
        override public bool Update(float deltaTime)
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            ResponseSelectTarget response = ResponseGame.Create<ResponseSelectTarget>(packetEvent);
            GameController.Instance.SetGageTime(response.UserId, response.LimitTime);

            CPlayer targetPlayer = GameController.Instance.GetPlayerByTurn(response.UserId);

            // Stored before the local-user check, so they are set on every player's turn.
            SingletonGO<AppMGR>.Instance.PvPSelectEventIdx = response.EventId;
            SingletonGO<AppMGR>.Instance.PvPSelectEventType = response.EventType;

            if (targetPlayer != null)
            {
                if (response.SelectType == H_SERVERPACKET.SELECT_TYPE_USER)
                {
                    //타켓 이모티콘 출력
                    targetPlayer.ShowBalloon(CPlayer.eBaloonType.SELECT_ATTACK);
                }
            }

            //본인 차례가 아니라면 여기서 return
            if (targetPlayer == null || ((CNetPlayer)targetPlayer).IsUserPlayer == false)
                return true;

            // Reached only for the local user. Each case reads a different field of SelectList,
            // and any other SelectType does nothing.
            switch (response.SelectType)
            {
                // SelectList = LandId
                case H_SERVERPACKET.SELECT_TYPE_LAND:
                    {
                        // The candidate land ids are registered on LandMGR before
                        // CActionSelectLandToGo is requested.
                        SingletonGO<LandMGR>.Instance.SetAvailableLandsToSelectInPvp(response.SelectList);
                        SingletonGO<ActionMGR>.Instance.RequestAction(
                            typeof(CActionSelectLandToGo),
                            new object[] { -1, -1, -1, -1, 1 });
                    }
                    break;

                // SelectList = UserId
                case H_SERVERPACKET.SELECT_TYPE_USER:
                    {
                        // _params stays null when there are no candidates. Otherwise it holds one
                        // user id per entry; for example, two candidates give a two-element array.
                        object[] _params = null;

                        if (response.SelectList != null && response.SelectList.Count > 0)
                        {
                            _params = new object[response.SelectList.Count];

                            for (int i = 0; i < response.SelectList.Count; i++)
                            {
                                _params[i] = response.SelectList[i].UserId;
                            }
                        }

                        CActionBase ret = SingletonGO<ActionMGR>.Instance.RequestAction(
                            typeof(CActionProcSwitchPos),
                            _params);

                        // RequestAction can return null; only a returned action gets the selecting
                        // player's UserId.
                        if (ret != null)
                        {
                            ret.UserId = response.UserId;
                        }
                    }
                    break;

                // SelectList = HeroIdx
                case H_SERVERPACKET.SELECT_TYPE_HERO:
                    {
                        // With no hero indexes, no UI opens and a toast shows string 88 of
                        // INGAMEUI instead.
                        int[] _params = null;

                        if (response.SelectList != null && response.SelectList.Count > 0)
                        {
                            _params = new int[response.SelectList.Count];

                            for (int i = 0; i < response.SelectList.Count; i++)
                            {
                                _params[i] = response.SelectList[i].HeroIdx;
                            }

                            var uiSelectSkillRevival = (UI_SelectSkillRevival)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "UI_SelectSkillRevival");
                            // SpawnUI can return null, in which case Init is skipped.
                            if (uiSelectSkillRevival != null)
                            {
                                uiSelectSkillRevival.Init(targetPlayer, _params);
                            }
                        }
                        else
                        {
                            string message = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 88); //부활시킬 지나간 영웅이 없습니다.
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(message, 0);
                        }
                    }
                    break;
            }
            return true;
        }
    }
}
