/*
 * Replays a server move packet on the client. Enter parses the raw JSON into a list of per-player
 * moves. For each move it closes the local user's land popups, attaches pickup effects to the
 * landed blocks, chooses a start and a destination block, and then either settles the player in
 * place or queues a move action. The chosen blocks are also written to LandMGR's static StartBlock
 * and DestBlock. Update reports done once the action held in moveAction finishes, or at once when
 * none was queued.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionPvpPlayerMove : CActionBase
    {
        /// <summary>
        /// Mirrors the JSON layout of the move packet. JsonUtility maps fields by name, so each
        /// field name must match its JSON key exactly.
        /// </summary>
        struct MovePacket
        {
            [System.Serializable]
            public struct MoveData
            {
                [System.Serializable]
                public struct LandData
                {
                    [System.Serializable]
                    public struct EffectData
                    {
                        public System.Int32 Id;
                        public System.Int32 Kind;
                        public System.Int32 refId;

                    }
                    public System.Int32 LandId;
                    public List<EffectData> Effects;
                }

                /// <summary>
                /// -1 means no fixed landing block; any other value replaces the step-based
                /// destination.
                /// </summary>
                public Int32 AfterPos;
                /// <summary>
                /// 0 means the player stays on its current block and no move action is queued for
                /// this entry.
                /// </summary>
                public Int32 Step;
                public Int64 UserId;
                public Int32 WithHolderId;
                public Int32 WithStep;
                public Int32 WithVehicle;
                public List<LandData> Lands;

            };

            public List<MoveData> MoveResult;
        };

        /// <summary>
        /// Player of the move entry being handled; it is reassigned on every pass of Enter's loop.
        /// </summary>
        private CNetPlayer targetPlayer = null;
        private MovePacket movePacket;
        /// <summary>
        /// The action Update waits on. It is set only when a move is queued and is not cleared
        /// between entries, so a later entry with Step 0 keeps an earlier entry's action.
        /// </summary>
        private CActionBase moveAction = null;

        public CActionPvpPlayerMove()
        {
            Command = H_SERVERPACKET.GA_PLAYERMOVE_S2AC;
            this.Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }


        // Use this for initialization
        override public void Enter()
        {
            // Params[0] must be the PacketEvent for this command; the packet is parsed from its
            // Raw text, not from the Param dictionary.
            PacketEvent packetEvent = (PacketEvent)Params[0];
            movePacket = JsonUtility.FromJson<MovePacket>(packetEvent.Raw);

            for (int i = 0; i < movePacket.MoveResult.Count; i++)
            {
                MovePacket.MoveData moveData = movePacket.MoveResult[i];

                // The player is looked up by the entry's UserId, and the cast requires it to be a
                // CNetPlayer.
                targetPlayer = (CNetPlayer)GameController.Instance.GetPlayerByTurn(moveData.UserId);

                // Only for the local user: the block info popup is removed and the player info
                // panel goes back to the pool before the move plays.
                if (targetPlayer.IsUserPlayer)
                {
                    var viewController = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(UI.UI_BlockInfo));
                    if (viewController != null)
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(viewController);

                    var playerInfo = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(MainUI_PlayerInfo));
                    if (playerInfo != null)
                        InGamePoolManager.Recycle(playerInfo.gameObject);
                }

                //PvPLandsDic.Clear() 해주지 않는 경우 이전에 획득한 레이서블의 이펙트가 그대로 출력 됨.
                SingletonGO<LandMGR>.Instance.PvPLandsDic.Clear();

                // 콜렉터블 획득
                if (moveData.Lands != null && moveData.Lands.Count > 0)
                {
                    for (int j = 0; j < moveData.Lands.Count; j++)
                    {
                        MovePacket.MoveData.LandData land = moveData.Lands[j];

                        if (land.Effects != null && land.Effects.Count > 0)
                        {
                            // Only the first effect of each land is shown, because the break at
                            // the end of the body ends the loop after one pass. When the land is
                            // not on the board, continue moves to the next effect, which looks up
                            // the same land again, so a missing land shows nothing.
                            for (int k = 0; k < land.Effects.Count; k++)
                            {
                                MovePacket.MoveData.LandData.EffectData effect = land.Effects[k];

                                var block = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(land.LandId);

                                if (block == null)
                                    continue;

                                string effctKind = Global.GetFxAssetNameFromEffectKind(effect.Kind);
                                if (!string.IsNullOrEmpty(effctKind))
                                {
                                    string path = Utility.CombinePath("effect", effctKind);
                                    // The effect is spawned under the block's transform in Once
                                    // pool mode, and the block keeps it in its attachEffectList.
                                    GameObject fx = PoolManager.Spawn(path, effctKind, block.transform, false, 1, PoolManager.PoolMode.Once);

                                    CBlock.AttachEffectInfo attachEffectInfo = new CBlock.AttachEffectInfo();
                                    attachEffectInfo.obj = fx;
                                    // Only "Fx_18_Support_money" gets a sound: "Salary_Get" on the
                                    // FX channel. Every other effect gets an empty sound id with
                                    // the VOICE type.
                                    attachEffectInfo.soundId = effctKind == "Fx_18_Support_money" ? "Salary_Get" : string.Empty;
                                    attachEffectInfo.soundType = attachEffectInfo.soundId == "Salary_Get" ? SoundInfoData.SoundType.FX : SoundInfoData.SoundType.VOICE;
                                    block.attachEffectList.Add(attachEffectInfo);
                                }

                                break;
                            }
                        }
                    }
                }

                CBlock afterBlock = null;

                // With AfterPos -1, PastLandPosIndex keeps its old value and afterBlock stays
                // null.
                if (moveData.AfterPos != -1)
                {
                    targetPlayer.PastLandPosIndex = moveData.AfterPos;
                    afterBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(moveData.AfterPos);
                }

                if (afterBlock != null)
                {
                    UnityEngine.Debug.LogWarningFormat("<color=green>CActionPvpPlayerMove.Enter() : After land block = {0}</color>", afterBlock);
                }

                CBlock startBlock = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(targetPlayer);
                // The default destination is Step blocks along from the block the player stands
                // on.
                CBlock destBlock = SingletonGO<LandMGR>.Instance.GetLandByDistanceFromLand(startBlock, moveData.Step);

                // A known landing block wins over the step count, for example when the server
                // places the player directly on a block.
                if (afterBlock != null)
                {
                    destBlock = afterBlock;
                }

                LandMGR.StartBlock = startBlock;
                LandMGR.DestBlock = destBlock;

                // Traced: WithStep 3 gives 3, WithStep 0 gives 1, and WithStep 1 or any negative
                // value gives 0. Type 0 selects the plain n-step walk below, and type 1 suppresses
                // the camera follow.
                int moveType = moveData.WithStep >= 2 ? moveData.WithStep : (moveData.WithStep == 0 ? 1 : 0);

                // Staying in place triggers the visit on the current block through
                // DoVisitActionReserved, seats the player on it, and clears the balloon.
                if (moveData.Step == 0)
                {
                    targetPlayer.DoVisitActionReserved(startBlock);
                    targetPlayer.Move(startBlock);
                    targetPlayer.ShowBalloon(CPlayer.eBaloonType.NONE, force: true);
                }
                else
                {
                    // A vehicle move is delegated to the start block through PvPMoveCity with the
                    // destination slot id. If the start block is a golden key block, its object
                    // animation is removed first.
                    if (moveData.WithVehicle > 0)
                    {
                        if (startBlock.BlockType(H_BLOCK.TYPE_GOLDKEY) ||
                            startBlock.BlockType(H_BLOCK.TYPE_GOLDKEY))
                        {
                            SingletonGO<EventMGR>.Instance.RemoveObjectAni(startBlock.GetBaseInfo().Type, startBlock);
                        }
                        moveAction = startBlock.PvPMoveCity(destBlock.GetSlotId(), moveType, moveData.WithVehicle);
                    }
                    else
                    {
                        // Type 0 walks Step blocks. Any other type goes to destBlock, with the
                        // parameters in the order type, vehicle, driving license (-1), step and
                        // holder id.
                        if (moveType == 0)
                        {
                            object[] _params2 = new object[] { moveData.Step };
                            moveAction = SingletonGO<ActionMGR>.Instance.RequestAction(
                                typeof(CActionMoveActivePlayerWithNSteps),
                                _params2,
                                targetPlayer, null, ActionQueueType.ByOrder);
                        }
                        else
                        {
                            int drivingLicense = -1;
                            object[] _params2 = new object[] { moveType, moveData.WithVehicle, drivingLicense, moveData.Step, moveData.WithHolderId };
                            moveAction = SingletonGO<ActionMGR>.Instance.RequestAction(
                                typeof(CActionMoveActivePlayerToLand),
                                _params2,
                                targetPlayer, destBlock, ActionQueueType.ByOrder);
                        }
                    }
                }

                // Once a move is queued, the player is detached from its block with Move(null) and
                // its balloon is cleared.
                if (moveData.Step != 0 && moveAction != null)
                {
                    targetPlayer.Move(null);
                    targetPlayer.ShowBalloon(CPlayer.eBaloonType.NONE, force: true);

                    // user player의 경우 cam 위치 변경.
                    if (targetPlayer.IsUserPlayer)
                    {
                        // The camera follows the local user unless the type is 1. It zooms out
                        // unless the destination holds a start-point event.
                        if (moveType != 1)
                        {
                            bool bZoomOut = !this.IsStartPointEvent(destBlock);
                            SingletonGO<CamMGR>.Instance.FollowEvent(targetPlayer.gameObject, bZoomOut);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when destBlock is a start point and carries a BlockEventObject whose
        /// EventIdx is none of -1, 5001 or 1000. A null block or a missing component gives false.
        /// Example: a start point with EventIdx 5001 gives false, so the camera zooms out.
        /// </summary>
        private bool IsStartPointEvent(CBlock destBlock)
        {
            if (destBlock == null)
            {
                return false;
            }

            bool isStartPointEvent = false;

            BlockInfo destBaseInfo = destBlock.GetBaseInfo();
            var eventObj = destBlock.GetComponent<BlockEventObject>();

            if (destBaseInfo.Type == H_BLOCK.TYPE_STARTPOINT &&
                eventObj != null && eventObj.EventIdx != -1)
            {
                if (eventObj.EventIdx != 5001 && eventObj.EventIdx != 1000)
                {
                    isStartPointEvent = true;
                }
            }

            return isStartPointEvent;
        }

        // Update is called once per frame
        override public bool Update(float deltaTime)
        {
            // Returns true at once when no move action exists, for example when every entry had
            // Step 0.
            return moveAction != null ? moveAction.IsDone : true;
        }
    }
}
