/*
 * Runs queued game actions each frame. RequestAction builds an action from a Type by reflection
 * and fills in its owner and target, resolving them from the action's actor types when they are
 * not given. It then either enters the action at once into ImmediateActions or adds it to
 * ReservedQueue. Each Update calls UpdateQueues: unless stopped, reserved actions are handed on in
 * order and immediate actions are ticked. UpdateAction then ticks CurrentAction until it reports
 * completion and pulls the next waypoint. StopNextAction and Play toggle only the feeding step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class ActionMGR : SingletonGO<ActionMGR>
    {
        public class ActionCompleteEvent : UnityEvent<int> { }

        /// <summary>
        /// Counts RequestAction calls; only StopNextAction resets it to 0, and Play does not
        /// restore it.
        /// </summary>
        public int ActionCount { get; private set; }
        /// <summary>
        /// Actions that UpdateAction runs one at a time, always taken from index 0. Reset and
        /// Release set it to null; AddAction recreates it, and every reader here checks for null
        /// first.
        /// </summary>
        private List<CActionBase> Waypoints = new List<CActionBase>();

        [SerializeField]
        private CActionBase CurrentAction;

        [SerializeField]
        private List<CActionBase> ReservedQueue = new List<CActionBase>();

        [SerializeField]
        private List<CActionBase> ImmediateActions = new List<CActionBase>();

        /// <summary>
        /// When true, UpdateQueues stops feeding reserved and immediate actions, but CurrentAction
        /// and the remaining waypoints keep running.
        /// </summary>
        private bool m_IsStopNextAction = false;
        /// <summary>
        /// In this class it is invoked only from UpdateAction in replay mode, carrying the number
        /// of waypoints left after a dequeue.
        /// </summary>
        public ActionCompleteEvent OnActionComplete = new ActionCompleteEvent();

        /// <summary>
        /// Releases the running action before dropping it, unlike Release below, which only drops
        /// references; both leave Waypoints null.
        /// </summary>
        public void Reset()
        {
            Waypoints = null;
            if (this.CurrentAction != null)
            {
                this.CurrentAction.Release();
                this.CurrentAction = null;
            }
        }

        public void Release()
        {
            Waypoints = null;
            CurrentAction = null;
        }

        void AddAction(CActionBase action)
        {
            if (action == null)
                return;
            if (this.Waypoints == null)
                this.Waypoints = new List<CActionBase>();
            this.Waypoints.Add(action);
        }

        public bool IsActionComplete()
        {
            // Because the comparison is against true, the result is CurrentAction == null with no
            // waypoints; ReservedQueue is not checked, so reserved actions can still be pending
            // when this returns true.
            bool waypointsIsEmpty = true;

            // Any pending immediate action makes the manager report incomplete, even when nothing
            // else is queued.
            if (ImmediateActions != null && ImmediateActions.Count > 0)
                return false;

            return CurrentAction == null && IsWaypointsEmpty() == waypointsIsEmpty;
        }

        public bool IsWaypointsEmpty()
        {
            return (this.Waypoints == null || this.Waypoints.Count == 0);
        }

        public void UpdateAction()
        {
            if (CurrentAction != null)
            {
                // A true result means the action is finished, so it is released and cleared here.
                // The next waypoint is entered on a later frame, so consecutive waypoint actions
                // are at least one frame apart.
                if (CurrentAction.Update(Time.deltaTime))
                {
                    Debug.LogWarningFormat("<color=red>ActionMGR.UpdateAction() : {0}({1})----------Release</color>", CurrentAction.GetType(), CurrentAction.Command);
                    CurrentAction.Release();
                    CurrentAction = null;
                }
            }
            else if (IsWaypointsEmpty())
            {
                // With nothing running and nothing queued, PassTurn only clears state that is
                // already empty.
                PassTurn();
            }
            else
            {
                CurrentAction = Waypoints[0];
                Waypoints.RemoveAt(0);

                // Worked: with three waypoints, taking the first leaves two, so listeners receive
                // 2.
                if(UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
                    this.OnActionComplete.Invoke(Waypoints.Count);

                Debug.LogWarningFormat("<color=green>ActionMGR.UpdateAction() : {0}({1})----------Enter</color>", CurrentAction.GetType(), CurrentAction.Command);

                // pass the packet event when entering the action
                if (CurrentAction.Params != null && CurrentAction.Params.Length >= 1
                    && CurrentAction.Params[0].GetType() == typeof(PacketEvent))
                {
                    PacketEvent packetEvent = (PacketEvent)CurrentAction.Params[0];
                    GameController.Instance.DefaultPacketHandler(packetEvent);
                }

                CurrentAction.Enter();
            }
        }

        public void UpdateQueues()
        {
            // The stop flag only blocks moving new work in; UpdateAction below still runs.
            if (!m_IsStopNextAction)
            {
                UpdateReservedActionQueue();
                UpdateImmediateAction();
            }

            // Runs after the feeding step, so a reserved action added to Waypoints this frame can
            // be entered in the same frame when nothing is running.
            UpdateAction();
        }

        void Update()
        {
           UpdateQueues();
        }

        /// <summary>
        /// Drops queued waypoints and forgets CurrentAction without releasing it; ReservedQueue and
        /// ImmediateActions are left untouched.
        /// </summary>
        public void PassTurn()
        {
            if (this.Waypoints != null)
            {
                this.Waypoints.Clear();
            }
            CurrentAction = null;
        }

        /// <summary>
        /// reserved action queue is running action after turn is started
        /// </summary>
        private void UpdateReservedActionQueue()
        {
            if (ReservedQueue == null || ReservedQueue.Count == 0)
                return;

            List<CActionBase> doneActionList = null;
            // Items are processed in insertion order. An AfterActivePlayerIsDone item breaks the
            // loop when there is no current player or that player's action is not completed, so it
            // and everything after it wait for a later frame. Worked: with [A ByOrder, B
            // AfterActivePlayerIsDone, C ByOrder] and the player busy, only A moves.
            for (int i = 0; i < ReservedQueue.Count; i++)
            {
                CActionBase item = ReservedQueue[i];
                if (item == null)
                    continue;

                if (item.QueueType == ActionQueueType.AfterActivePlayerIsDone)
                {
                    CPlayer curPlayer = GameController.Instance.CurrentPlayer;
                    if (curPlayer == null)
                        break;
                    if (curPlayer.IsActionCompleted == false)
                        break;
                }

                // While 문을 사용하면서 Foreach 형태로 코딩이 되어 있으므로 안전하게 사용하기 위해 별도 리스트에 보류 처리 한다.
                // To adjust nested iterating variable index
                // Keep it temporarily to use it safely
                if (doneActionList == null)
                    doneActionList = new List<CActionBase>();
                doneActionList.Add(item);

                // Items with an owner go to that owner's AddAction; ownerless ones join this
                // manager's Waypoints.
                if (item.Owner != null)
                    item.Owner.AddAction(item);
                else
                    AddAction(item);
            }

            // Removal happens after the loop so the indices used while iterating stay valid.
            if (doneActionList != null && doneActionList.Count > 0)
            {
                for (int i = 0; i < doneActionList.Count; i++)
                {
                    this.ReservedQueue.Remove(doneActionList[i]);
                }
            }
        }

        /// <summary>
        /// This is the action that must be performed at the current moment. 
        /// 'immediate' means 'immediately'
        /// </summary>
        public void UpdateImmediateAction()
        {
            if (ImmediateActions == null || ImmediateActions.Count == 0)
                return;

            List<CActionBase> doneActionList = null;
            for (int i = 0; i < ImmediateActions.Count; i++)
            {
                CActionBase item = ImmediateActions[i];
                if (item == null)
                    continue;

                // A true result releases the item, but removal below depends only on IsDone, which
                // is read after Update and any Release.
                if (item.Update(Time.deltaTime))
                {
                    item.Release();
                }

                if (item.IsDone)
                {
                    if (doneActionList == null)
                        doneActionList = new List<CActionBase>();
                    doneActionList.Add(item);
                }
            }

            if (doneActionList != null && doneActionList.Count > 0)
            {
                for (int i = 0; i < doneActionList.Count; i++)
                {
                    this.ImmediateActions.Remove(doneActionList[i]);
                }
            }
        }

        /// <summary>
        /// request of the action. It can reserved or immediately action.
        /// </summary>
        /// <param name="classType">action class type</param>
        /// <param name="parameters">active object parameters</param>
        /// <param name="owner">actor</param>
        /// <param name="target">target which actor is interaction</param>
        /// <param name="queueType">action queue type</param>
        /// <param name="routine">this coroutine will be excute after action "Enter" function completion</param>
        /// <returns></returns>
        public CActionBase RequestAction(Type classType, object[] parameters = null, CTurnObject owner = null, CTurnObject target = null, ActionQueueType queueType = ActionQueueType.ByOrder, IEnumerator routine = null)
        {
            // Activator needs a public parameterless constructor, and the cast requires classType
            // to derive from CActionBase.
            CActionBase item = (CActionBase)Activator.CreateInstance(classType);
            if (item != null)
            {
                item.Params = parameters;

                // It will be executed after action "Enter()" has finished.
                item.ExternalCoroutine = routine;
            }

            CTurnObject ower = owner;
            // Resolved without parameters, so PlayerWithIndex falls back to the current player,
            // while BlockByCityIndex and BlockByProperty yield null.
            if (owner == null)
            {
                ower = GetObjectByActorType(item.OwnerActorType);
            }

            CTurnObject target_obj = target;
            if (target == null)
            {
                target_obj = GetObjectByActorType(item.TargetActorType);
            }

            item.Owner = ower;
            item.TargetObj = target_obj;


            // Immediate actions are entered here, inside the caller's call, and are first ticked
            // by the next UpdateImmediateAction; every other queue type goes to ReservedQueue.
            if (queueType == ActionQueueType.Immediate)
            {
                item.Enter();
                ImmediateActions.Add(item);
            }
            else
            {
                ReservedQueue.Add(item);
            }

            ActionCount++;
            return item;
        }

        /// <summary>
        /// get the turn object which is search from object list using actor type.
        /// 액션 타입에 의해 적용시킬 플레이어(현재 플레이어, 지목한 플레이어, 모든 플레이어)를 구분한다!!
        /// </summary>
        /// <param name="actorType"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        static private CTurnObject GetObjectByActorType(ActorType actorType, object[] parameters = null)
        {
            // Actor types with no matching case return null.
            CTurnObject objectFound = null;

            switch(actorType)
            {
                case ActorType.PlayerActive:
                    {
                        objectFound = GameController.Instance.CurrentPlayer;
                    }
                    break;
                case ActorType.PlayerOppAnyBody:
                    {
                        CPlayer current = GameController.Instance.CurrentPlayer;
                        List<CPlayer> opponents = new List<CPlayer>(GameController.Instance.Players);
                        
                        // remove bankruptcyed players...remove null 
                        opponents.RemoveAll((item) => item == null || item.IsBankrupted);
                        // remove the current player 
                        opponents.RemoveAll((item) => item == current);
                        
                        // Worked: with four players, one bankrupt and the current one excluded,
                        // two candidates remain, and Random.Range(0, 2), whose upper bound is
                        // exclusive, picks index 0 or 1.
                        int rand = UnityEngine.Random.Range(0, opponents.Count);
                        objectFound = opponents[rand];
                    }
                    break;
                case ActorType.PlayerAll:
                    {
                        // Unlike PlayerOppAnyBody, the current player stays a candidate here.
                        List<CPlayer> opponents = new List<CPlayer>(GameController.Instance.Players);
                        // remove bankruptcyed players...remove null 
                        opponents.RemoveAll((item) => item == null || item.IsBankrupted);
                        
                        int rand = UnityEngine.Random.Range(0, opponents.Count);
                        objectFound = opponents[rand];
                    }
                    break;
                case ActorType.PlayerWithIndex:
                    {
                        if (parameters != null && parameters.Length > 0)
                        {
                            // parameters[0] is unboxed as int, so it must hold a boxed int.
                            int player_index = (int)parameters[0];
                            objectFound = GameController.Instance.GetPlayerByIndex(player_index);
                        }
                        else
                        {
                            objectFound = GameController.Instance.CurrentPlayer;
                        }
                    }
                    break;
                case ActorType.BlockActivePlayerOn:
                    {
                        CPlayer player = GameController.Instance.CurrentPlayer;
                        objectFound = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(player);
                    }
                    break;
                case ActorType.BlockByCityIndex:
                    {
                        if (parameters != null && parameters.Length > 0)
                        {
                            int city_index = (int)parameters[0];
                            objectFound = SingletonGO<LandMGR>.Instance.GetLandByCityIndex(city_index);
                        }
                    }
                    break;
                case ActorType.BlockByProperty:
                    {
                        if (parameters != null && parameters.Length > 0)
                        {
                            int block_type = (int)parameters[0];
                            List<CBlock> lands = SingletonGO<LandMGR>.Instance.GetLandsByBlockType(block_type);
                            if (lands != null && lands.Count > 0)
                            {
                                // The first land of that block type is used, not a random one.
                                objectFound = lands[0];
                            }
                        }
                    }
                    break;
                case ActorType.BlockRandom:
                    {
                        List<CBlock> lands = SingletonGO<LandMGR>.Instance.CopiedLands;
                        if (lands != null && lands.Count > 0)
                        {
                            objectFound = lands[UnityEngine.Random.Range(0, lands.Count)];
                        }
                    }
                    break;
                case ActorType.BlockByRandomCity:
                    {
                        List<CBlock> lands = SingletonGO<LandMGR>.Instance.GetLandsByCityProperty(1);
                        if (lands != null && lands.Count > 0)
                        {
                            objectFound = lands[UnityEngine.Random.Range(0, lands.Count)];
                        }
                    }
                    break;
                case ActorType.BlockByRandomAndNotEmptyCity:
                    {
                        List<CBlock> lands = SingletonGO<LandMGR>.Instance.GetLandsByCityProperty(1);
                        // RemoveAll filters the list returned by GetLandsByCityProperty in place;
                        // the next case keeps only empty lands by the opposite test.
                        lands.RemoveAll((item) => item.IsEmpty == true);
                        if (lands != null && lands.Count > 0)
                        {
                            objectFound = lands[UnityEngine.Random.Range(0, lands.Count)];
                        }
                    }
                    break;
                case ActorType.BlockByRandomAndEmptyCity:
                    {
                        List<CBlock> lands = SingletonGO<LandMGR>.Instance.GetLandsByCityProperty(1);
                        lands.RemoveAll((item) => item.IsEmpty != true);
                        if (lands != null && lands.Count > 0)
                        {
                            objectFound = lands[UnityEngine.Random.Range(0, lands.Count)];
                        }
                    }
                    break;
            }
            return objectFound;
        }

        public void TurnProcess(int turnCount, int phaseCount)
        {
            var currentPlayer = GameController.Instance.CurrentPlayer;
            if (currentPlayer == null)
                return;

            // 턴 시작(툭!) 무시.
            // 착지 작업도 실제로 수행되야 함.
            // 아래 코드의 SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(currentPlayer) 에서 반환되는 블록은
            // 실제 지형 블럭이 아닌 오직 도착지점임.
            // Do not ignore the turn start(turn start) action.
            // Turn start does not arrive.
            // GetLandByPlayerLocatedOn(currentPlayer) this function is returning the real block. 
            // It is arrival point not the real block object(destination)
            var currentLand = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(currentPlayer);
            // With no land under the player, no dice request is made from here either.
            if (currentLand == null)
                return;

            if (currentLand.DoTurnStartAction()) // currentLand is CLand
            {
                // do not request for next phase.
                // it will be handled through "TURN_LANDED" event handler
                // DoTurnStartAction -> CLand.OnLanded -> GameController.Instance.TurnPlayerLanded -> SingletonGO<JCEventProcessor>.Instance.StartTurnEvent(player, LogTurnState.TURN_LANDED); ---> Business.cs

            }
            else
            {
                // phase progress must be -1(ready to roll) not zero(roll)
                SingletonGO<DiceMGR>.Instance.RequestToRollDiceForPhaseProgress(currentPlayer, turnCount, phaseCount, -1, true);
            }
        }

        /// <summary>
        /// when received the "exit game response" packet, using this function.
        /// </summary>
        public void StopNextAction()
        {
            // Only Play clears the flag again; the count reset here is not restored.
            m_IsStopNextAction = true;
            ActionCount = 0;
        }

        /// <summary>
        /// play the action after stop the next action
        /// </summary>
        public void Play()
        {
            m_IsStopNextAction = false;
        }

        public void OnExitGame()
        {
            // The running action is released first, then this component's coroutines are stopped,
            // then queue feeding stops.
            CancelCurrentAction();
            StopAllCoroutines();
            StopNextAction();
        }

        /// <summary>
        /// after the game has done, cancel doing the CurrentAction
        /// </summary>
        public void CancelCurrentAction()
        {
            // CurrentAction keeps its reference after Release until UpdateAction, PassTurn, Reset
            // or Release clears it.
            if (CurrentAction != null)
                CurrentAction.Release();
        }
    }
}
