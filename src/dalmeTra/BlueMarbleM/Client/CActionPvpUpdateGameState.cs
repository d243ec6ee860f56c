/*
 * Applies one server game-state update packet to the PvP board as a queued action. Enter parses
 * the packet's top-level keys once into an ordered list of PriorityData entries. When the packet
 * has a MoveResult, Enter also starts a separate player-move action. Update hands the list to
 * UpdateDataQueues, which handles one head entry per call. State changes, pay records and event
 * removals run synchronously. Event creations and updates stay at the head, with isWaitCallBack
 * set, until a completion callback or coroutine clears the flag and removes them.
 */
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Holds per-packet state across frames: the parsed entry list, the wait flag and the spawned
    /// move action. Because isParse is never cleared in this class, an instance builds its list
    /// only from the first packet it enters with.
    /// </summary>
    public sealed class CActionPvpUpdateGameState : CActionBase
    {
        #region 서버 패킷 명칭
        /// <summary>
        /// Top-level keys of the packet's Param dictionary. Created, Updated and Removed are also
        /// looked up inside the Events object. Lands, Room and Users are looked up inside an
        /// Updated entry.
        /// </summary>
        public const string CommonPacketMoveResult = "MoveResult";
        public const string CommonPacketEvents = "Events";
        public const string CommonPacketUpdated = "Updated";
        public const string CommonPacketRemoved = "Removed";
        public const string CommonPacketCreated = "Created";
        public const string CommonPacketPayRecord = "PayRecord";
        public const string CommonPacketLands = "Lands";
        public const string CommonPacketRoom = "Room";
        public const string CommonPacketUsers = "Users";
        #endregion
        /// <summary>
        /// 이동 결과에 따른 남은 턴 수를 업데이트 해주기 위해서 임시로 값을 넣어줌
        /// </summary>
        private int withStep = -1;
        /// <summary>
        /// Selects the branch in ParseChildObject. Only UPDATED reads any data; CREATED and REMOVED
        /// entries pass through without effect.
        /// </summary>
        private enum eParseCommonStateType
        {
            CREATED = 0,
            REMOVED,
            UPDATED
        }
        /// <summary>
        /// Tag stored with each queued entry. ParseAndBuildQueueDatas picks the tag from the key
        /// the entry came from, and UpdateDataQueues switches on it.
        /// </summary>
        public enum PacketType
        {
            Create = 0,
            Remove,
            Update,
            EventCreate,
            EventRemove,
            EventUpdate,
            PayRecord,
            MoveResult
        }
        /// <summary>
        /// Pairs a queue tag with the JSON object it applies to. The dictionary reference is stored
        /// as given, so later reads see the same object the packet holds.
        /// </summary>
        public struct PriorityData
        {
            public PacketType m_PacketType;
            public IDictionary<string, JToken> m_Data;

            public PriorityData(PacketType packet, IDictionary<string, JToken> data)
            {
                m_PacketType = packet;
                m_Data = data;
            }

            public PacketType Packet { get { return m_PacketType; } }
            public IDictionary<string, JToken> Data { get { return m_Data; } }
        }

        /// <summary>
        /// Set after the first parse, so the list is built once per instance even if Enter runs
        /// again. Update only starts draining the list once this is set.
        /// </summary>
        private bool isParse;
        /// <summary>
        /// True while the head entry is an event create or update waiting for its completion.
        /// UpdateDataQueues does nothing while it is set, so the next entry cannot start before the
        /// current event's camera and popup sequence releases it.
        /// </summary>
        private bool isWaitCallBack;
        /// <summary>
        /// Used as a first-in, first-out list with the head at index 0. Synchronous cases remove
        /// the head before doing their work; callback cases remove it only in their completion
        /// path.
        /// </summary>
        private List<PriorityData> m_PriorityDataQueues = new List<PriorityData>();
        private PacketEvent packetEvent;
        /// <summary>
        /// Cleared on each Enter and set only when the packet has a MoveResult key. Update keeps
        /// the action running until this action reports IsDone.
        /// </summary>
        private CActionBase moveResultAction;

        /// <summary>
        /// Binds this action to the update-game-state server command and registers it in ordered
        /// queue mode, with ActorType.None for both actor arguments.
        /// </summary>
        public CActionPvpUpdateGameState()
        {
            Command = H_SERVERPACKET.UPDATEGAMESTATE_S2AC;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None);
        }

        /// <summary>
        /// Prepares the action for one packet. Params[0] must hold the PacketEvent, and the direct
        /// cast throws InvalidCastException for any other type.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            moveResultAction = null;
            packetEvent = (PacketEvent)Params[0];
            // Editor-only trace of replayed packets; it does not change any processing.
            if (Application.isEditor && GameClient.Instance.ReplayMode) 
            {
                Debug.LogWarningFormat("<color=magenta>Replay Packet ==> Command: {0}, Raw: {1}</color>", packetEvent.Command, packetEvent.Raw);
            }

            if (!isParse)
            {
                // Parsed only on the first Enter. A later Enter keeps the existing list but still
                // reads Params[0] again and can request another move action.
                ParseAndBuildQueueDatas(packetEvent);
                isParse = true;
            }

            if (packetEvent.Param.Keys.Contains(CommonPacketMoveResult))
            {
                // The whole packet event goes to the move action. The returned handle is kept so
                // Update can wait for the move to finish while the queue drains on the same
                // frames.
                moveResultAction = ActionMGR.Instance.RequestAction(typeof(CActionPvpPlayerMove), new object[] { packetEvent });
            }
        }

        /// <summary>
        /// Returns true when the action is finished. Each call advances the list by at most one
        /// entry, so a packet with four synchronous entries needs at least four calls. An entry
        /// waiting on a callback holds the list until its completion runs.
        /// </summary>
        public override bool Update(float deltaTime)
        {
            // 게임 다시보기가 중단된 상태라면 Done 처리
            if (GameController.Instance != null && GameController.Instance.ReplayStop)
            {
                // A stopped replay ends the action at once, even with entries still in the list.
                return true;
            }

            if (isParse)
            {
                UpdateDataQueues();
            }

            // When the packet carries a MoveResult, the action is not done while the spawned
            // move action is still running. Queued entries are processed on the same frames while
            // the move runs.
            if (moveResultAction != null && !moveResultAction.IsDone)
            {
                return false;
            }

            // In either case, the action finishes only after every queued entry has been
            // removed. An entry that is still waiting on a callback counts as pending.
            if (m_PriorityDataQueues.Count > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles only the head entry. For Create, Update, Remove, EventRemove and PayRecord, the
        /// head is removed before the work runs, so anything added during the work lands behind the
        /// remaining entries. For EventCreate and EventUpdate, the head stays in place until the
        /// completion path removes it.
        /// </summary>
        void UpdateDataQueues()
        {
            if (m_PriorityDataQueues.Count == 0 || isWaitCallBack)
            {
                return;
            }

            PriorityData data = m_PriorityDataQueues[0];
            switch (data.Packet)
            {
                case PacketType.Create:
                    {
                        m_PriorityDataQueues.RemoveAt(0);
                        ParseChildObject(eParseCommonStateType.CREATED, data.Data);
                        break;
                    }
                case PacketType.Update:
                    {
                        m_PriorityDataQueues.RemoveAt(0);
                        ParseChildObject(eParseCommonStateType.UPDATED, data.Data);
                        break;
                    }
                case PacketType.Remove:
                    {
                        m_PriorityDataQueues.RemoveAt(0);
                        ParseChildObject(eParseCommonStateType.REMOVED, data.Data);
                        break;
                    }
                case PacketType.EventCreate:
                    {
                        // Must be set before CreateEvent runs. For types 101, 102, 104, unknown
                        // types and null data, the completion runs inside the call and clears this
                        // flag; setting it afterwards would leave the list blocked.
                        isWaitCallBack = true;
                        CreateEvent(data.Data, EventCreateStartCallBack, EventCreateCompleteCallBack);
                        break;
                    }
                case PacketType.EventUpdate:
                    {
                        // Set before dispatch because UpdateEvent can finish inside the call. It
                        // does so through a completion with no wait, or for types 101 and 102 by
                        // clearing the flag and removing the head itself.
                        isWaitCallBack = true;
                        UpdateEvent(data.Data, EventUpdateStartCallBack, EventUpdateCompleteCallBack);
                        break;
                    }
                case PacketType.EventRemove:
                    {
                        m_PriorityDataQueues.RemoveAt(0);
                        RemoveEvent(data.Data);
                        break;
                    }
                case PacketType.PayRecord:
                    {
                        m_PriorityDataQueues.RemoveAt(0);
                        // The pay record object is passed to GameController unchanged; this case
                        // sets no flags and needs no callback.
                        GameController.Instance.CreatePayRecord(data.Data);
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies one Created, Updated or Removed state object. Only UPDATED reads the data, in
        /// the order lands, room, users. The isDirty flag is shared by the three parsers, so ranks
        /// are recalculated at most once per object, and only when money or a building level
        /// changed.
        /// </summary>
        void ParseChildObject(eParseCommonStateType type, IDictionary<string, JToken> data)
        {
            bool isDirty = false;
            switch (type)
            {
                case eParseCommonStateType.UPDATED:
                    {
                        // 영지 파싱
                        if (data.ContainsKey(CommonPacketLands))
                        {
                            // Lands and Users must be JSON arrays and Room a JSON object; the
                            // casts throw for any other token kind.
                            ParseLands((IList)data[CommonPacketLands], ref isDirty);
                        }

                        // 게임 상태 파싱
                        if (data.ContainsKey(CommonPacketRoom))
                        {
                            ParseRoom((IDictionary<string, JToken>)data[CommonPacketRoom], ref isDirty);
                        }

                        if (data.ContainsKey(CommonPacketUsers))
                        {
                            ParseUsers((IList)data[CommonPacketUsers], ref isDirty);
                        }
                        break;
                    }
                case eParseCommonStateType.CREATED:
                    break;
            }

            // 한개의 동기화 패킷이 처리가 끝나면 등수를 계산한다.
            if (isDirty)
            {
                // Example: an Updated object whose Users array changes two players' Money sets
                // isDirty twice, which still gives one RefreshPlayersRankByAssets call.
                GameController.Instance.RefreshPlayersRankByAssets();
            }
        }

        /// <summary>
        /// 이벤트 시작 콜백. 주체 이벤트 발생지와 타겟팅 이벤트용입니다.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="eventId"></param>
        /// <param name="source"></param>
        void EventCreateStartCallBack(int eventType, int eventId, CBlock source)
        {
            // 현재 처리되는 블럭이 null이면 리턴
            if (source == null)
            {
                // CreateEvent calls this only when the event data has ZoomIn equal to 1, before
                // the event itself is created. A null source ends the callback with no camera move
                // and no player change.
                return;
            }

            //이벤트 타입에 맞는 카메라 무빙
            switch (eventType)
            {
                /// = 럭키존
                case 1:
                /// = 찬스키 [명성/파괴]
                case 2:
                    {
                        // 도네이션 이벤트 에서는 포커싱 하지 않음
                        if (eventId == 1000 || eventId == 2000)
                        {
                            return;
                        }

                        // For types 1 and 2, except event ids 1000 and 2000, the camera follows
                        // the origin block. The players hidden here are shown again by
                        // EventCreateCompleteCallBack.
                        SingletonGO<CamMGR>.Instance.FollowEvent(source.gameObject);

                        //CBlock source 에 있는 플레이어들을 사라지게 한다.
                        List<CPlayer> players = source.PlayersOnTheLandBlock;
                        if (players != null)
                        {
                            for (int i = 0; i < players.Count; i++)
                            {
                                CPlayer player = players[i];
                                if (player == null)
                                {
                                    continue;
                                }

                                player.Visible = false;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 이벤트 완료 콜백. 주체 이벤트 발생지와 타겟팅 이벤트용입니다.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="source"></param>
        void EventCreateCompleteCallBack(int eventType, CBlock source)
        {
            // Completion for a created event. It is handed to EventMGR.CreateEventPvp for types 1
            // to 4 and 10, and called directly by CreateEvent otherwise. It shows the source
            // block's players whether or not the start callback hid them.
            if (source != null)
            {
                //CBlock source 에 있는 플레이어들을 나타나게 한다.
                List<CPlayer> players = source.PlayersOnTheLandBlock;
                if (players != null)
                {
                    for (int i = 0; i < players.Count; i++)
                    {
                        CPlayer player = players[i];
                        if (player == null)
                        {
                            continue;
                        }

                        player.Visible = true;
                    }
                }
            }

            // Clearing the flag and removing the head together end the wait. The next Update call
            // then moves on to the following entry.
            isWaitCallBack = false;
            // 뒤늦게 제거해주는 이유는 처리 도중 큐에 데이터가 추가되어서 stackOverflow가 발생할 가능성이 있기 때문입니다.
            if (m_PriorityDataQueues.Count > 0)
            {
                m_PriorityDataQueues.RemoveAt(0);
            }
        }

        /// <summary>
        /// 이벤트 시작 콜백. 주체 이벤트 발생지와 타겟팅 이벤트용입니다.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="eventId"></param>
        /// <param name="source"></param>
        /// <param name="targets"></param>
        void EventUpdateStartCallBack(int eventType, int eventId, CTurnObject source, List<CTurnObject> targets)
        {
            // 현재 처리되는 블럭이 null이면 리턴
            if (source == null)
            {
                // UpdateEvent calls this after dispatch, and only while the wait is still pending
                // and the event has targets. The eventId argument is the HolderId from the data,
                // so the 1000 and 2000 check compares against that value.
                return;
            }

            //이벤트 타입에 맞는 카메라 무빙
            switch (eventType)
            {
                /// = 럭키존
                case 1:
                /// = 찬스키 [명성/파괴]
                case 2:
                    {
                        // 도네이션 이벤트라면 움직이지 않는다.
                        if (eventId == 1000 || eventId == 2000)
                        {
                            return;
                        }

                        //CBlock source 에 있는 플레이어들을 사라지게 한다.
                        if (source is CBlock)
                        {
                            CBlock block = ((CBlock)source);
                            List<CPlayer> players = block.PlayersOnTheLandBlock;
                            if (players != null)
                            {
                                // 임시로 그리는 이벤트에만 타격대상 플레이어가 사라지고, 나머지 경우에는 플레이어들을 나타나게합니다.
                                for (int i = 0; i < players.Count; i++)
                                {
                                    CPlayer player = players[i];
                                    if (player == null)
                                    {
                                        continue;
                                    }

                                    // withStep comes from this packet's MoveResult. With 0, the
                                    // players stay visible; with -1 (no MoveResult) or any other
                                    // step, they are hidden. Example: WithStep 3 hides everyone on
                                    // the block until coUpdateFinalComplete shows them again.
                                    bool targetVisible = withStep == 0? true : false;
                                    player.Visible = targetVisible;
                                }
                            }
                        }
                        break;
                    }
                    // = 트레져 찬스키
                case 9:
                    // Type 9 leaves the camera and the players unchanged.
                    break;
            }
        }

        /// <summary>
        /// 이벤트 완료 콜백. 주체 이벤트 발생지와 타겟팅 이벤트용입니다.
        /// </summary>
        /// <param name="eventInfo"></param>
        /// <param name="source"></param>
        /// <param name="targets"></param>
        void EventUpdateCompleteCallBack(Dictionary<string, int> eventInfo, CTurnObject source, List<CTurnObject> targets)
        {
            // Completion for an updated event. It is called by EventMGR, by a CNetPlayer update
            // method, or directly by UpdateEvent. A null eventInfo leaves type and id at -1, which
            // skips the camera step, so the coroutine runs with no wait.
            float waitingTime = 0f;
            int eventType = -1;
            int eventId = -1;
            if (eventInfo != null)
            {
                // A missing key keeps -1, which matches no case below.
                eventType = eventInfo.ContainsKey("eventType") ? eventInfo["eventType"] : -1;
                eventId = eventInfo.ContainsKey("eventId") ? eventInfo["eventId"] : -1;
            }

            //이벤트 타입에 맞는 카메라 무빙
            switch (eventType)
            {
                // = 럭키존
                case 1:
                // = 찬스키 [명성/파괴]
                case 2:
                    {
                        // 도네이션 이벤트 에서는 포커싱 하지 않음
                        if (eventId == 1000 || eventId == 2000)
                        {
                            break;
                        }

                        // 금액 또는 등급 이펙트 표시가 중복으로 나오는 문제로 인해서 아이템 변경점에 카메라 포커싱을 따로 처리한다.
                        List<UnityEngine.GameObject> targetGameObjects = new List<GameObject>();
                        // The camera target list always starts with the source, so types 1 and 2
                        // expect a non-null source here.
                        targetGameObjects.Add(source.gameObject);

                        //  명성 파괴 찬스키는 따로 처리한다.
                        if (eventType == 2 && targets != null && targets.Count > 0)
                        {
                            // For type 2, the targets are added after the source when the first
                            // target is non-null, so the camera frames the origin together with
                            // the affected objects.
                            CTurnObject turnObject = targets[0];
                            if (turnObject != null)
                            {
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    CTurnObject targetObject = targets[i];
                                    targetGameObjects.Add(targetObject.gameObject);
                                }
                            }
                        }
                        // FollowEvent returns the time the coroutine waits on. Every other case
                        // leaves it at 0.
                        waitingTime = SingletonGO<CamMGR>.Instance.FollowEvent(targetGameObjects);
                        break;
                    }
                // = 트레져 찬스키 등은 따로 처리하지 않는다.
                case 9:
                    {
                        break;
                    }
            }

            // 코루틴으로 처리합니다.
            ActionMGR.Instance.StartCoroutine(coUpdateFinalComplete(eventType, eventId, source, targets, waitingTime));
        }

        /// <summary>
        /// Finishes an updated event in timed steps: popup on the block, wait, release of the queue
        /// head, popup recycled, second wait, players shown. Example with waitingTime 2: the popup
        /// stays 2 * 0.5 + 1 = 2 seconds, the head is removed, then 1 more second passes. With
        /// waitingTime 0, nothing yields, so all steps finish inside StartCoroutine.
        /// </summary>
        IEnumerator coUpdateFinalComplete(int eventType, int eventId, CTurnObject source, List<CTurnObject> targets, float waitingTime)
        {
            // Only a CBlock source gets the popup and the player restore; other CTurnObject
            // sources skip both.
            CBlock block = (source != null && source is CBlock) ? (CBlock)source : null;
            UI_BlockEventInfoPopup eventInfoPopup = null;
            // 이벤트 타입에 맞는 카메라 무빙
            switch (eventType)
            {
                // = 럭키존, 찬스키
                // 이벤트가 발생되는 블럭에 팝업 (이벤트 팝업) 진행
                case 1:
                case 2:
                    {
                        //  도네이터 이벤트라면 이벤트 팝업을 출력하지 않는다.
                        if (eventId == 1000 || eventId == 2000)
                        {
                            break;
                        }

                        if (block != null)
                        {
                            // The popup comes from the in-game UI pool and is returned with
                            // InGamePoolManager.Recycle below. The block balloon is hidden for the
                            // same span.
                            eventInfoPopup = (UI_BlockEventInfoPopup)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_BlockEventInfoPopup");
                            //  심플 모드를 사용한다.
                            eventInfoPopup.Init(eventId);

                            if (block.blockBalloon != null)
                            {
                                block.blockBalloon.SetActive(false);
                            }
                        }
                        break;
                    }
            }

            // 팝업 보여주는 시간
            if (waitingTime > 0f)
            {
                yield return new WaitForSeconds(waitingTime * 0.5f + 1.0f);
            }

            // The wait is released before the popup is recycled and before the second delay. The
            // next queued entry can therefore start while this coroutine is still finishing.
            isWaitCallBack = false;
            // 뒤늦게 제거해주는 이유는 처리 도중 큐에 데이터가 추가되어서 stackOverflow가 발생할 가능성이 있기 때문입니다.
            if (m_PriorityDataQueues.Count > 0)
            {
                m_PriorityDataQueues.RemoveAt(0);
            }

            // 이벤트 팝업 삭제
            if (eventInfoPopup != null)
            {
                InGamePoolManager.Recycle(eventInfoPopup.gameObject);

                // block is non-null here, because a popup is only spawned for a CBlock source.
                if (block.blockBalloon != null)
                {
                    block.blockBalloon.SetActive(true);
                }
            }

            // 팝업 끝난 후 카메라 움직이는 딜래이
            if (waitingTime > 0f)
            {
                yield return new WaitForSeconds(waitingTime * 0.5f);
            }

            //cBlockSource 에 있는 플레이어들을 나타나게 한다.
            if (block != null)
            {
                List<CPlayer> players = block.PlayersOnTheLandBlock;
                if (players != null)
                {
                    for (int i = 0; i < players.Count; i++)
                    {
                        players[i].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the packet's top-level keys into queue entries in the enumeration order of Param,
        /// so that order decides processing order. Each key adds one entry, except Events, which
        /// adds one entry per element of its Created, Updated and Removed arrays, in that order.
        /// Unknown keys are ignored.
        /// </summary>
        void ParseAndBuildQueueDatas(PacketEvent packetEvent)
        {
            // Updated, Created, Removed 필드 별로 처리해준다.
            IDictionary<string, JToken> Param = packetEvent.Param;
            // withStep is reset so a packet without MoveResult leaves it at -1. Only the start
            // callback of updated events reads it.
            withStep = -1;
            foreach (var pair in Param)
            {
                if (pair.Key.Equals(CommonPacketMoveResult))
                {
                    // Only the first MoveResult element is read, and it must carry WithStep.
                    // MoveResult adds no queue entry.
                    IList array = (IList)pair.Value;
                    IDictionary<string, JToken> jsonTokens = (IDictionary<string, JToken>)array[0];
                    int step = Convert.ToInt32(jsonTokens["WithStep"]);
                    withStep = step;
                }
                else 
                { 
                    // Every other value is cast to a JSON object; a null value is skipped without
                    // adding an entry.
                    IDictionary<string, JToken> data = (IDictionary<string, JToken>)pair.Value;
                    if (data == null)
                    {
                        continue;
                    }

                    if (pair.Key.Equals(CommonPacketUpdated))
                    {
                        m_PriorityDataQueues.Add(new PriorityData(PacketType.Update, data));
                    }
                    else if (pair.Key.Equals(CommonPacketRemoved))
                    {
                        m_PriorityDataQueues.Add(new PriorityData(PacketType.Remove, data));
                    }
                    else if (pair.Key.Equals(CommonPacketCreated))
                    {
                        m_PriorityDataQueues.Add(new PriorityData(PacketType.Create, data));
                    }
                    else if (pair.Key.Equals(CommonPacketEvents))
                    {
                        // Example: Events with Created [a, b] and Updated [c] queues EventCreate
                        // a, EventCreate b, then EventUpdate c. Each one waits for its own
                        // completion in turn.
                        if (data.ContainsKey(CommonPacketCreated))
                        {
                            IList eventArray = (IList)data[CommonPacketCreated];
                            for (int i = 0; i < eventArray.Count; i++)
                            {
                                IDictionary<string, JToken> eventItem = (IDictionary<string, JToken>)eventArray[i];
                                m_PriorityDataQueues.Add(new PriorityData(PacketType.EventCreate, eventItem));
                            }
                        }

                        if (data.ContainsKey(CommonPacketUpdated))
                        {
                            IList eventArray = (IList)data[CommonPacketUpdated];
                            for (int i = 0; i < eventArray.Count; i++)
                            {
                                IDictionary<string, JToken> eventItem = (IDictionary<string, JToken>)eventArray[i];
                                m_PriorityDataQueues.Add(new PriorityData(PacketType.EventUpdate, eventItem));
                            }
                        }

                        if (data.ContainsKey(CommonPacketRemoved))
                        {
                            IList eventArray = (IList)data[CommonPacketRemoved];
                            for (int i = 0; i < eventArray.Count; i++)
                            {
                                IDictionary<string, JToken> eventItem = (IDictionary<string, JToken>)eventArray[i];
                                m_PriorityDataQueues.Add(new PriorityData(PacketType.EventRemove, eventItem));
                            }
                        }
                    }
                    else if (pair.Key.Equals(CommonPacketPayRecord))
                    {
                        m_PriorityDataQueues.Add(new PriorityData(PacketType.PayRecord, data));
                    }
                }
            }
        }

        /// <summary>
        /// Applies per-player changes from an Updated Users array. Ids resolve through
        /// GetTargetPlayer, and entries with no matching player are skipped. Bankruptcy is handled
        /// before Money and GoldKey, and only Money marks the ranking as dirty.
        /// </summary>
        void ParseUsers(IList datas, ref bool isDirty)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                IDictionary<string, JToken> jsonTokens = (IDictionary<string, JToken>)datas[i];
                // Id must be present and convertible to long; the explicit JToken cast throws
                // otherwise.
                long userId = (long)jsonTokens["Id"];
                CPlayer player = GetTargetPlayer(userId);
                if (player == null)
                {
                    continue;
                }

                if (jsonTokens.ContainsKey("Bankrupt"))
                {
                    // Bankrupt is optional. Zero or negative values are ignored, so only a
                    // positive value triggers ProcessPlayerBankrupt.
                    int isBankrupt = Convert.ToInt32(jsonTokens["Bankrupt"]);
                    //  파산 여부가 값이 있을때만 처리한다.
                    if (isBankrupt > 0)
                    {
                        ProcessPlayerBankrupt(jsonTokens, player);
                    }
                }

                if (jsonTokens.ContainsKey("Money"))
                {
                    long changedMoney = (long)jsonTokens["Money"];
                    player.SetMoney(changedMoney);
                    isDirty = true;
                }

                if (jsonTokens.ContainsKey("GoldKey"))
                {
                    IList cardIdDatas = (IList)jsonTokens["GoldKey"];
                    ProcessPlayerGoldKey(player, cardIdDatas);
                }
            }
        }

        void ProcessPlayerBankrupt(IDictionary<string, JToken> userData, CPlayer player)
        {
            // Every bankrupt player gets the HUD bankruptcy state. The exit prompt, point value
            // and voice line are handled only for the local user's player.
            if (userData == null)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            player.HudInstance.SetBankruptcy();
            if ((player as CNetPlayer).IsUserPlayer)
            {
                //  게임 종료가 됬는지 확인하고... 퇴장 Pop이 열려있는지 하는것을 확인한다.
                GameController gameController = GameController.Instance;
                // ShowExitInVersusMode runs only while the game has not ended and PlayerCount is
                // above 2. Example: with three players the prompt opens; with two it does not.
                if (gameController != null && gameController.IsGameEnd == false && gameController.PlayerCount > 2)
                {
                    AppMGR.Instance.ShowExitInVersusMode();
                }

                if (userData.ContainsKey("GetPoint"))
                {
                    // GetPoint is stored in GameController.MinusPoint rather than shown here.
                    int getpoint = Convert.ToInt32(userData["GetPoint"]);
                    //  게임 결과 화면으로 이동하여 처리하도록 한다.
                    gameController.MinusPoint = getpoint;
                }

                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Bankruptcy1", SoundInfoData.SoundType.VOICE);
            }
        }

        void ProcessPlayerGoldKey(CPlayer player, IList cardIdDatas)
        {
            // Converts the GoldKey array to int ids in order and passes the full list to the
            // player's 3D UI. An empty array still calls UpdateCards, with an empty list.
            if (player == null)
            {
                return;
            }
            if (cardIdDatas == null)
            {
                return;
            }
            List<int> cards = new List<int>();
            if (cardIdDatas.Count > 0)
            {
                for (int i = 0; i < cardIdDatas.Count; i++)
                {
                    // UI에 표시하기 위해서 골드 카드의 아이디를 모은다.
                    int cardId = Convert.ToInt32(cardIdDatas[i]);
                    cards.Add(cardId);
                }
            }
            player.UI3d.UpdateCards(cards);
        }

        /// <summary>
        /// Reads the Room object of an Updated entry and opens the event warning popup once. A
        /// negative OwnerId or MonoState ends the method before anything is shown. Color is
        /// required, IsFirst is optional and compared with 1, and Lands keeps only non-negative Id
        /// values. Example: Lands [{Id:5},{Id:-1},{}] gives [5].
        /// </summary>
        void ParseRoom(IDictionary<string, JToken> data, ref bool isDirty)
        {
            // 실제 값을 넣어줌
            long TurnNumber = -1;
            // UserId -> OwnerId
            TurnNumber = (long)data["OwnerId"];

            // 무효한 유저 ID면 리턴
            if (TurnNumber < 0)
            {
                return;
            }

            CPlayer player = null;
            GameController gameController = GameController.Instance;
            // player stays null when GameController is missing or no player has that turn, and is
            // passed on unchanged to PvPInit.
            if (gameController != null)
            {
                player = gameController.GetPlayerByTurn(TurnNumber);
            }

            // MonoState -> GameState
            int MonoState = Convert.ToInt32(data["MonoState"]);

            // 무효한 상태면 리턴
            if (MonoState < 0)
            {
                return;
            }

            int colorType = -1;
            colorType = Convert.ToInt32(data["Color"]);

            int firstorder = -1;
            if (data.ContainsKey("IsFirst"))
            {
                firstorder = Convert.ToInt32(data["IsFirst"]);
            }

            // Lands
            List<int> created = null;
            if (data.ContainsKey(CommonPacketLands))
            {
                created = new List<int>();
                IList<JToken> lands = (IList<JToken>)data[CommonPacketLands];
                for (int i = 0; i < lands.Count; i++)
                {
                    IDictionary<string, JToken> landProperty = (IDictionary<string, JToken>)lands[i];
                    if (!landProperty.ContainsKey("Id"))
                    {
                        continue;
                    }
                    int blockIndex = Convert.ToInt32(landProperty["Id"]);
                    if (blockIndex > -1)
                    {
                        created.Add(blockIndex);
                    }
                }
            }

            // The popup is created only while GameController.uiEventWarning is null. As long as
            // that reference stays set, later Room updates do nothing here.
            if (GameController.Instance.uiEventWarning == null)
            {
                GameObject popup = ComUtils.AssetBundles.InstantiateGameUI("UI_EventWarning", GameCommon.Anchor_Center);
                GameController.Instance.uiEventWarning = popup;

                UI_EventWarning warning = popup.GetComponent<UI_EventWarning>();
                if (warning != null)
                {
                    bool isFirstPlayer = (firstorder == 1);
                    warning.PvPInit(isFirstPlayer, MonoState, player, created, colorType, false);
                }
            }
        }

        /// <summary>
        /// Applies a typed ResponseCommonCreateLands built from the whole packet. It follows the
        /// same per-land steps as ParseLand: lock, destruction, ownership, effects, building, rate,
        /// toll, destroy check, then the level label. A land whose owner turn resolves to no player
        /// stops after the ownership step, but it is already in the tour list.
        /// </summary>
        void CreateLand(PacketEvent packetEvent, ref bool isDirty)
        {
            ResponseCommonCreateLands response = ResponseGame.Create<ResponseCommonCreateLands>(packetEvent);
            List<CBlock> blptxList = new List<CBlock>();
            if (response.Created.Lands != null)
            {
                for (int i = 0; i < response.Created.Lands.Count; i++)
                {
                    ResponseCommonCreateLands.LandData landData = response.Created.Lands[i];

                    CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(landData.Id);
                    // 영지가 null 처리입니다.
                    if (landBlock == null)
                    {
                        continue;
                    }
                    blptxList.Add(landBlock);

                    CPlayer player = null;
                    // Lock 1 locks and 2 opens; other values leave the lock state unchanged.
                    switch (landData.Lock)
                    {
                        case 1: landBlock.BlockLock(); break;
                        case 2: landBlock.BlockOpen(); break;
                    }

                    // 이미 파괴된 영지라면 폭파상태로 설정합니다.
                    if (landData.Destroyed > 0)
                    {
                        landBlock.BlockDestroy();
                    }

                    // 구입한 토지가 아니면
                    if (landData.OwnerId == 0 || landData.OwnerId == -1)
                    {
                        // Owner 0 and -1 both mean no owning player, so SetOccupied receives a
                        // null player.
                        SetOccupied(landData, landBlock);
                    }
                    else // 구입한 토지면.
                    {
                        player = GameController.Instance.GetPlayerByTurn(landData.OwnerId);
                        if (player == null)
                        {
                            continue;
                        }

                        // Occupation is requested again only when the block's current owner
                        // differs from the resolved player.
                        if (landBlock.Owner == null ||
                            landBlock.Owner != player)
                        {
                            SetOccupied(landData, landBlock, player);
                        }
                    }

                    // 영지의 변경점 효과 표시(NoticeFx)
                    ShowLandEffect(landData, player, landBlock);

                    //// ==========  빌딩 관련 로직을 처리합니다.
                    LandDataUpdateSubProcSetBuilding(landData, player, landBlock, ref isDirty);

                    //// ==========  배율을 갱산 합니다.
                    LandDataUpdateSubProcSetRate(landData, landBlock, player);

                    //// ==========  톨을 갱신합니다.
                    LandDataUpdateSubProcSetToll(landData, landBlock, player);

                    //// ==========  토지의 파괴를 처리합니다.
                    LandDataUpdateSubProcSetDestroy(landData, landBlock, player);

                    // 랜드를 호버됬을 때 남은 게임 턴 수 표시 및 팻말 표시(0)
                    landBlock.SetBlockLevelUI(landData.ConstLevel);
                }
            }

            // When LandMGR has a lock list and it is empty, the last destination sign is
            // activated.
            if (SingletonGO<LandMGR>.Instance.LockObjList != null && SingletonGO<LandMGR>.Instance.LockObjList.Count == 0)
            {
                if (SingletonGO<LandMGR>.Instance.fx_LastDestSign != null)
                {
                    SingletonGO<LandMGR>.Instance.fx_LastDestSign.SetActive(true);
                }
            }

            //적용 중인 투어 지역을 다시 표시한다.
            for (int i = 0; i < blptxList.Count; i++)
            {
                var block = blptxList[i];
                if (block == null)
                {
                    continue;
                }
                SingletonGO<LandMGR>.Instance.ShowTourBuffFx(block);
            }
        }

        /// <summary>
        /// Blocks of type 3 are always occupied with count 0; other blocks take the land's
        /// CntTimes. The second argument is true on both paths.
        /// </summary>
        void SetOccupied(ResponseCommonCreateLands.LandData landData, CBlock block, CPlayer player = null)
        {
            // 명화의 광장은 리셋없이 진행됨.
            if (!block.BlockType(3))
            {
                block.RequestToOccupiedByPlayer(player, true, landData.CntTimes);
            }
            else
            {
                block.RequestToOccupiedByPlayer(player, true, 0);
            }
        }

        void LandDataUpdateSubProcSetToll(ResponseCommonCreateLands.LandData landData, CBlock block, CPlayer player = null)
        {
            /// =  통행료를 업데이트 한다.
            block.SetTollfeeToCityBlock(landData.Toll);
        }

        /// <summary>
        /// Stores the level on the block info first. All buildings are removed only when the new
        /// level is 0, the block still shows a built level, and there is no owning player.
        /// </summary>
        void LandDataUpdateSubProcSetDestroy(ResponseCommonCreateLands.LandData landData, CBlock block, CPlayer player = null)
        {
            // 건물 자체가 파괴되는 경우
            int BuildLevel = landData.BuildLevel;
            block.m_BlockInfoData.BuildLevel = BuildLevel;
            // 건물 자체가 파괴되는놈이면...
            if (BuildLevel == 0 &&
                (int)block.CurBuildLevel > 0 &&
                player == null)
            {
                block.RequestToDestroyAllBuildings();
            }
        }

        /// <summary>
        /// Only owned lands build. The stored level is updated, and when the displayed level
        /// differs, construction up to the new level is requested and isDirty is set. Example:
        /// CurBuildLevel 1 and BuildLevel 3 requests construction to 3; on a type 3 block the rate
        /// tag becomes 4.
        /// </summary>
        void LandDataUpdateSubProcSetBuilding(ResponseCommonCreateLands.LandData landData, CPlayer player, CBlock block, ref bool isDirty)
        {
            if (player == null)
            {
                return;
            }
            // 공용 필드인 Build -> BuildLevel로 변경됨
            int BuildLevel = landData.BuildLevel;
            block.m_BlockInfoData.BuildLevel = BuildLevel;
            if ((int)block.CurBuildLevel != BuildLevel)
            {
                isDirty = true;
                // 토지를 구입하면 건설 배열 레벨대로 순차적으로 보여줌(for 구문)
                // 순차적 건설은 CBlockBuildController() 컴포넌트에서 처리.
                block.BlockBuild.RequestToConstruct((CBlock.eBuildLevel)BuildLevel, player, block.GetConstructSlot(1));

                if (block.BlockType(3))
                {
                    block.SetTagByBuffRate(BuildLevel + 1);
                }
            }
        }

        /// <summary>
        /// Only a positive CntTimes updates the tag, so 0 leaves the previous tag in place.
        /// </summary>
        void LandDataUpdateSubProcSetRate(ResponseCommonCreateLands.LandData landData, CBlock block, CPlayer player)
        {
            //                         ==  배율 뱃지를 갱신합니다.
            if (landData.CntTimes > 0)
            {
                block.SetTagByBuffRate(landData.CntTimes);
            }
        }

        /// <summary>
        /// For each non-null effect, this shows the notice fx named by GetLandBlockFxAssetName,
        /// then runs EffectKind. This version calls ShowNoticeFx even when no name is mapped; the
        /// dictionary version below skips that call.
        /// </summary>
        void ShowLandEffect(ResponseCommonCreateLands.LandData landData, CPlayer player, CBlock landBlock)
        {
            if (landBlock == null)
            {
                return;
            }
            if (landData.Effects == null)
            {
                return;
            }

            // 이펙트가 있으면
            for (int i = 0; i < landData.Effects.Count; i++)
            {
                ResponseCommonCreateLands.LandData.EffectData effectData = landData.Effects[i];
                if (effectData == null)
                {
                    continue;
                }
                int effect = effectData.Id;
                int kind = effectData.Kind;
                int refId = effectData.refId;
                string fxAssetName = GetLandBlockFxAssetName(effect);
                // 이펙트에 ID와 KIND를 읽어들여 어떤 종류인지 확인한다.
                if (landBlock != null)
                {
                    landBlock.ShowNoticeFx(fxAssetName);
                }
                // 이펙트의 종류별로 처리한다.
                EffectKind(kind, refId, landBlock, player, effect);
            }
        }

        /// <summary>
        /// Maps an effect id to a pooled effect asset name. Ids outside the five listed cases
        /// return string.Empty.
        /// </summary>
        string GetLandBlockFxAssetName(int fxId)
        {
            string fxAssetName;
            switch (fxId)
            {
                case 103: fxAssetName = "fx_toll_up"; break;
                case 104: fxAssetName = "fx_toll_down"; break;
                case 105: fxAssetName = "fx_get_money"; break;
                case 108: fxAssetName = "fx_team_skill1"; break;
                case 111: fxAssetName = "fx_duel"; break;
                default: fxAssetName = string.Empty; break;
            }
            return fxAssetName;
        }

        /// <summary>
        /// Applies each land object through ParseLand and collects the blocks it resolved. The last
        /// destination sign and the tour buff effects are applied after the loop, so they see every
        /// land from this packet already updated.
        /// </summary>
        void ParseLands(IList dataArr, ref bool isDirty)
        {
            List<CBlock> blptxList = new List<CBlock>();
            for (int i = 0; i < dataArr.Count; i++)
            {
                IDictionary<string, JToken> landProperty = (IDictionary<string, JToken>)dataArr[i];
                // 무효한 데이터가 전달 된 경우...
                if (landProperty == null)
                {
                    continue;
                }
                //  파싱 처리
                CBlock block = ParseLand(landProperty, ref isDirty);
                if (block != null)
                {
                    blptxList.Add(block);
                }
            }

            // The sign is activated only when the lock list exists and holds no entries.
            if (SingletonGO<LandMGR>.Instance.LockObjList != null && SingletonGO<LandMGR>.Instance.LockObjList.Count <= 0)
            {
                if (SingletonGO<LandMGR>.Instance.fx_LastDestSign != null)
                {
                    SingletonGO<LandMGR>.Instance.fx_LastDestSign.SetActive(true);
                }
            }

            for (int i = 0; i < blptxList.Count; i++)
            {
                var block = blptxList[i];
                if (block == null)
                {
                    continue;
                }
                SingletonGO<LandMGR>.Instance.ShowTourBuffFx(block);
            }
        }

        /// <summary>
        /// 네트워크로 전달된 영지 데이터를 처리한다.
        /// </summary>
        /// <param name="jsonTokens"></param>
        /// <param name="isDirty"></param>
        /// <returns></returns>
        CBlock ParseLand(IDictionary<string, JToken> jsonTokens, ref bool isDirty)
        {
            // Id 필드가 없으면 패스
            if (!jsonTokens.ContainsKey("Id"))
            {
                // Id is required. Without it, or when no block exists at that board coordinate,
                // nothing is applied and null is returned, so ParseLands leaves the entry out of
                // the tour pass.
                return null;
            }

            // 영지의 인덱스
            int blockIndex = Convert.ToInt32(jsonTokens["Id"]);

            // 변경할 영지 클래스 인스턴스를 가져옴
            CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(blockIndex);

            // 영지가 null 처리입니다.
            if (landBlock == null)
            {
                return null;
            }

            // 잠금 & 해제 처리
            if (jsonTokens.ContainsKey("Lock"))
            {
                // Lock is read with an explicit int cast. 1 locks, 2 opens, and other values are
                // ignored.
                switch ((int)jsonTokens["Lock"])
                {
                    case 1: landBlock.BlockLock(); break;
                    case 2: landBlock.BlockOpen(); break;
                }
            }
            // 건설비용
            if (jsonTokens.ContainsKey("GrowCapaCost"))
            {
                int growCapaCost = Convert.ToInt32(jsonTokens["GrowCapaCost"]);
                // Zero or negative growth cost and toll are ignored, so these fields never
                // overwrite a value with 0.
                if (growCapaCost > 0)
                {
                    landBlock.SetGrowCost(growCapaCost);
                }
            }
            // 통행료
            if (jsonTokens.ContainsKey("GrowToll"))
            {
                int growToll = Convert.ToInt32(jsonTokens["GrowToll"]);
                if (growToll > 0)
                {
                    landBlock.SetGrowToll(growToll);
                }
            }

            // 영지 파괴
            if (jsonTokens.ContainsKey("Destroyed"))
            {
                // A positive Destroyed calls BlockDestroy; 0 leaves the block as it is.
                int landDestroyed = (int)jsonTokens["Destroyed"];
                if (landDestroyed > 0)
                {
                    landBlock.BlockDestroy();
                }
            }

            CPlayer player = null;
            bool isEmptyPlayer = false;
            // UserId -> OwnerId
            if (jsonTokens.ContainsKey("OwnerId"))
            {
                // OwnerId 0 and -1 both set isEmptyPlayer. Any other value is resolved as a turn
                // number, and player stays null when no player matches.
                long OwnerId = (long)jsonTokens["OwnerId"];
                // 0 or Undefine ==> Free
                if (OwnerId == 0)
                {
                    isEmptyPlayer = true;
                }
                // -1 ==> AI(최초 1회만 발생됨.)
                else if (OwnerId == -1)
                {
                    isEmptyPlayer = true;
                }
                else if (GameController.Instance != null)
                {
                    player = GameController.Instance.GetPlayerByTurn(OwnerId);
                }
            }

            /// = 점령자 입니다.
            bool isExist = true;
            // Free lands are always occupied again with a null player. When OwnerId is absent or
            // does not resolve, player is null, so the Owner check below is always true: the block
            // is occupied with null and isExist becomes false, which skips the effect, building,
            // rate, toll, destroy and level steps.
            if (isEmptyPlayer != false)
            {
                int effect_id = -1;
                // effect_id is -1 on both SetOccupied calls, so this path never shows the warning
                // balloon.
                SetOccupied(jsonTokens, landBlock, null, effect_id);
            }
            else
            {
                if (player == null)
                {
                    isExist = false;
                }

                if (landBlock.Owner == null ||
                    landBlock.Owner != player)
                {
                    int effect_id = -1;
                    SetOccupied(jsonTokens, landBlock, player, effect_id);
                }
            }

            /// = 무결성이 보장된 경우만 표시해준.
            //  아래의 메소드들에서 꼭 null checking을 할 필요는 없다.
            if (isExist)
            {
                //  영지의 변경점 효과 표시(NoticeFx)
                ShowLandEffect(jsonTokens, player, landBlock);
                //// ==========  빌딩 관련 로직을 처리합니다.
                LandDataUpdateSubProcSetBuilding(jsonTokens, player, landBlock, ref isDirty);

                //// ==========  배율을 갱산 합니다.
                LandDataUpdateSubProcSetRate(jsonTokens, landBlock, player);

                //// ==========  톨을 갱신합니다.
                LandDataUpdateSubProcSetToll(jsonTokens, landBlock, player);

                //// ==========  토지의 파괴를 처리합니다.
                LandDataUpdateSubProcSetDestroy(jsonTokens, landBlock, player);

                // 랜드를 호버됬을 때 남은 게임 턴 수 표시 및 팻말 표시(0)
                if (jsonTokens.ContainsKey("ConstLevel"))
                {
                    int constLevel = Convert.ToInt32(jsonTokens["ConstLevel"]);
                    landBlock.SetBlockLevelUI(constLevel);
                }
            }

            // HeroBuf is applied even when isExist is false. A positive value sets the buff; zero
            // or less removes it.
            if (jsonTokens.ContainsKey("HeroBuf"))
            {
                int heroBuf = Convert.ToInt32(jsonTokens["HeroBuf"]);
                bool bShow = heroBuf > 0 ? true : false;
                if (bShow)
                {
                    landBlock.SetBuffDeterministicDiceCriticalWhenUsingHero();
                }
                else
                {
                    landBlock.DeleteBuffDeterministicDiceCriticalWhenUsingHero();
                }
            }

            // The block is returned whenever it was found, even when its owner could not be
            // resolved.
            return landBlock;
        }

        /// <summary>
        /// 이펙트 목록을 처리하여 영지에 표시함.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="player"></param>
        /// <param name="landBlock"></param>
        void ShowLandEffect(IDictionary<string, JToken> data, CPlayer player, CBlock landBlock)
        {
            // Effects must be an array of objects with Id and Kind; refId is optional and defaults
            // to -1. Each effect shows its mapped notice fx when a name exists, then goes through
            // EffectKind with the same player.
            if (!data.ContainsKey("Effects")) return;

            IList<JToken> effects = (IList<JToken>)data["Effects"];

            for (int i = 0; i < effects.Count; i++)
            {
                IDictionary<string, JToken> prop = (IDictionary<string, JToken>)effects[i];
                int refId = -1;
                if (prop.ContainsKey("refId"))
                {
                    refId = Convert.ToInt32(prop["refId"]);
                }
                int effect = Convert.ToInt32(effects[i]["Id"]);
                int kind = Convert.ToInt32(effects[i]["Kind"]);
                string fxAssetName = GetLandBlockFxAssetName(effect);

                if (!string.IsNullOrEmpty(fxAssetName))
                {
                    landBlock.ShowNoticeFx(fxAssetName);
                }

                // 이펙트의 종류별로 처리한다.
                EffectKind(kind, refId, landBlock, player, effect);
            }
        }

        void EffectKind(int kind, int refId, CBlock landBlock, CPlayer player, int id)
        {
            // Only kinds 11 and 12 change anything. Kinds 8, 10, 13, 14 and any unlisted kind do
            // nothing.
            switch (kind)
            {
                case 11:
                    {
                        /// = 나를 포함해서 여행자 리스팅
                        /// = 전파자
                        /// = 나를 제외히고 여행자를 캐릭터
                        /// 찬스키 도달에 의해서 파급되는 이벤트가 일어나지 않기 때문에 블럭에 대해서만 설정해줍니다.
                        if (refId > -1)
                        {
                            // Kind 11 needs a non-negative refId naming another board block, plus
                            // a player. The tourist gain fx is spawned under that origin block
                            // with zeroed local position and rotation, then initialized with the
                            // origin and the player.
                            if (player == null)
                            {
                                break;
                            }
                            CBlock origin = LandMGR.Instance.GetLandByBoardCoord(refId);
                            if (origin != null)
                            {
                                string assetBundleName = "fx_tourist_gain";
                                var resPath = Utility.CombinePath("effect", assetBundleName);
                                var fxInst = PoolManager.Spawn(resPath, assetBundleName, origin.transform);
                                if (fxInst != null)
                                {
                                    fxInst.SetLocalRotation(Vector3.zero);
                                    fxInst.SetLocalPosition(Vector3.zero);

                                    // 초기값 값을 설정하여 이펙트를 생성하고 출발 지점과 성공 여부를 설정해준다.
                                    EffectTouristGain tourTast = fxInst.GetComponent<EffectTouristGain>();
                                    if (tourTast != null)
                                    {
                                        tourTast.Init(origin, player);
                                    }
                                }
                            }
                        }
                        break;
                    }
                case 12:
                    {
                        /// = 관광지전달 효과
                        /// 가장자리 본에 설치된 "LineColor" GameObject 이펙트 발동.
                        // 방향에 따른 Y축 회전으로 일직선으로 이어준다.
                        // 1. 한바퀴 돌면서 어떤 모서리를 만나는지 체크
                        // 2. 지나간 칸을 기록하면서
                        // 3. 다른 모서리를 만나면 거기에 시작지점으로 하여 이펙트를 렌더링 한다.
                        if (landBlock != null)
                        {
                            // Kind 12 collects the blocks that share this block's corner index and
                            // the color given by refId. The effect is placed at the XZ midpoint of
                            // the first and last block, at height 0. Example: first at x 0, z 0
                            // and last at x 10, z 4 gives (5, 0, 2).
                            List<CBlock> corneredBlocks = LandMGR.Instance.GetLandsByCornerNColor(landBlock.m_CornerIndex, refId);
                            Vector3 midPos = Vector3.zero;
                            if (corneredBlocks != null && corneredBlocks.Count > 0)
                            {
                                CBlock firstBlock = corneredBlocks[0];
                                CBlock lastBlock = corneredBlocks[corneredBlocks.Count - 1];
                                float midX = (firstBlock.transform.position.x + lastBlock.transform.position.x) / 2.0f;
                                float midY = 0.0f;
                                float midZ = (firstBlock.transform.position.z + lastBlock.transform.position.z) / 2.0f;
                                midPos = new Vector3(midX, midY, midZ);

                                // Effect id 103 turns the line color effect on and spawns a pooled
                                // fx that recycles itself after 3 seconds. 104 turns it off. Other
                                // ids only compute the midpoint.
                                if (id == 103)
                                {
                                    landBlock.CreateLineColorEffect();
                                    var assetBundle = "fx_line_color";

                                    var resPath = Utility.CombinePath("effect", assetBundle);
                                    var fxInst = PoolManager.Spawn(resPath, assetBundle, null);

                                    fxInst.transform.position = midPos;
                                    fxInst.transform.localRotation = Quaternion.identity;

                                    // 색상당 이팩트 지속시간은 3초로 지정
                                    fxInst.Recycle(3f);
                                }
                                else if (id == 104)
                                {
                                    landBlock.DeleteLineColorEffect();
                                }
                            }
                        }
                        break;
                    }
                case 13:
                    break;
                case 10:
                    {
                        break;
                    }
                case 14:
                    {
                        break;
                    }
                case 8:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// 주체 이벤트를 생성한다.
        /// </summary>
        /// <param name="data"></param>
        void CreateEvent(IDictionary<string, JToken> data, Action<int, int, CBlock> startCallBack, Action<int, CBlock> completeCallBack)
        {
            if (data == null)
            {
                if (startCallBack != null)
                {
                    // With null data, both callbacks still run with -1 and null, so the completion
                    // still clears the wait and removes the head entry.
                    startCallBack(-1, -1, null);
                }
                if (completeCallBack != null)
                {
                    completeCallBack(-1, null);
                }
                return;
            }

            GameController gameController = GameController.Instance;

            //  받은 이벤트의 인덱스
            int Idx = -1;
            //  이벤트 아이디
            int Id = -1;
            //  이벤트의 종류
            int Type = -1;
            //  이벤트의 수명
            int Life = -1;

            //  이벤트 보여지는 방식
            int ShowType = 0;

            //  이벤트의 발생지
            CBlock CreateBlock = null;
            List<CTurnObject> updatedLandOwners = null;
            List<CTurnObject> updatedUserOwners = null;
            List<int> createdItemBuffInfo = null; // "BufType", "Value"

            // Every field is optional and keeps -1, 0 or null when absent. CreateLandId resolves
            // the origin block through LandMGR.
            if (data.ContainsKey("Idx"))
            {
                Idx = Convert.ToInt32(data["Idx"]);
            }

            if (data.ContainsKey("Id"))
            {
                Id = Convert.ToInt32(data["Id"]);
            }

            if (data.ContainsKey("Type"))
            {
                Type = Convert.ToInt32(data["Type"]);
            }

            if (data.ContainsKey("Buf"))
            {
                tryParseBuff((IList)data["Buf"], out createdItemBuffInfo);
            }

            if (data.ContainsKey("Life"))
            {
                Life = Convert.ToInt32(data["Life"]);
            }

            if (data.ContainsKey("Lands"))
            {
                tryParseOwners((IList)data["Lands"], out updatedLandOwners, EventMGR.eEventOwnerType.LAND);
            }

            if (data.ContainsKey("Users"))
            {
                tryParseOwners((IList)data["Users"], out updatedUserOwners, EventMGR.eEventOwnerType.USER);
            }

            if (data.ContainsKey("CreateLandId"))
            {
                int createLandBlockIdx = Convert.ToInt32(data["CreateLandId"]);
                CreateBlock = LandMGR.Instance.GetLandByBoardCoord(createLandBlockIdx);
            }

            if (data.ContainsKey("ShowType"))
            {
                ShowType = Convert.ToInt32(data["ShowType"]);
            }
            // The start callback runs before the event is created, and only when ZoomIn is exactly
            // 1.
            if (startCallBack != null && data.ContainsKey("ZoomIn"))
            {
                int zoomIn = Convert.ToInt32(data["ZoomIn"]);
                if (zoomIn == 1)
                {
                    startCallBack(Type, Id, CreateBlock);
                }
            }
            // eventType 처리 추가
            // 쿠폰 처리 추가
            if (Type == 1 || Type == 2 || Type == 3 ||
                Type == 4 || Type.Equals(10))
            {
                // 메인 이벤트 생성
                SingletonGO<EventMGR>.Instance.CreateEventPvp(Idx, Id, Type,
                    Life, CreateBlock, completeCallBack);
                    
                // For types 1 to 4 and 10, CreateEventPvp above received the completion, so the
                // queue stays blocked until EventMGR invokes it. The type and id are then stored
                // on the origin block, which expects CreateLandId to have resolved to a block.
                CreateBlock.m_BlockInfoData.EventType = Type;
                CreateBlock.m_BlockInfoData.EventId = Id;
            }
            else if (Type == 101)
            {
                // Type 101 attaches to the player whose turn is CurrentUser; types 102 and 104
                // attach to the origin block and pass ShowType through. These types, and all other
                // types, call the completion immediately.
                CTurnObject creator = null;
                if (data.ContainsKey("CurrentUser"))
                {
                    long userTurn = (long)data["CurrentUser"];
                    creator = gameController.GetPlayerByTurn(userTurn);
                }
                // 탈것 이벤트 생성
                SingletonGO<EventMGR>.Instance.CreateEventAttachPvp(Type,
                    Idx, Id, createdItemBuffInfo, creator, Life, 0);
                if (completeCallBack != null)
                {
                    completeCallBack(Type, CreateBlock);
                }
            }
            else if (Type == 102)
            {
                // 투어 보너스 이벤트 생성

                SingletonGO<EventMGR>.Instance.CreateEventAttachPvp(Type, Idx,
                    Id, createdItemBuffInfo, CreateBlock, Life, ShowType);
                if (completeCallBack != null)
                {
                    completeCallBack(Type, CreateBlock);
                }
            }
            else if (Type == 104)
            {

                // 트레져 이벤트 생성
                SingletonGO<EventMGR>.Instance.CreateEventAttachPvp(Type, Idx, Id,
                    createdItemBuffInfo, CreateBlock, Life, ShowType);
                if (completeCallBack != null)
                {
                    completeCallBack(Type, CreateBlock);
                }
            }
            else if (completeCallBack != null)
            {
                completeCallBack(Type, CreateBlock);
            }
        }

        void UpdateEvent(IDictionary<string, JToken> data, Action<int, int, CTurnObject, List<CTurnObject>> startCallBack, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
        {
            // With null data, the start callback gets null targets and the completion gets a null
            // info dictionary, so the entry finishes through the no-wait path.
            if (data == null)
            {
                if (startCallBack != null)
                {
                    startCallBack(-1, -1, null, null);
                }
                if (completeCallBack != null)
                {
                    completeCallBack(null, null, null);
                }
                return;
            }

            GameController gameController = GameController.Instance;

            // Fields mirror CreateEvent, plus CurrentUser, Param, HolderId, Order, Range and
            // CharAni. Missing values keep these defaults, and CharAni is true only for values
            // above 0.
            int Idx = -1;
            int Id = -1;
            int Type = -1;
            int Life = -1;
            int bufferParam = 0;
            long userTurn = 0;
            int HolderId = -1;

            // 보정 기능 추가
            int Order = 0;
            int Range = 0;
            bool CharacterAni = false;

            CBlock CreateBlock = null;
            List<CTurnObject> updatedLandOwners = null;
            List<CTurnObject> updatedUserOwners = null;
            List<int> createdItemBuffInfo = null; // "BufType", "Value"

            if (data.ContainsKey("Idx"))
            {
                Idx = Convert.ToInt32(data["Idx"]);
            }

            if (data.ContainsKey("Id"))
            {
                Id = Convert.ToInt32(data["Id"]);
            }

            if (data.ContainsKey("Type"))
            {
                Type = Convert.ToInt32(data["Type"]);
            }

            if (data.ContainsKey("Buf"))
            {
                tryParseBuff((IList)data["Buf"], out createdItemBuffInfo);
            }

            if (data.ContainsKey("Life"))
            {
                Life = Convert.ToInt32(data["Life"]);
            }

            if (data.ContainsKey("Lands"))
            {
                tryParseOwners((IList)data["Lands"], out updatedLandOwners, EventMGR.eEventOwnerType.LAND);
            }

            if (data.ContainsKey("Users"))
            {
                tryParseOwners((IList)data["Users"], out updatedUserOwners, EventMGR.eEventOwnerType.USER);
            }

            if (data.ContainsKey("CreateLandId"))
            {
                int createLandBlockIdx = Convert.ToInt32(data["CreateLandId"]);
                CreateBlock = LandMGR.Instance.GetLandByBoardCoord(createLandBlockIdx);
            }

            if (data.ContainsKey("CurrentUser"))
            {
                userTurn = (long)data["CurrentUser"];
            }

            if (data.ContainsKey("Param"))
            {
                bufferParam = Convert.ToInt32(data["Param"]);
            }
            if (data.ContainsKey("HolderId"))
            {
                HolderId = Convert.ToInt32(data["HolderId"]);
            }

            if (data.ContainsKey("Order"))
            {
                Order = Convert.ToInt32(data["Order"]);
            }

            if (data.ContainsKey("Range"))
            {
                Range = Convert.ToInt32(data["Range"]);
            }

            if (data.ContainsKey("CharAni"))
            {
                CharacterAni = Convert.ToInt32(data["CharAni"]) > 0 ? true : false;
            }

            CPlayer updatingUser = null;
            // A CurrentUser of 0 or below leaves updatingUser null. In that case the type 6, 11
            // and 5 entries fall through to the plain completion path.
            if (userTurn > 0)
            {
                GameController gameCTL = GameController.Instance;
                updatingUser = gameCTL.GetPlayerByTurn(userTurn);
            }
            // Targets are collected users first, then lands. This list goes to EventMGR, the
            // player update methods and the start callback.
            List<CTurnObject> bufferedPlayers = new List<CTurnObject>();
            if (updatedUserOwners != null)
            {
                bufferedPlayers.AddRange(updatedUserOwners);
            }
            if (updatedLandOwners != null)
            {
                bufferedPlayers.AddRange(updatedLandOwners);
            }

            // eventType 처리 추가
            // 쿠폰 처리 추가
            if (Type == 1 || Type == 2 ||
                Type == 3 || Type == 4 || Type.Equals(10))
            {
                // Order 0 lets EventMGR run the event and call the completion. Any other Order
                // skips EventMGR and completes at once with no info, so the entry is released
                // within the same Update call.
                if (Order == 0)
                {
                    SingletonGO<EventMGR>.Instance.UpdateEventPvp(Idx, Id,
                        Type, Life, bufferedPlayers, updatingUser, CreateBlock, bufferParam, completeCallBack);
                }
                else
                {
                    //  보정(3) - 시간 간격에 맞게 처리한다.
                    EventUpdateCompleteCallBack(null, null, null);
                }
            }
            else if (Type == 6 && updatingUser is CNetPlayer)
            {
                // 히어로 이벤트 치유 동기에 대한 이벤트
                if (updatingUser != null && updatingUser is CNetPlayer)
                {
                    // Types 6, 11 and 5 need updatingUser to be a CNetPlayer. The matching
                    // UpdateHeroSkill, UpdateCostumes or UpdateOoparts call receives the
                    // completion, and the queue moves on only when that completion is invoked.
                    int EventId_2 = Id;
                    CNetPlayer netPlayer = (updatingUser as CNetPlayer);
                    netPlayer.UpdateHeroSkill(HolderId, EventId_2, Order, Range, CharacterAni, bufferedPlayers, completeCallBack);
                }
            }
            else if (Type == 11 && updatingUser is CNetPlayer)
            {
                // 아바타 코스튬 이벤트 치유 동기에 대한 이벤트
                if (updatingUser != null && updatingUser is CNetPlayer)
                {
                    int EventId_2 = Id;
                    CNetPlayer netPlayer = (updatingUser as CNetPlayer);
                    netPlayer.UpdateCostumes(HolderId, EventId_2, CharacterAni, bufferedPlayers, completeCallBack);
                }
            }
            else if (Type == 5 && updatingUser is CNetPlayer)
            {
                // ==========   우파루파 변신 이벤트 관련 업데이트 동기화 입니다.
                if (updatingUser != null && updatingUser is CNetPlayer)
                {
                    int EventId_2 = Id;
                    CNetPlayer netPlayer = (updatingUser as CNetPlayer);
                    netPlayer.UpdateOoparts(HolderId, EventId_2, CharacterAni, bufferedPlayers, completeCallBack);
                }
            }
            // eventType 처리 추가
            // 탈것 처리 추가.
            else if (Type == 101)
            {
                // 점령지에서 버프 아이템 용도로 획득시 처리됨
                CTurnObject attacker = null;
                // Types 101 and 102 update the attachment without a completion callback, so the
                // wait flag and the head entry are released directly here. The start callback
                // below is then skipped because the flag is already false.
                if (data.ContainsKey("CurrentUser"))
                {
                    long usert = (long)data["CurrentUser"];
                    attacker = gameController.GetPlayerByTurn(usert);
                }
                // 획득후 탈것 장착된 이벤트를 사용하는 로직.
                SingletonGO<EventMGR>.Instance.UpdateEventAttachPvp(Type, Idx, createdItemBuffInfo, attacker, Life);
                // 게임 멈춤 발생 대응
                isWaitCallBack = false;
                // 뒤늦게 제거해주는 이유는 처리 도중 큐에 데이터가 추가되어서 stackOverflow가 발생할 가능성이 있기 때문입니다.
                if (m_PriorityDataQueues.Count > 0)
                {
                    m_PriorityDataQueues.RemoveAt(0);
                }
            }
            else if (Type == 102)
            {
                // 점령지 투어에 돌입하면서 사용되는 이벤트
                SingletonGO<EventMGR>.Instance.UpdateEventAttachPvp(Type, Idx, createdItemBuffInfo, CreateBlock, Life);
                // 게임 멈춤 발생 대응
                isWaitCallBack = false;
                // 뒤늦게 제거해주는 이유는 처리 도중 큐에 데이터가 추가되어서 stackOverflow가 발생할 가능성이 있기 때문입니다.
                if (m_PriorityDataQueues.Count > 0)
                {
                    m_PriorityDataQueues.RemoveAt(0);
                }
            }
            else if (completeCallBack != null)
            {
                // Any other type, including 6, 11 or 5 without a CNetPlayer, completes immediately
                // with no info.
                completeCallBack(null, null, null);
            }

            // The start callback runs after the event has been dispatched, and only when there is
            // at least one target and the completion has not already run. It passes HolderId as
            // the event id.
            if (isWaitCallBack && bufferedPlayers != null && bufferedPlayers.Count > 0)
            {
                if (startCallBack != null)
                {
                    // CreateBlock is the origin block and may be null, in which case
                    // EventUpdateStartCallBack returns at once.
                    startCallBack(Type, HolderId, CreateBlock, bufferedPlayers);
                }
            }
        }

        /// <summary>
        /// 주체 이벤트를 제거한다.
        /// </summary>
        /// <param name="data"></param>
        void RemoveEvent(IDictionary<string, JToken> data)
        {
            // Removal runs synchronously with no callbacks. UpdateDataQueues has already removed
            // this entry, and null data is ignored.
            if (data == null)
            {
                return;
            }

            int Idx = -1;
            int Id = -1;
            int Type = -1;
            long userTurn = 0;
            GameController gameController = GameController.Instance;

            CTurnObject CreateBlock = null;
            List<CTurnObject> updatedLandOwners = null;
            List<CTurnObject> updatedUserOwners = null;
            List<int> updatedItemBuffInfo = null; // "BufType", "Value"
            int HolderId = -1;
            /// = 히어로를 장비한 플레이어의 ID

            if (data.ContainsKey("Idx"))
            {
                Idx = Convert.ToInt32(data["Idx"]);
            }

            if (data.ContainsKey("Id"))
            {
                Id = Convert.ToInt32(data["Id"]);
            }

            if (data.ContainsKey("Type"))
            {
                Type = Convert.ToInt32(data["Type"]);
            }

            if (data.ContainsKey("Lands"))
            {
                tryParseOwners((IList)data["Lands"], out updatedLandOwners, EventMGR.eEventOwnerType.LAND);
            }

            if (data.ContainsKey("Users"))
            {
                tryParseOwners((IList)data["Users"], out updatedUserOwners, EventMGR.eEventOwnerType.USER);
            }

            if (data.ContainsKey("Buf"))
            {
                tryParseBuff((IList)data["Buf"], out updatedItemBuffInfo);
            }

            // The origin block's event is cleared as soon as CreateLandId resolves, before any
            // type-specific removal.
            if (data.ContainsKey("CreateLandId"))
            {
                int createLandBlockIdx = Convert.ToInt32(data["CreateLandId"]);
                CreateBlock = LandMGR.Instance.GetLandByBoardCoord(createLandBlockIdx);
                if (CreateBlock != null)
                {
                    ((CBlock)CreateBlock).ClearEvent();
                }
            }

            if (data.ContainsKey("CurrentUser"))
            {
                userTurn = (long)data["CurrentUser"];
            }
            if (data.ContainsKey("HolderId"))
            {
                HolderId = Convert.ToInt32(data["HolderId"]);
            }

            CPlayer eventOwner = null;
            // eventOwner is looked up only for a positive CurrentUser and is used only by the type
            // 6 branch.
            if (userTurn > 0)
            {
                GameController gameCTL = GameController.Instance;
                eventOwner = gameCTL.GetPlayerByTurn(userTurn);
            }

            // 잠시 대기는 불필요...
            // APP의 이벤트 관리자에서 이벤트를 삭제함
            // 이벤트 Idx = 삭제된 이벤트 Id
            List<CTurnObject> owners = new List<CTurnObject>();
            // Owners are gathered lands first, then users, the reverse of the order used in
            // UpdateEvent.
            if (updatedLandOwners != null)
            {
                owners.AddRange(updatedLandOwners);
            }

            if (updatedUserOwners != null)
            {
                owners.AddRange(updatedUserOwners);
            }

            // eventType 처리 추가
            // 쿠폰 처리 추가
            if (Type == 1 || Type == 2 ||
                Type == 3 || Type == 4 || Type.Equals(10))
            {
                // Types 1 to 4 and 10 go to RemoveEventPvp with the event Id, while the attachment
                // types pass Idx. Any other type only gets the block clear done above.
                SingletonGO<EventMGR>.Instance.RemoveEventPvp(Id, Type, CreateBlock);
            }
            else if (Type == 6)
            {
                /// = 히어로용 치유
                CTurnObject healer = eventOwner;
                if (healer != null && healer is CNetPlayer)
                {
                    int EventId_2 = Id;
                    (healer as CNetPlayer).RemoveHeroSkill(HolderId, EventId_2, owners);
                }
            }
            else if (Type == 101)
            {
                CTurnObject attacker = null;
                if (data.ContainsKey("CurrentUser"))
                {
                    long usert = (long)data["CurrentUser"];
                    attacker = gameController.GetPlayerByTurn(usert);
                }
                // 탈것 이벤트 제거
                SingletonGO<EventMGR>.Instance.RemoveEventAttachPvp(Type, Idx, updatedItemBuffInfo, attacker);
            }
            else if (Type == 102)
            {
                // 투어 보너스 이벤트 제거
                SingletonGO<EventMGR>.Instance.RemoveEventAttachPvp(Type, Idx, updatedItemBuffInfo, CreateBlock);
            }
            else if (Type == 104)
            {
                // 트레져 이벤트 제거
                SingletonGO<EventMGR>.Instance.RemoveEventAttachPvp(Type, Idx, updatedItemBuffInfo, CreateBlock);
            }
        }

        void tryParseOwners(IList dataOwners, out List<CTurnObject> owners, EventMGR.eEventOwnerType type)
        {
            // Always produces a new list. Null elements are skipped. A land element without Id is
            // looked up with -1, and whatever GetLandByBoardCoord returns is added. A user element
            // without Id adds nothing, while a user id with no match adds the result of
            // GetTargetPlayer.
            owners = new List<CTurnObject>();
            for (int i = 0; i < dataOwners.Count; i++)
            {
                if (dataOwners[i] == null)
                {
                    continue;
                }
                IDictionary<string, JToken> LandOrUser = (IDictionary<string, JToken>)dataOwners[i];
                //  토지
                if (type == EventMGR.eEventOwnerType.LAND)
                {
                    int landId = -1;
                    if (LandOrUser.ContainsKey("Id"))
                    {
                        landId = Convert.ToInt32(LandOrUser["Id"]);
                    }

                    CTurnObject land = LandMGR.Instance.GetLandByBoardCoord(landId);
                    owners.Add(land);
                }
                else if (type == EventMGR.eEventOwnerType.USER)
                {
                    if (LandOrUser.ContainsKey("Id"))
                    {
                        long Id = (long)LandOrUser["Id"];
                        CTurnObject user = GetTargetPlayer(Id);
                        owners.Add(user);
                    }
                }
            }
        }

        void tryParseBuff(IList dataBuff, out List<int> buffInfo)
        {
            // Flattens buff objects into one int list, BufType then Value for each element.
            // Example: [{BufType:3, Value:50}, {BufType:7, Value:1}] gives [3, 50, 7, 1]. An
            // element missing a key adds only the other value, so later pairs shift by one
            // position.
            buffInfo = new List<int>();
            for (int i = 0; i < dataBuff.Count; i++)
            {
                if (dataBuff[i] == null)
                {
                    continue;
                }
                IDictionary<string, JToken> buff = (IDictionary<string, JToken>)dataBuff[i];
                int BufType = -1;
                int Value = -1;
                if (buff.ContainsKey("BufType"))
                {
                    BufType = Convert.ToInt32(buff["BufType"]);
                    buffInfo.Add(BufType);
                }

                if (buff.ContainsKey("Value"))
                {
                    Value = Convert.ToInt32(buff["Value"]);
                    buffInfo.Add(Value);
                }
            }
        }

        /// <summary>
        /// Blocks not of type 3 that have CntTimes are occupied with that count; type 3 blocks, and
        /// data without CntTimes, use 0. The warning balloon appears first only for a non-negative
        /// effect_id.
        /// </summary>
        void SetOccupied(IDictionary<string, JToken> data, CBlock land, CPlayer p = null, int effect_id = -1)
        {
            // 명화의 광장은 이 값이 들어오면 안됩니다.
            // 명화의 광장은 리셋없이 진행됨.
            if (data.ContainsKey("CntTimes") && !land.BlockType(3))
            {
                int CntTimes = Convert.ToInt32(data["CntTimes"]);
                //  이펙트 아이디가 유효할때만 등장시킨다.
                if (effect_id >= 0)
                {
                    land.ShowWarningBalloon();
                }
                land.RequestToOccupiedByPlayer(p, true, CntTimes);
            }
            else
            {
                //  이펙트 아이디가 유효할때만 등장시킨다.
                if (effect_id >= 0)
                {
                    land.ShowWarningBalloon();
                }
                land.RequestToOccupiedByPlayer(p, true, 0);
            }
        }

        void LandDataUpdateSubProcSetBuilding(IDictionary<string, JToken> data, CPlayer p, CBlock land, ref bool isDirty)
        {
            // Needs an owning player and a BuildLevel key. A non-negative EffectId shows the
            // warning balloon before construction. When the displayed level differs from
            // BuildLevel, construction is requested and isDirty is set; on a type 3 block the rate
            // tag becomes BuildLevel + 1.
            if (p == null || !data.ContainsKey("BuildLevel"))
            {
                return;
            }

            int effect_id = -1;
            int BuildLevel = 0;
            
            //  이펙트 속성 획득
            if (data.ContainsKey("EffectId"))
            {
                effect_id = Convert.ToInt32(data["EffectId"]);
            }

            //  이펙트 아이디가 유효할때만 등장시킨다.
            if (effect_id >= 0)
            {
                land.ShowWarningBalloon();
            }

            // 공유 명칭
            if (data.ContainsKey("BuildLevel"))
            {
                BuildLevel = Convert.ToInt32(data["BuildLevel"]);
                land.m_BlockInfoData.BuildLevel = BuildLevel;
            }

            if ((int)land.CurBuildLevel != BuildLevel)
            {
                isDirty = true;
                // 토지를 구입하면 건설 배열 레벨대로 순차적으로 보여줌(for 구문)
                // 순차적 건설은 CBlockBuildController() 컴포넌트에서 처리.
                land.BlockBuild.RequestToConstruct((CBlock.eBuildLevel)BuildLevel, p, land.GetConstructSlot(1));
                if (land.BlockType(3))
                {
                    land.SetTagByBuffRate(BuildLevel + 1);
                }
            }
        }

        /// <summary>
        /// 톨 값을 설정합니다.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="block"></param>
        /// <param name="p"></param>
        void LandDataUpdateSubProcSetToll(IDictionary<string, JToken> data, CBlock block, CPlayer p)
        {
            // A missing Toll leaves the fee unchanged. The value is read as a long through an
            // explicit JToken cast.
            if (!data.ContainsKey("Toll"))
            {
                return;
            }

            long Toll = 0;
            /// =  통행료를 업데이트 한다.
            Toll = (long)data["Toll"];
            block.SetTollfeeToCityBlock(Toll);
        }

        /// <summary>
        /// 블럭의 파괴여부를 확인하여 시각화 처리를 할 수 있게한다.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="block"></param>
        /// <param name="p"></param>
        void LandDataUpdateSubProcSetDestroy(IDictionary<string, JToken> data, CBlock block, CPlayer p)
        {
            // A missing BuildLevel counts as 0 here without changing the stored level. An unowned
            // block that still shows buildings then has all of them removed.
            int BuildLevel = 0;
            if (data.ContainsKey("BuildLevel"))
            {
                BuildLevel = Convert.ToInt32(data["BuildLevel"]);
                block.m_BlockInfoData.BuildLevel = BuildLevel;
            }

            // 건물 자체가 파괴되는 경우
            if (BuildLevel == 0 &&
                (int)block.CurBuildLevel > 0 &&
                (p == null))
            {
                block.RequestToDestroyAllBuildings();
            }
        }

        void LandDataUpdateSubProcSetRate(IDictionary<string, JToken> data, CBlock land, CPlayer p)
        {
            // Type 3 blocks refresh the tag from DisplayTollTimes, whatever its value. Other
            // blocks use CntTimes only when it is positive.
            if (land.BlockType(3))
            {
                if (data.ContainsKey("DisplayTollTimes"))
                {
                    int DisplayTollTimes = Convert.ToInt32(data["DisplayTollTimes"]);
                    ///  뱃지에  배율을 리프레시한다.
                    land.SetTagByBuffRate(DisplayTollTimes);
                }
            }
            else
            {
                if (!data.ContainsKey("CntTimes"))
                {
                    return;
                }

                //  값이 유효하게 들어오면 배율을 처리한다.
                int CntTimes = Convert.ToInt32(data["CntTimes"]);
                if (CntTimes > 0)
                {
                    ///  뱃지에  배율을 리프레시한다.
                    /// = 배율 뱃지에 데이터를 표시해준다.
                    land.SetTagByBuffRate(CntTimes);
                }
            }
        }

        /// <summary>
        /// userId에 해당하는 View의 Player 정보를 반환한다.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        CPlayer GetTargetPlayer(long userId)
        {
            // User ids from the packet are passed to GetPlayerByTurn as turn numbers. Callers
            // treat a null result as no matching player, and GameController.Instance must exist.
            return GameController.Instance.GetPlayerByTurn(userId);
        }
    }
}
