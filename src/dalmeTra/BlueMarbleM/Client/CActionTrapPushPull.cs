/*
 * Implements board-game actions that ActionMGR queues and runs. Each constructor calls Init with a
 * queue type, owner and target actor kinds, and optional counts. Enter reads Owner, TargetObj and
 * Params, and Update returns true when the action has finished. The trap push/pull action gathers
 * the players on the affected lands and queues an N-step move for each one. After a delay it
 * queues a move for all of them to one land. The target-selection actions show a cancel popup,
 * enable touch on the candidate HUDs, and poll mouse raycasts each frame until a player bar is
 * picked or a timeout sends a default choice. The move actions build an ordered Tasks list in
 * GenerateTasks: ride on, one movement task, ride off, then a short wait.
 */
using System;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using Newtonsoft.Json.Linq;
using System.Collections;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Base class for actions in which the local user picks another player. Enter prepares the
    /// selection UI, and a subclass's Update calls SetTargetFromUI every frame until TargetObj is
    /// set.
    /// </summary>
    public abstract class CActionBySelectTargetPlayer : CPlayerAction
    {
        /// <summary>
        /// Cancel popup spawned in Enter and recycled by SetTargetFromUI once a pick is accepted.
        /// It stays null when no net player matches UserId, because Enter then skips the UI.
        /// </summary>
        private GameUI_SelectCancelPopup m_SelectCancelPopup;

        protected CActionBySelectTargetPlayer()
        {
        }

        public override void Enter()
        {
            // The UI is built only if a CNetPlayer with this action's UserId is found. Non-net
            // entries are skipped, and the search stops at the first match.
            bool change = false;
            CPlayer activePlayer = null;
            List<CPlayer> players = GameController.Instance.Players;
            for (int i = 0; i < players.Count; ++i)
            {
                CNetPlayer netPlayer = players[i] as CNetPlayer;
                if (netPlayer == null)
                    continue;
                if (netPlayer.UID == base.UserId)
                {
                    change = true;
                    activePlayer = netPlayer;
                    break;
                }
            }
            if (change)
            {
                // Clearing TargetObj makes the subclass's Update keep polling for a new pick
                // instead of acting on an earlier value.
                TargetObj = null;

                m_SelectCancelPopup = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "SelectCancelPopup", true) as GameUI_SelectCancelPopup;
                if (m_SelectCancelPopup != null)
                {
                    // 취소 버튼 나오도록
                    m_SelectCancelPopup.Init(activePlayer, 1);
                }

                // Each Params entry must be a boxed long turn index. Only the HUDs of those
                // players get touch enabled, so Params is the candidate list. A turn with no
                // player, or a null GameController, is skipped.
                for (int i = 0; i < Params.Length; ++i)
                {
                    GameController gc = GameController.Instance;
                    if (gc != null)
                    {
                        CPlayer tgtPlayer = gc.GetPlayerByTurn((long)Params[i]);

                        if (tgtPlayer != null)
                        {
                            tgtPlayer.HudInstance.EnableTouch();
                        }
                    }

                }

            }

        }

        /// <summary>
        /// Handles one frame of input. Only while the left button is held does it raycast the UI
        /// layer. It accepts the hit only if it has a playerBar whose player exists, is not
        /// bankrupt, is not playable here and is selectable. On success it sets TargetObj, recycles
        /// the popup and calls setOn on the current player's HUD.
        /// </summary>
        protected void SetTargetFromUI(bool _bOwnerInclude = false)
        {
            var byPlayer = Owner as CPlayer;

            if (Input.GetMouseButton(0) == false)
                return;
            Vector3 v = Input.mousePosition;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(v);
            RaycastHit hit;
            GameObject _GO = null;

            // The mask holds only the UI layer bit, so the 10000-unit ray ignores world geometry.
            int layerMask = 1 << LayerMask.NameToLayer(@"UI");
            if (Physics.Raycast(ray, out hit, 10000, layerMask))
            {
                // The collider sits on a child object, so the playerBar component is looked up on
                // the hit object's parent.
                _GO = hit.collider.gameObject.transform.parent.gameObject;
            }
            if ((_GO == null) || (_GO.GetComponent<UI.playerBar>() == null))
                return;

            var _CT = _GO.GetComponent<UI.playerBar>();
            //선택한 캐릭터가 없으면 return;
            if (_CT == null || byPlayer == null)
                return;

            //선택한 캐릭터가 죽었으면 return;
            if (_CT.M_CPlayer == null || _CT.M_CPlayer.IsBankrupted)
                return;

            //내턴이면 return;
            if (CPlayer.IsPlayable(_CT.M_CPlayer))
            {
                return;
            }

            if (!_CT.IsSelectable)
                return;
            TargetObj = _CT.M_CPlayer;


            if (m_SelectCancelPopup != null)
            {
                InGamePoolManager.Recycle(m_SelectCancelPopup.gameObject, 0);
            }

            GameController.Instance.CurrentPlayer.HudInstance.setOn();
        }
    }

    /// <summary>
    /// Runs when the active player stands on a trap block. LandMGR picks a type for this player and
    /// trap, and the type selects the affected lands. Every player on those lands is shifted by the
    /// slot difference. Once _timer reaches _time, all of them are sent to one destination land.
    /// </summary>
    public sealed class CActionTrapPushPull : CActionBase
    {
        /// <summary>
        /// Filled in Enter. While it is empty, Update just falls through to base.Update.
        /// </summary>
        private List<CPlayer> _players = new List<CPlayer>();
        /// <summary>
        /// Set after the N-step moves are queued. Update clears it once the land moves are
        /// requested, so they are requested only once.
        /// </summary>
        private bool m_bDoStart = false;
        private CBlock _targetLand;
        /// <summary>
        /// _timer adds up Update's deltaTime, and nothing past the wait happens until it reaches
        /// _time (1.5).
        /// </summary>
        private float _timer = 0f;
        private float _time = 1.5f;

        public CActionTrapPushPull() 
        {
            Init(ActionQueueType.Immediate,
                 ActorType.BlockActivePlayerOn,
                 ActorType.PlayerActive,
                 1);
        }

        public override void Enter()
        {
            CBlock land = Owner as CBlock;
            CPlayer player = TargetObj as CPlayer;

            if (land == null || player == null)
            {
                return;
            }

            // Players marked IgnoreEvent get no push or pull. This action sets that flag on each
            // player it moves, so a moved player who lands on a trap does not chain a second push.
            if (player.IgnoreEvent)
            {
                return;
            }

            int type = SingletonGO<LandMGR>.Instance.GetTrapPushPullCur(player, land);
            List<CBlock> lands = SingletonGO<LandMGR>.Instance.GetTrapPushPullLands(land, type);
            if (lands != null && lands.Count > 0)
            {
                for (int i = 0; i < lands.Count; ++i)
                {
                    _players.AddRange(lands[i].PlayersOnTheLandBlock);
                }
            }
            
            if (_players != null && _players.Count > 0)
            {                
                // The first land returned for city property 7 becomes the shared destination for
                // the move queued later in Update.
                List<CBlock> cityLands = SingletonGO<LandMGR>.Instance.GetLandsByCityProperty(7);

                _targetLand = cityLands[0];

                if (_targetLand != null)
                {
                    for (int i = 0; i < _players.Count; ++i)
                    {
                        CBlock playerOnLand = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(_players[i]);
                        // Worked example: a trap at slot 12 and a player standing on slot 9 give
                        // dist 3; a player on slot 15 gives dist -3.
                        int dist = land.GetSlotId() - playerOnLand.GetSlotId();

                        _players[i].IgnoreEvent = true;

                        object[] pushPullParams = new object[] { dist };
                        // dist is boxed as an int. CActionMoveActivePlayerWithNSteps sums its
                        // Params as ints and treats a negative sum as a backward move.
                        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerWithNSteps), pushPullParams, _players[i], null, ActionQueueType.Immediate, null);
                    }

                    m_bDoStart = true;
                }                
            }
        }

        /// <summary>
        /// Returns false while the timer runs. After the wait it returns true once the land moves
        /// are queued, then defers to base.Update on later calls.
        /// </summary>
        public override bool Update(float _deltaTime)
        {
            if (_players == null || _players.Count == 0)
                return base.Update(_deltaTime);

            _timer += _deltaTime;

            if (m_bDoStart && _timer >= _time)
            {
                for (int i = 0; i < _players.Count; ++i)
                {
                    CPlayer player = _players[i];
                    if (player == null)
                    {
                        continue;
                    }

                    // CActionMoveActivePlayerToLand reads these as moveType 1 and vehicleIndex -1.
                    // That selects the teleport CTaskMoveTo path with no ride-on or ride-off
                    // tasks, followed by its 0.25 s wait.
                    object[] gotoLandParams = new object[] { 1, -1 };
                    SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerToLand), gotoLandParams, player, _targetLand, ActionQueueType.Immediate, null);
                }

                m_bDoStart = false;

                return true;
            }
            else if (_timer >= _time)
            {
                return base.Update(_deltaTime);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Asks the owner block to be bought on behalf of the target player. It does nothing unless the
    /// owner is a CBlock and Params holds at least three entries.
    /// </summary>
    public sealed class CActionConstructBuilding : CActionBase 
    {
        public CActionConstructBuilding()
        {
            Init(ActionQueueType.ByOrder, ActorType.BlockByRandomAndNotEmptyCity, ActorType.PlayerActive, 1, 1, 1);
        }

        public override void Enter() 
        {
            CBlock block = Owner as CBlock;
            CPlayer byPlayer = TargetObj as CPlayer;

            if (block == null)
            {
                return;
            }

            if (Params == null || Params.Length < 3)
            {
                return;
            }

            block.RequestToBuy(byPlayer, 0, true);
        }
    }

    /// <summary>
    /// Waits for the user to pick an opponent, then sends that player's UID through
    /// PacketSend.SelectTarget. Outside story mode, an idle timeout sends a selection of 0 after
    /// switching auto play on.
    /// </summary>
    public sealed class CActionProcSwitchPos : CActionBySelectTargetPlayer
    {
        /// <summary>
        /// Timeout in seconds. A value of 0 means it is not yet chosen: 2 under auto play,
        /// otherwise 10. It is reset to 0 after firing so the next wait chooses again.
        /// </summary>
        private int auto_time = 0;
        private float m_fTime = 0f;

        public CActionProcSwitchPos()
        {
            Init(ActionQueueType.ByOrder, ActorType.PlayerActive, ActorType.PlayerOppAnyBody, null);
        }
        public override bool Update(float _deltaTime)
        {
            m_fTime += _deltaTime;

            if (TargetObj == null)
            {
                if (GameController.Instance.Mode != GameController.GameMode.Story)
                {
                    if (auto_time == 0)
                    {
                        if (SingletonGO<AppMGR>.Instance.IsAutoPlay())
                            auto_time = 2;
                        else
                            auto_time = 10;
                    }

                    // Example: with auto play off, about 10 seconds of accumulated deltaTime
                    // without a pick trigger the default selection. m_fTime is reset for the next
                    // use.
                    if (m_fTime >= auto_time)
                    {
                        m_fTime = 0;
                        SingletonGO<AppMGR>.Instance.SetAutoPlayInVersusMode(true, false);
                        PacketSend.SelectTarget(1, 0);
                        auto_time = 0;
                        return true;
                    }
                }

                // Story mode skips the timeout and only polls input.
                SetTargetFromUI(false);
            }

            CPlayer p = TargetObj as CPlayer;
            if (p != null)
            {
                var _net = p as CNetPlayer;
                // A target that is not a CNetPlayer is sent as 0, the same value the timeout
                // sends.
                long idx = 0;

                if (_net != null)
                    idx = _net.UID;

                PacketSend.SelectTarget(1, idx);

                return true;
            }

            return false;
        }

    }

    /// <summary>
    /// Calls SetBuffUp on each land in the target block's corner whose Owner equals the acting
    /// player.
    /// </summary>
    public sealed class CActioinTourBuffUp : CActionBase
    {
        public CActioinTourBuffUp()
        {
            Init(ActionQueueType.ByOrder,
                 ActorType.PlayerActive,
                 ActorType.BlockActivePlayerOn);
        }

        public override void Enter()
        {
            CPlayer Owner_Block = Owner as CPlayer;
            CBlock block = TargetObj as CBlock;

            List<CBlock> lands = LandMGR.Instance.GetLandsByCorner(block.m_CornerIndex);
            // Keeps only lands owned by the acting player. If Owner is not a CPlayer, the
            // comparison is against null, so only unowned lands remain.
            lands.RemoveAll(item => item.Owner != Owner_Block);

            if (lands != null && lands.Count > 0)
            {
                foreach (CBlock land in lands)
                {
                    land.SetBuffUp();
                }
            }
        }
    }

    /// <summary>
    /// Counterpart of the buff-up action. It filters the corner's lands by owner the same way and
    /// calls SetBuffDown on each.
    /// </summary>
    public sealed class CActioinTourBuffDown : CActionBase
    {
        public CActioinTourBuffDown()
        {
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None);
        }

        public override void Enter()
        {
            CPlayer Owner_Block = Owner as CPlayer;
            CBlock block = TargetObj as CBlock;

            List<CBlock> lands = LandMGR.Instance.GetLandsByCorner(block.m_CornerIndex);
            lands.RemoveAll(item => item.Owner != Owner_Block);
            
            if (lands != null && lands.Count > 0)
            {
                foreach (CBlock land in lands)
                {
                    // The build level of the triggering block, not of each land, is passed to
                    // every land.
                    land.SetBuffDown((int)block.CurBuildLevel);
                }
            }
        }
    }

    /// <summary>
    /// Needs at least one Param. Params[0] must be a boxed long, and it is passed to
    /// RequestToMakeBond with the target player first and the owner second.
    /// </summary>
    public sealed class CActionGetMoneyFromOtherPlayer : CPlayerAction
    {
        public CActionGetMoneyFromOtherPlayer() 
        {
            Init(ActionQueueType.ByOrder, ActorType.PlayerActive, ActorType.PlayerOppAnyBody, null);
        }

        public override void Enter() 
        {
            if (Params == null || Params.Length < 1)
            {
                return;
            }

            CPlayer byPlayer = Owner as CPlayer;
            CPlayer tgtPlayer = TargetObj as CPlayer;

            SingletonGO<AppMGR>.Instance.RequestToMakeBond(tgtPlayer, byPlayer, (long)Params[0], true);
        }
    }

    public sealed class CActionChangeOccupation : CPlayerAction 
    {
        public CActionChangeOccupation()
        {
            Init(ActionQueueType.ByOrder, ActorType.PlayerActive, ActorType.BlockActivePlayerOn, null);
        }

        /// <summary>
        /// Asks the target block to become occupied by the owner player. It does nothing when the
        /// target is not a CBlock.
        /// </summary>
        public override void Enter() 
        {
            CBlock block = TargetObj as CBlock;
            CPlayer player = Owner as CPlayer;

            if (block == null)
            {
                return;
            }

            block.RequestToOccupiedByPlayer(player, true);
        }
    }

    // 땅으로 이동
    public class CActionMoveActivePlayerToLand : CPlayerAction
    {
        /// <summary>
        /// Block the owner stands on when Init runs. GenerateTasks needs it as the starting point
        /// and builds no tasks without it.
        /// </summary>
        private CBlock startLand;
        private bool isMoveWithSteps = false;
        /// <summary>
        /// Taken from Params[0]. 0 walks land by land, 2 uses two vehicle tasks, 5 jumps between
        /// LandMGR.StartBlock and DestBlock, and any other value teleports.
        /// </summary>
        private int moveType = -1;
        /// <summary>
        /// Taken from Params[1]. A value above 0 adds a ride-on task, and any value other than -1
        /// adds a ride-off task.
        /// </summary>
        private int vehicleIndex = -1;

        public CActionMoveActivePlayerToLand()
        {
            Command = H_SERVERPACKET.GA_PLAYERMOVE_S2AC;
            Init(ActionQueueType.ByOrder, ActorType.PlayerActive, ActorType.None, 1);
        }

        /// <summary>
        /// Calls SetForSelectEnd first, then reads the move type, records the start land and
        /// applies the Params[2] flag. Params entries must be boxed ints.
        /// </summary>
        protected virtual void Init(CPlayer player)
        {
            SingletonGO<LandMGR>.Instance.SetForSelectEnd();

            if (Params != null && Params.Length > 0)
            {
                moveType = (int)Params[0];
            }

            if(moveType == 0)
            {
                isMoveWithSteps = true;
            }
            
            if (player != null)
            {
                startLand = LandMGR.Instance.GetLandByPlayerLocatedOn(player);
            }

            if (Params != null && Params.Length > 2 &&
                (int)Params[2] == 1)
            {
                SingletonGO<AppMGR>.Instance.nNoSalary = true; // 월급 없음
            }
        }

        /// <summary>
        /// startLand, moveType and vehicleIndex are filled before base.Enter because GenerateTasks
        /// reads them.
        /// </summary>
        public override void Enter()
        {
            var player = Owner as CPlayer;
            Init(player);

            if (player != null && Params != null && Params.Length > 1)
            {
                vehicleIndex = (int)Params[1];
            }

            base.Enter();
        }

        /// <summary>
        /// Builds the ordered task list. The list stays empty when the start land, target or Params
        /// is missing, or when Owner is not a CPlayer. A target that is not a CBlock stops the list
        /// after the optional ride-on task.
        /// </summary>
        protected override void GenerateTasks()
        {
            Tasks = new List<CTask>();

            bool bNPass = false;
            int nNMove = 0;
            int npcid = -1;

            if (startLand == null || TargetObj == null || Params == null || Params.Length < 1)
            {
                return;
            }

            // Params[3] switches the step path from "walk to the target" to "walk a fixed count".
            // Params[4], if present, is the npcid passed to CTaskMoveTo.
            if (Params.Length > 3)
            {
                bNPass = true;
                nNMove = (int)Params[3];
            }

            if (Params.Length > 4)
            {
                npcid = (int)Params[4];
            }

            CPlayer player = Owner as CPlayer;
            if (player == null)
            {
                return;
            }

            CTask moveTask = null;
            if (vehicleIndex > 0)
            {
                moveTask = CTask.Create<CTaskRideOn>(Owner.gameObject, vehicleIndex);
                Tasks.Add(moveTask);
            }

            var blockToMoveTo = TargetObj as CBlock;
            if (blockToMoveTo == null)
            {
                return;
            }

            if(moveType == 2)
            {
                CTastMoveVehicle moveFirstTask = CTask.Create<CTastMoveVehicle>(Owner.gameObject);
                Tasks.Add(moveFirstTask);

                CTastMoveVehicle moveSecondTask = CTask.Create<CTastMoveVehicle>(Owner.gameObject, blockToMoveTo);
                Tasks.Add(moveSecondTask);
            }
            else if(moveType == 5)
            {
                var jumpToTask = CTask.Create<CTaskJumpTo>(Owner.gameObject, LandMGR.StartBlock, LandMGR.DestBlock);
                Tasks.Add(jumpToTask);
            }
            else if (isMoveWithSteps == false)
            {
                SoundManager.Instance.PlaySound("CHARACTER_Teleport", SoundInfoData.SoundType.FX);

                var moveToTask = CTask.Create<CTaskMoveTo>(Owner.gameObject, blockToMoveTo, npcid);
                Tasks.Add(moveToTask);
            }
            else
            {
                if (bNPass == false)
                {
                    var destLand = LandMGR.Instance.GetLandsBetween(startLand, blockToMoveTo, true);
                    var moveByTask = CTask.Create<CTaskMoveBy>(Owner.gameObject, destLand, vehicleIndex);
                    Tasks.Add(moveByTask);
                }
                else
                {
                    // The sign of nNMove gives the direction. For example, -3 collects the three
                    // lands behind startLand and 4 the four ahead.
                    var destLand = LandMGR.Instance.GetLandsBetween(startLand, Mathf.Abs(nNMove), nNMove >= 0);
                    var moveByTask = CTask.Create<CTaskMoveBy>(Owner.gameObject, destLand, vehicleIndex);
                    Tasks.Add(moveByTask);
                }
            }

            // off ride to vehicle
            if (vehicleIndex != -1)
            {
                moveTask = CTask.Create<CTaskRideOff>(Owner.gameObject, null);
                Tasks.Add(moveTask);
            }

            // wait 0.25s for reaction
            moveTask = CTask.Create<CTaskWait>(Owner.gameObject, 0.25f);
            Tasks.Add(moveTask);
        }
    }

    /// <summary>
    /// Moves the owner player by the sum of all Params as one CTaskMoveBy. For example, {2, 3}
    /// moves 5 lands forward and {-4} moves 4 lands back.
    /// </summary>
    public sealed class CActionMoveActivePlayerWithNSteps : CPlayerAction
    {
        public CActionMoveActivePlayerWithNSteps()
        {
            Init(ActionQueueType.ByOrder, ActorType.PlayerWithIndex, ActorType.PlayerActive, null);
        }

        public override void Enter()
        {
            base.Enter();
        }

        protected override void GenerateTasks()
        {
            if(Params == null || Params.Length < 1)
            {
                return;
            }

            CPlayer player = Owner as CPlayer;
            CBlock startLand = LandMGR.Instance.GetLandByPlayerLocatedOn(player);

            Tasks = new List<CTask>();

            int moveSteps = 0;
            // Each entry must be a boxed int, or the cast throws.
            for (int i = 0; i < Params.Length; ++i)
            {
                moveSteps += (int)Params[i];
            }

            player.AddClearConditionProperty(0);

            bool dirPlus = moveSteps >= 0 ? true : false;
            int moveStepsAbs = Mathf.Abs(moveSteps);
            
            List<CBlock> destLandList = LandMGR.Instance.GetLandsBetween(startLand, moveStepsAbs, dirPlus);
            // This task gets the direction flag along with the land list, while
            // CActionMoveActivePlayerToLand passes a vehicle index instead.
            object[] moveByParams = new object[]
            {
                destLandList,
                dirPlus
            };

            CTaskMoveBy moveTask = CTask.Create<CTaskMoveBy>(Owner.gameObject, moveByParams);
            Tasks.Add(moveTask);
        }
    }

    // PvP
    public sealed class CActionPvpAddBlcokObject : CActionBase
    {
        public CActionPvpAddBlcokObject()
        {
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
        }

        /// <summary>
        /// All the work happens in the first Update, which returns true. Params[0] must be a
        /// PacketEvent whose Param has LandId and ObjectType.
        /// </summary>
        public override bool Update(float deltaTime)
        {
            PacketEvent pktEvent = Params[0] as PacketEvent;
            IDictionary<string, JToken> param = pktEvent.Param;
            int landId = Convert.ToInt32(param["LandId"]);
            long objType = (long)param["ObjectType"];

            CBlock landBlock = LandMGR.Instance.GetLandByBoardCoord(landId);

            // 타일에서 타일로 방향 나타내는 벡터
            CBlock destLandBlock = LandMGR.Instance.GetLandByDistanceFromLand(landBlock, 1);
            // The direction runs from the land to the land one step further on the board. It is
            // normalized so that the wall below sits 1.3 units along it.
            var moveDir = destLandBlock.transform.position - landBlock.transform.position;
            moveDir.Normalize();

            // 장애물
            if (objType == 1)
            {
                string assetName = @"fx_obstacle_wall";
                var assetBundlename = Utility.CombinePath(@"effect", assetName);

                var boardObject = PoolManager.Spawn(assetBundlename,
                                                    assetName,
                                                    landBlock.transform,
                                                    true,
                                                    1,
                                                    PoolManager.PoolMode.Once);
                boardObject.name = assetName;


                boardObject.transform.position += moveDir * 1.3f;
            }

            return true;
        }
    }

    // PvP
    public sealed class CActionPvpAddHero : CActionBase
    {
        public CActionPvpAddHero()
        {
            Command = H_SERVERPACKET.GA_ADDHERO_S2AC;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
        }

        /// <summary>
        /// Parses the packet into ResponseAcquireHero. AddType 0 with a non-negative LandId
        /// registers an NPC hero and shows it on the player's 3D UI, and AddType 1 adds a regular
        /// hero. Other values change nothing but still return true.
        /// </summary>
        public override bool Update(float deltaTime)
        {
            var pktEvent = Params[0] as PacketEvent;
            var response = ResponseGame.Create<ResponseAcquireHero>(pktEvent);

            if (response.AddType == 0)
            {
                // 비어있는 소환석 => NPC UI 표시
                if (response.LandId >= 0)
                {
                    GameController.Instance.AddNpcEvent(response.UserId, response.LandId, response.HeroIdx, response.HeroLevel, (UI.ItemUI_HeroSkillBtn.SKILLSTATE)response.State);

                    var player = GameController.Instance.GetPlayerByTurn(response.UserId);
                    player.UI3d.AddNPCHero(response.HeroIdx, response.HeroLevel);
                }
            }
            else if (response.AddType == 1)
            {
                GameController.Instance.AddHeroEvent(response.UserId, response.HeroIdx, response.HeroLevel, (UI.ItemUI_HeroSkillBtn.SKILLSTATE)response.State);

                var player = GameController.Instance.GetPlayerByTurn(response.UserId);
                player.UI3d.AddHero(response.HeroIdx, response.HeroLevel);
            }

            return true;
        }
    }
}
