/*
 * Tracks one board-game player: cash and mission money, bankruptcy, clear-condition progress,
 * per-turn land actions, and the character model with its balloons, vehicles and hero
 * transformation. Create or ReCreate loads the character model from an asset bundle and attaches
 * this component, and Awake then starts a MonsterLove state machine. That machine calls the
 * methods named after a state, such as Idle_Enter or Run_Exit, and these play the matching
 * animation clip. Run stores a block path and enters Run; Run_Enter starts UpdateMoveBySteps,
 * which tweens the piece from corner to corner and then returns to Idle. Cash changes go through
 * SetMoney, which clamps them to 0..MoneyAmountMax. Bankrupt deals the loser's towns round-robin
 * to the surviving players, starting with the creditor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using MonsterLove.StateMachine;
using UnityEngine;

/// <summary>
/// Extends CTurnObject. The state machine built in Awake finds its state methods on this class by
/// their names: Idle_Enter for Idle, Run_Exit for Run, and so on.
/// </summary>
public class CPlayer : CTurnObject
{
    #region ConstValue
    /// <summary>
    /// Uniform scale that Create applies only when running in the editor and the map size setting
    /// is 9 or more.
    /// </summary>
    public const float CharacterScaleMinimumDefault = 1.2f;
    public const float CharacterScaleMaximumDefault = 1.4f;
    /// <summary>
    /// Upper bound for every clamp on cash and mission money; lower amounts are clamped to 0,
    /// higher ones to 999999.
    /// </summary>
    public const long MoneyAmountMax = 999999; // 최대 소지금
    #endregion

    #region Fields
    public int Order;
    /// <summary>
    /// Key passed to AppMGR.GetNetPlayerInfoById to read this player's dice number and dice type
    /// when deciding the turn order.
    /// </summary>
    public long UID;
    /// <summary>
    /// Hero model created as a child by PolymorphToNpc and destroyed by CancelPolymorph or the next
    /// polymorph; while IsNPCEvent is true its Animation drives every state clip.
    /// </summary>
    protected GameObject GO_CharChangeByNPC;
    /// <summary>
    /// Character board created by Create for every player that is not a CNPC. It follows the model
    /// through SimplePositionFollow, hides during Run and teleports, and is destroyed on
    /// bankruptcy.
    /// </summary>
    public GameObject m_CharPan;
    public bool bPatrol;
    /// <summary>
    /// Per-type counters keyed by an int type. They start at 0 when first touched and are changed
    /// only through the Add, Sub and Get ClearConditionProperty methods.
    /// </summary>
    public Dictionary<int, int> m_ClearCondition;
    public bool bUseChanceCard;
    public bool bUseTraped;
    /// <summary>
    /// True between PolymorphToNpc and CancelPolymorph. While set, animations come from the hero
    /// model, the dice roll uses DiceMGR.GodDiceIndex, and RideOffVehicle re-shows the hero's
    /// renderers.
    /// </summary>
    public bool IsNPCEvent;
    public bool IsStartItemUIShow;
    private int talkIdx;
    /// <summary>
    /// Filled once by ShowRenderer, including inactive children; renderers added to the hierarchy
    /// later are not picked up.
    /// </summary>
    protected Renderer[] renderers;
    /// <summary>
    /// Created in Awake; ChangeStateEvent skips changes while it is still null, but CurrentFsmState
    /// and the IsRunning checks read it directly.
    /// </summary>
    protected StateMachine<States> m_Fsm;
    protected Animation m_Animation;
    /// <summary>
    /// Handle of the running ChangeStateDelayed coroutine. ChangeAnimation stops it before starting
    /// a new one, so an older clip's watcher cannot force Idle over a newer clip.
    /// </summary>
    private IEnumerator coReturnAniIdle;
    public int TeamValue = -1;
    #endregion

    /// <summary>
    /// Component defaults; -1 marks an unset index, grade, NPC index or mana value.
    /// m_ClearCondition is created here so Sub and Get ClearConditionProperty can read it before
    /// any Add.
    /// </summary>
    public CPlayer()
    {
        Index = -1;
        IsBankrupted = false;
        HudInstance = null;
        UI3d = null;
        ManaForChanceCard = -1;
        ManaForChanceCardForPacket = -1;
        StepCountForRefillMana = 0;
        IsPayed = false;
        IgnoreEvent = false;
        IsSpaceTripInvitation = false;
        IsGoWith = false;
        IsUseLoan = false;
        m_PlayerBarIconName = string.Empty;
        m_Grade = -1;
        nNPCIndex = -1;
        BackBone = null;
        ClearedConditions = null;
        m_ClearCondition = new Dictionary<int, int>();
    }

    #region Properties
    public int Index { get; set; }

    public bool IsBankrupted { get; set; }

    public playerBar HudInstance { get; set; } // 플레이어에 대한 화면 표시 정보

    public PlayerUI3d UI3d { get; set; } // 플레이어에 대한 화면 표시 정보

    public int ManaForChanceCard { get; set; }

    public int ManaForChanceCardForPacket { get; set; }

    public int StepCountForRefillMana { get; set; }

    public bool IsPayed { get; set; } // 도시 구매 건에 대해 듀얼모드 일때 재지급 방지관련

    public bool IgnoreEvent { get; set; } // 베네치아에 대해 우주여행권을 사용해서 갔을 때 처리 위해

    public bool IsSpaceTripInvitation { get; set; } // 우주 정거장 다음 턴에 출발 처리 위해

    public bool IsGoWith { get; set; } // 우주왕복선을 타고 이동하는 중인지 체크하기 위해

    public bool IsUseLoan { get; set; }

    public string m_PlayerBarIconName { get; set; }

    public int m_Grade { get; set; }

    public int nNPCIndex { get; set; }

    public Transform BackBone { get; set; }

    public GameObject CharChangeByNPC
    {
        get { return GO_CharChangeByNPC; }
    }

    /// <summary>
    /// Backing field for IsVisible, written by Awake (true) and the Visible setter.
    /// </summary>
    private bool isVisible;
    public bool IsVisible
    {
        get { return isVisible; }
        protected set
        {
            isVisible = value;
        }
    }

    GameObject fx_NPCGrade;
    public GameObject Fx_NPCGrade
    {
        get { return fx_NPCGrade; }
    }

    /// <summary>
    /// Reads m_Fsm directly, so it needs Awake to have run first.
    /// </summary>
    public States CurrentFsmState
    {
        get { return m_Fsm.State; }
    }

    /// <summary>
    /// Derives a colour code from this player through ComUtils, then turns that code into a text
    /// key.
    /// </summary>
    public string TeamColorKey
    {
        get
        {
            ePlayerColorCode colorCode = ComUtils.ToColorCode(this);
            return ComUtils.ToTextKey(colorCode);
        }
    }
    #endregion

    #region ClearCondition List
    /// <summary>
    /// NPC로부터 얻은 미션이외의 조건들
    /// </summary>
    public List<CClearConditionInfo> ClearedConditions { get; set; }
    /// <summary>
    /// GetCountOfClearMissions reads its Count with no null check, so it must be assigned before
    /// that call.
    /// </summary>
    public List<CClearConditionInfo> MissionInfo { get; set; }

    #endregion // ClearCondition List

    public List<CCardBase> CardsOwned = new List<CCardBase>();

    #region Common functions

    /// <summary>
    /// Returns 0 on both paths: an index outside PlayerInfos returns 0 at once, and the other path
    /// returns maxManaForPacketInfoCard, which is 0.
    /// </summary>
    public int GetMaxManaForChanceCard()
    {
        const int maxManaForPacketInfoCard = 0;
        int charIdx = GameController.Instance.GetPlayerIndex(this);
        // GetPlayerIndex gives this player's seat in GameController; it must also be a valid index
        // into AppMGR.PlayerInfos.
        if (charIdx < 0 || charIdx >= SingletonGO<AppMGR>.Instance.PlayerInfos.Count)
        {
            return 0;
        }

        CPlayerInfo playerInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[charIdx];
        if (null != playerInfo)
        {
            int charId = playerInfo.CharacterId;
            if (charId == -1)
            {
                UserCharCard userCard = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar;
                charId = userCard.CharIdx;
            }
        }

        int maxManaForChanceCardForPacket = maxManaForPacketInfoCard;

        // 지금은 사용하지 않음...
        return maxManaForChanceCardForPacket;
    }

    /// <summary>
    /// Matches on CondWhat only, without comparing CurCnt to ClearCnt as
    /// GetCountOfClearedConditions does; a null list counts as not cleared.
    /// </summary>
    public bool IsConditionCleared(int _what)
    {
        if (null == ClearedConditions)
        {
            return false;
        }

        var result = ClearedConditions.Find((_item) =>
        {
            return (_item.CondWhat == _what);
        });

        return (null != result);
    }

    //실시간 NPC 미션 리스트 추가
    public void AddClearedConditions(CClearConditionInfo _info)
    {
        // Created lazily; unlike Clear, which deduplicates with List.Contains (Equals), this
        // method treats two entries as the same when their Index values match.
        if (ClearedConditions == null)
        {
            ClearedConditions = new List<CClearConditionInfo>();
        }

        CClearConditionInfo result = ClearedConditions.Find((_item) =>
        {
            return (_item.Index == _info.Index);
        });

        // When an entry with the same Index is already present, the stored entry is kept and the
        // new one is dropped rather than updating it.
        if (result == null)
        {
            ClearedConditions.Add(_info);
        }
    }

    /// <summary>
    /// Returns the first entry whose CondWhat matches, or null when there is no list or no match.
    /// </summary>
    public CClearConditionInfo GetConditionCleared(int _what)
    {
        if (null == ClearedConditions)
        {
            return null;
        }

        var result = ClearedConditions.Find((_item) =>
        {
            return (_item.CondWhat == _what);
        });

        return result;
    }

    /// <summary>
    /// Adds the entry unless the list already Contains it; a null list is created first, so the
    /// first call always adds.
    /// </summary>
    public void Clear(CClearConditionInfo _info)
    {
        if ((null != ClearedConditions) && (ClearedConditions.Contains(_info)))
        {
            return;
        }

        if (null == ClearedConditions)
        {
            ClearedConditions = new List<CClearConditionInfo>();
        }

        ClearedConditions.Add(_info);
    }

    /// <summary>
    /// Counts every assigned mission entry, with no completion check.
    /// </summary>
    public int GetCountOfClearMissions()
    {
        return MissionInfo.Count;
    }

    /// <summary>
    /// Counts only entries whose CurCnt has reached ClearCnt; with entries at 3/3, 1/2 and 5/4 the
    /// result is 2. A null list gives 0.
    /// </summary>
    public int GetCountOfClearedConditions()
    {
        int count = 0;
        if (null == ClearedConditions)
        {
            return count;
        }

        for (int idx = 0; idx < ClearedConditions.Count; ++idx)
        {
            if (ClearedConditions[idx].CurCnt >= ClearedConditions[idx].ClearCnt)
            {
                ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// Used by ReCreate to carry turn flags over to the new component. HudInstance, UI3d and
    /// BackBone are copied as references, so ReCreate calls Initialize afterwards to find the new
    /// model's bone.
    /// </summary>
    public void CopyData(CPlayer prev)
    {
        Index = prev.Index;
        IsBankrupted = prev.IsBankrupted;
        HudInstance = prev.HudInstance;
        UI3d = prev.UI3d;
        ManaForChanceCard = prev.ManaForChanceCard;
        ManaForChanceCardForPacket = prev.ManaForChanceCardForPacket;
        StepCountForRefillMana = prev.StepCountForRefillMana;
        IsPayed = prev.IsPayed;
        IgnoreEvent = prev.IgnoreEvent;
        IsSpaceTripInvitation = prev.IsSpaceTripInvitation;
        IsGoWith = prev.IsGoWith;
        IsUseLoan = prev.IsUseLoan;
        m_PlayerBarIconName = prev.m_PlayerBarIconName;
        m_Grade = prev.m_Grade;
        nNPCIndex = prev.nNPCIndex;
        BackBone = prev.BackBone;

        // Writes the field directly, so no clamp, no HUD refresh and no mission-money change
        // happen. MissionMoney, StartMoney, ClearedConditions and the public fields such as UID
        // are not copied by this method.
        m_nMoney = prev.CurrentMoney;
    }
    #endregion

    #region Land Action
    /// <summary>
    /// Per-turn set of (block, action type) pairs already performed. ResetForStartTurn sets it to
    /// null, so every pair is allowed again next turn; Contains compares both the block and the
    /// type.
    /// </summary>
    List<KeyValuePair<CBlock, int>> LandActionCompleted;
    /// <summary>
    /// Test-and-set: the first call for a pair records it and returns true, and a repeat within the
    /// same turn returns false. A null block always returns true and is never recorded.
    /// </summary>
    public bool CanPerformAction(CBlock _land, int _type)
    {
        if (null == _land)
        {
            return true;
        }
        if (null == LandActionCompleted)
        {
            LandActionCompleted = new List<KeyValuePair<CBlock, int>>();
        }

        KeyValuePair<CBlock, int> value = new KeyValuePair<CBlock, int>(_land, _type);
        if (LandActionCompleted.Contains(value))
        {
            return false;
        }

        LandActionCompleted.Add(new KeyValuePair<CBlock, int>(_land, _type));
        return true;
    }

    /// <summary>
    /// Records the pair without reporting anything, so a later CanPerformAction for the same block
    /// and type in this turn returns false; a null block is ignored.
    /// </summary>
    public void DoActionByLand(CBlock _land, int _type)
    {
        if (null == _land)
        {
            return;
        }
        if (null == LandActionCompleted)
        {
            LandActionCompleted = new List<KeyValuePair<CBlock, int>>();
        }

        KeyValuePair<CBlock, int> value = new KeyValuePair<CBlock, int>(_land, _type);
        if (LandActionCompleted.Contains(value))
        {
            return;
        }

        LandActionCompleted.Add(value);
    }
    #endregion

    #region PlayerState
    /// <summary>
    /// Reports a bankrupt player as having no waypoints and a running player as still moving; every
    /// other case uses the base rule.
    /// </summary>
    public override bool IsWaypointsEmpty
    {
        get
        {
            if (IsBankrupted)
            {
                return true;
            }

            if (m_Fsm.State == States.Run)
            {
                return false;
            }

            return base.IsWaypointsEmpty;
        }
    }

    /// <summary>
    /// WaitForMyMainActionsEnd 단계에서 초기화 처리에 사용되는 함수 : 캐릭터 상태를 모두 초기화 한다.
    /// </summary>
    public override void ResetForStartTurn()
    {
        // Balloons of type SEVER_MESSAGE survive the start of a turn; any other balloon is
        // returned to the pool.
        if (null != m_Balloon)
        {
            UI_CharacterHeadBalloon baloon = m_Balloon.GetComponent<UI_CharacterHeadBalloon>();
            if (baloon.m_BaloonType != CPlayer.eBaloonType.SEVER_MESSAGE)
            {
                InGamePoolManager.Recycle(m_Balloon);
                m_Balloon = null;
            }
        }

        // Hides the land UI and turns off the toll-fee display before the new turn starts.
        SingletonGO<LandMGR>.Instance.HideUI();
        SingletonGO<LandMGR>.Instance.ShowTollfeeInBlock(false, null, null);

        IgnoreEvent = false;
        IsPayed = false;
        bUseChanceCard = false;
        bUseTraped = false;
        // Dropping the list rather than clearing it is enough, because CanPerformAction and
        // DoActionByLand recreate it on first use.
        LandActionCompleted = null;

        // The base reset runs after this class's own flags are cleared.
        base.ResetForStartTurn();
    }
    #endregion

    #region 리사이클
    /// <summary>
    /// Setup order matters: the Animation is found first, then the state machine is created and put
    /// into Start (Start_Enter is empty) before ResetForStartTurn and anything else that reads
    /// m_Fsm.
    /// </summary>
    private void Awake()
    {
        m_Animation = GetComponentInChildren<Animation>();
        m_Fsm = StateMachine<States>.Initialize(this);
        m_Fsm.ChangeState(States.Start);
        Initialize();
        ResetForStartTurn();
        talkIdx = 0;
        IsVisible = true;
    }

    /// <summary>
    /// Searches every child, inactive ones included, for the transform named "Bip001 Spine1" and
    /// keeps the first match; BackBone stays null if the skeleton has no such bone. ReCreate calls
    /// it again for the new model.
    /// </summary>
    private void Initialize()
    {
        BackBone = null;
        Transform[] skeletons = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (Transform obj in skeletons)
        {
            if ((BackBone == null) && (obj.name.Equals("Bip001 Spine1")))
            {
                BackBone = obj;
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// A type seen for the first time is added at 0 and then incremented, so the first call leaves
    /// it at 1 and the third at 3.
    /// </summary>
    public void AddClearConditionProperty(int _type)
    {
        if (null == m_ClearCondition)
        {
            m_ClearCondition = new Dictionary<int, int>();
        }

        if (!m_ClearCondition.ContainsKey(_type))
        {
            m_ClearCondition.Add(_type, 0);
        }

        ++(m_ClearCondition[_type]);
    }

    /// <summary>
    /// Ignores unknown types; there is no lower bound, so more Sub than Add calls take the counter
    /// below zero.
    /// </summary>
    public void SubClearConditionProperty(int _type)
    {
        if (!m_ClearCondition.ContainsKey(_type))
        {
            return;
        }

        --(m_ClearCondition[_type]);
    }

    /// <summary>
    /// Returns 0 for a type that was never added.
    /// </summary>
    public int GetClearConditionProperty(int _type)
    {
        if (!m_ClearCondition.ContainsKey(_type))
        {
            return 0;
        }

        return m_ClearCondition[_type];
    }

    #region "IObservable for Tutorial"
    /// <summary>
    /// Setter only; keeps the GameObject's active state, the character board and IsVisible in step
    /// with each other.
    /// </summary>
    public virtual bool Visible
    {
        set
        {
            this.gameObject.SetActive(value);
            ShowCharacterBoard(value);
            IsVisible = value;
        }
    }
    #endregion

    #region "플레이어 렌더러 On/Off"
    /// <summary>
    /// Toggles every cached renderer without deactivating the object, so scripts and coroutines
    /// keep running; entries destroyed since caching fail Unity's null check and are skipped.
    /// </summary>
    public void ShowRenderer(bool visible)
    {
        if (null == renderers)
        {
            renderers = this.gameObject.GetComponentsInChildren<Renderer>(true);
        }

        if (null == renderers)
            return;

        for (int idx = 0; idx < renderers.Length; ++idx)
        {
            Renderer renderer = renderers[idx];
            if (null == renderer)
            {
                continue;
            }

            renderer.enabled = visible;
        }
    }
    #endregion

    #region "Dice Effect"
    /// <summary>
    /// Spawns this player's dice model, plays clip "dice3d_{DiceNum}" (a DiceNum of 4 plays
    /// "dice3d_4"), and moves it from its start to its end slot in 1 s with OutCubic easing. After
    /// a 0.2 s delay it turns the dice over 0.25 s.
    /// </summary>
    internal void RoollDiceForDecideOrders()
    {
        int diceNum = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(UID).DiceNum;

        // During a hero transformation the fixed god dice replaces the player's own dice type.
        int playerDiceIdx = IsNPCEvent ? DiceMGR.GodDiceIndex : SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(UID).PlayerDice;
        int idx = Order - 1;

        CDiceInfo playerDiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(playerDiceIdx);
        // Returns without spawning anything when either table lookup fails.
        if (null == playerDiceInfo)
        {
            return;
        }

        CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(playerDiceInfo.ResIdx);
        if (null == resDiceInfo)
        {
            return;
        }

        string prefabName = resDiceInfo.DiceModelPrefab;
        string assetBundlePath = UnityHelper.Utility.CombinePath("dice3d", prefabName);

        GameObject diceObject = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePath, prefabName);
        diceObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        // In team PvP, seats 2 and 3 trade dice slots: Index 2 uses slot 3 and Index 3 uses slot
        // 2, while 0 and 1 keep their own.
        int playerNum = Index;
        if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
        {
            if (playerNum == 2)
            {
                playerNum = 3;
            }
            else if (playerNum == 3)
            {
                playerNum = 2;
            }
        }

        // Dice in odd slots (1 and 3) are turned 180 degrees about Y, so they face the other way.
        if ((playerNum % 2) == 1)
        {
            diceObject.transform.localEulerAngles = Vector3.up * 180.0f;
        }

        // DiceStartPos and DiceEndPos are indexed by the remapped slot, so they need an entry for
        // every slot up to the highest Index.
        diceObject.transform.position = SingletonGO<DiceMGR>.Instance.DiceStartPos[playerNum];
        Vector3 endPos = SingletonGO<DiceMGR>.Instance.DiceEndPos[playerNum];

        Animation anim = ComUtils.GetComponentInChildren<Animation>(diceObject, "dice_root", false);
        if (null != anim)
        {
            string clipName = string.Format("dice3d_{0}", diceNum);
            anim.Play(clipName);
        }

        Tween moving_Dice_Tween = diceObject.transform.DOMove(endPos, 1.0f).SetEase(Ease.OutCubic).OnComplete(
            () =>
            {
                diceObject.transform.DORotate(new Vector3(0.0f, 45.0f, -35f), 0.25f, RotateMode.Fast).SetDelay(0.2f);
            });

        // The 3 s lifetime covers the 1 s move plus the 0.2 s delay and 0.25 s turn, so the dice
        // disappears about 1.5 s after it settles.
        UnityEngine.Object.Destroy(diceObject, 3.0f);
    }
    #endregion

    #region "파산 처리"
    /// <summary>
    /// Marks the player bankrupt first, so the IsLastBackrupted check inside ProcessBankruptedEvent
    /// already counts this player. It then clears turn state, removes the board, releases the
    /// destination block, starts the sad animation and, when a creditor is given, pays and
    /// redistributes.
    /// </summary>
    public void Bankrupt(CPlayer _byWhom, long _money = 0)
    {
        IsBankrupted = true;

        ResetForStartTurn();

        UnityEngine.Object.Destroy(m_CharPan);

        // destinationLandBlockIndex is the block the player last moved, jumped or was placed onto;
        // that block is told the player has left it.
        CBlock land = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(destinationLandBlockIndex);
        if (null != land)
        {
            land.UnsteppedByPlayer(this);
        }

        StartCoroutine(ProcessBankruptedEvent());

        // 소지금을 빼앗은 대상이 있다면
        if (null != _byWhom)
        {
            object[] param = { _money };
            // Queues an immediate action showing the transfer from this player to the creditor;
            // the creditor's balance is changed directly on the next line.
            SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionGetMoneyFromOtherPlayer), param, _byWhom, this, ActionQueueType.Immediate);

            // AddMoney's isMission defaults to true, so a positive amount also raises the
            // creditor's MissionMoney.
            _byWhom.AddMoney(_money);
        }

        if (null != _byWhom)
        {
            // Builds the recipient order: the creditor first, then the seats that follow it in
            // turn order. Null and bankrupt players, including this one, are excluded. playerCount
            // is taken before removal so the cursor wraps over every seat.
            List<CPlayer> totalPlayers = new List<CPlayer>(GameController.Instance.Players);
            int playerCount = totalPlayers.Count;
            totalPlayers.RemoveAll((player) =>
            {
                return (player == null || player.IsBankrupted);
            });

            List<CPlayer> distributionList = new List<CPlayer>();

            CPlayer nextPlayer = _byWhom;
            totalPlayers.Remove(nextPlayer);
            distributionList.Add(nextPlayer);
            int cursor = GameController.Instance.GetPlayerIndex(nextPlayer);
            // Example: seats A, B, C, D, with C bankrupt and D the creditor at seat 3. The list
            // starts as D, then the cursor visits 0 and 1, adding A and B, which gives D, A, B.
            // Every survivor must be reachable through GetPlayerByIndex or this loop does not end.
            while (totalPlayers.Count > 0)
            {
                cursor = (cursor + 1) % playerCount;
                nextPlayer = GameController.Instance.GetPlayerByIndex(cursor);
                if (totalPlayers.Remove(nextPlayer) && !distributionList.Contains(nextPlayer))
                {
                    distributionList.Add(nextPlayer);
                }
            }

            // Towns are dealt out only when at least one survivor besides the creditor exists;
            // with the creditor alone, this block leaves them untouched.
            if (distributionList.Count > 1)
            {
                List<CBlock> townList = SingletonGO<LandMGR>.Instance.GetLandsByPlayer(this);
                if (null != townList)
                {
                    // The most valuable town comes first, so the creditor gets it. Four towns
                    // dealt to D, A, B go to D, A, B, then D.
                    townList.Sort(new sortAllBuildingValuableDescendingHelper());
                    int nextDistPlayerIndex = 0;
                    foreach (var item in townList)
                    {
                        CPlayer distPlayer = distributionList[nextDistPlayerIndex];

                        nextDistPlayerIndex = (nextDistPlayerIndex + 1) % distributionList.Count;
                        // Hands each town over with the flag set to true and a zero amount.
                        item.RequestToOccupiedByPlayer(distPlayer, true, 0);

                        // A warning balloon is shown on each transferred town, with its local
                        // rotation reset to zero.
                        GameObject effectObj = ComUtils.AssetBundles.InstantiateGameUI("Warning_balloon", item.transform);
                        if (null != effectObj)
                        {
                            effectObj.transform.localEulerAngles = Vector3.zero;
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region "Playing Events"

    /// <summary>
    /// Sets the happy clip to loop before entering Happy; a looping clip keeps isPlaying true, so
    /// Happy_Update and ChangeStateDelayed never send the player back to Idle. Without a happy clip
    /// nothing changes.
    /// </summary>
    public IEnumerator ProcessEventWin()
    {
        AnimationState animState = GetAnimationState(AnimationKey.Happy);
        if (animState != null)
        {
            animState.wrapMode = WrapMode.Loop;
            ChangeStateEvent(States.Happy);
        }

        yield return null;
    }

    /// <summary>
    /// Same as ProcessEventWin with the sad clip and the Sad state.
    /// </summary>
    public IEnumerator ProcessEventLose()
    {
        AnimationState animState = GetAnimationState(AnimationKey.Sad);
        if (animState != null)
        {
            animState.wrapMode = WrapMode.Loop;
            ChangeStateEvent(States.Sad);
        }

        yield return null;
    }

    /// <summary>
    /// The last bankrupt player loops the sad clip and stays visible. Any other player plays the
    /// clip once, waits its length, then deactivates its GameObject; without a sad clip the wait is
    /// zero.
    /// </summary>
    IEnumerator ProcessBankruptedEvent()
    {
        bool isLastBankruptedPlayer = IsLastBackrupted;

        float waitingSeconds = 0;
        AnimationState animState = GetAnimationState(AnimationKey.Sad);
        if (animState != null)
        {
            if (isLastBankruptedPlayer)
            {
                animState.wrapMode = WrapMode.Loop;
                ChangeStateEvent(States.Sad);
            }
            else
            {
                waitingSeconds = animState.length;
                ChangeStateEvent(States.Sad);
            }
        }

        yield return new WaitForSeconds(waitingSeconds);

        if (!isLastBankruptedPlayer)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With 4 or more players: true only when at least two are bankrupt and the first two found are
    /// teammates. With 3: true once two are bankrupt. With fewer than 3 entries: true. A null
    /// player list gives false.
    /// </summary>
    bool IsLastBackrupted
    {
        get
        {
            List<CPlayer> entries = GameController.Instance.Players;
            if (null == entries)
            {
                return false;
            }

            List<CPlayer> bankruptedPlayers = entries.FindAll((CPlayer target) => target != null && target.IsBankrupted);
            if (null == bankruptedPlayers || bankruptedPlayers.Count < 0)
            {
                return false;
            }

            if (entries.Count >= 4)
            {
                if (bankruptedPlayers.Count < 2)
                {
                    return false;
                }
                else if (bankruptedPlayers.Count >= 2)
                {
                    CPlayer bankruptedPlayer1 = bankruptedPlayers[0];
                    CPlayer bankruptedPlayer2 = bankruptedPlayers[1];
                    if (!SingletonGO<TeamMGR>.Instance.IsTeammates(bankruptedPlayer1, bankruptedPlayer2))
                    {
                        return false;
                    }
                }
            }
            else if (entries.Count >= 3)
            {
                if (bankruptedPlayers.Count <= 1)
                {
                    return false;
                }
            }

            return true;
        }
    }
    #endregion

    /// <summary>
    /// Returns 0 on both paths, the same as GetMaxManaForChanceCard: CharEnergyDefaultValue is 0
    /// and nothing changes energyCharge.
    /// </summary>
    public int GetEnergyCharge()
    {
        const int CharEnergyDefaultValue = 0;

        int energyCharge = CharEnergyDefaultValue;
        int charIdx = GameController.Instance.GetPlayerIndex(this);
        if (charIdx < 0 || charIdx >= SingletonGO<AppMGR>.Instance.PlayerInfos.Count)
        {
            return energyCharge;
        }

        CPlayerInfo playerInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[charIdx];
        if (null != playerInfo)
        {
            int charId = playerInfo.CharacterId;
            if (charId == -1)
            {
                UserCharCard userCard = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar;
                charId = userCard.CharIdx;
            }
        }

        // 지금은 사용하지 않음...
        return energyCharge;
    }

    #region "소지금 소지금 소지금"
    #region 'Money'
    /// <summary>
    /// Cash; every setter clamps it to 0..MoneyAmountMax, except the direct copy in CopyData.
    /// </summary>
    long m_nMoney;
    public long CurrentMoney
    {
        get { return m_nMoney; }
    }

    /// <summary>
    /// Running mission total, raised by positive AddMoney calls whose isMission flag is true; it is
    /// never lowered by spending.
    /// </summary>
    long m_nMissionMoney;
    public long MissionMoney
    {
        get { return m_nMissionMoney; }
    }

    /// <summary>
    /// Gain over StartMoney, floored at 0: with a start of 500000, holding 650000 gives 150000 and
    /// holding 400000 gives 0.
    /// </summary>
    public long TakenMoney
    {
        get
        {
            long takenMoney = m_nMoney - StartMoney;
            if (takenMoney < 0)
            {
                takenMoney = 0;
            }

            return takenMoney;
        }
    }

    public long StartMoney { get; set; }

    /// <summary>
    /// Coroutine for when the HUD may not exist yet: it yields each frame until HudInstance is
    /// assigned, then clamps and shows the amount through HudInstance.Set instead of Set_Money and
    /// Set_TotalMoney.
    /// </summary>
    public IEnumerator WaitSetMoney(long money)
    {
        while (null == HudInstance)
        {
            yield return null;
        }

        // Mathf.Clamp works on floats, but amounts in range stay exact because 999999 is well
        // below 2^24; a large negative input becomes 0.
        m_nMoney = (long)Mathf.Clamp(money, 0f, MoneyAmountMax);
        HudInstance.Set(m_nMoney);

    }

    /// <summary>
    /// Clamps and stores the amount; the money objects and HUD totals are refreshed only when a HUD
    /// exists. The total includes TotalAssets, so building prices are read on each call.
    /// </summary>
    public void SetMoney(long _money)
    {
        m_nMoney = (long)Mathf.Clamp(_money, 0f, MoneyAmountMax);

        if (null != HudInstance)
        {
            ComUtils.GetMoneyObjectByAmount(m_nMoney, this);

            HudInstance.Set_Money(m_nMoney);
            HudInstance.Set_TotalMoney(this.TotalAssets);
        }
    }
    /// <summary>
    /// Current head balloon, replaced by both ShowBalloon overloads and kept across turns when its
    /// type is SEVER_MESSAGE.
    /// </summary>
    GameObject m_Balloon;
    UI_MoneyBalloon moneyBalloon;

    /// <summary>
    /// Reuses one money balloon while it is alive; the Init callback clears the reference when that
    /// balloon finishes, so the next call spawns a new one.
    /// </summary>
    public void ShowMoneyBalloon(long money, int stringId)
    {
        if(moneyBalloon == null)
        {
            GameObject objClone = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "MoneyBalloon", "MoneyBalloon", GameCommon.Anchor_Center, true);
            moneyBalloon = objClone.GetComponent<UI_MoneyBalloon>();
        }

        if(moneyBalloon != null)
        {
            moneyBalloon.Init(money, stringId, this.gameObject.transform, () => 
            {
                moneyBalloon = null;
            });
        }
    }

    /// <summary>
    /// Clamped to the same range as cash.
    /// </summary>
    public void SetMissionMoney(long _money)
    {
        m_nMissionMoney = (long)Mathf.Clamp(_money, 0f, MoneyAmountMax);
    }

    /// <summary>
    /// Returns the amount actually removed: holding 300 and consuming 500 clamps the new balance to
    /// 0, AddMoney returns -300, and the method returns 300. The negative increment never touches
    /// MissionMoney.
    /// </summary>
    public long ConsumeMoney(long _decr)
    {
        long actuallyUsed = -AddMoney(-_decr);
        return actuallyUsed;
    }


    /// <summary>
    /// Returns the real change after clamping: holding 999000 and adding 5000 gives 999999 and
    /// returns 999. MissionMoney still receives the full 5000, clamped only by its own cap.
    /// </summary>
    public long AddMoney(long _incr, bool isMission = true)
    {
        long before = CurrentMoney;

        // 소지금 정산
        this.SetMoney(before + _incr);

        if ((_incr > 0) && (isMission == true))
        {
            AddMissionMoney(_incr);
        }

        return CurrentMoney - before;
    }

    /// <summary>
    /// Returns the new mission total, not the change, unlike AddMoney.
    /// </summary>
    public long AddMissionMoney(long _incr)
    {
        long before = MissionMoney;

        this.SetMissionMoney(before + _incr);

        return MissionMoney;
    }
    #endregion

    /// <summary>
    /// 0 for a bankrupt player; otherwise cash plus the price of every building LandMGR assigns to
    /// this player.
    /// </summary>
    public long TotalAssets
    {
        get
        {
            if (IsBankrupted)
            {
                return 0;
            }
            long totalAssets = 0;
            totalAssets += CurrentMoney;
            totalAssets += SingletonGO<LandMGR>.Instance.GetAllBuildingPriceByPlayer(this);
            return totalAssets;
        }
    }

    public void SetIngameUI(GameObject _obj)
    {

    }
    #endregion

    void UpdateShader()
    {
    }

    /// <summary>
    /// Runs each frame; a subclass that overrides it has to call this version to keep UpdateAction
    /// running.
    /// </summary>
    protected virtual void Update()
    {
        UpdateShader();
        UpdateAction();
    }

    /// <summary>
    /// Takes the block's slot id, moves to the spot that block reserves for this player in local
    /// coordinates, then lets the block update its player slots; a null block is ignored.
    /// </summary>
    public void LocateOnLand(CBlock _land)
    {
        if (null == _land)
        {
            return;
        }

        slotId = _land.SlotId;

        transform.localPosition = _land.GetAdjustablePositionByPlayer(this);

        _land.SetPlayersSlot();
    }

    public bool UpdateClearConditions()
    {
        return false;
    }

    /// <summary>
    /// Trigger collider, so other colliders pass through it and only trigger events fire.
    /// </summary>
    void AddCollider()
    {
        var collide = ComUtils.AddComponent<BoxCollider>(gameObject);
        collide.isTrigger = true;
    }

    /// <summary>
    /// charid -1 means the character in the current deck. _charType selects which tables give the
    /// model and HUD icon. The model is loaded from the "character" bundle, named, and given this
    /// component, a trigger collider and a kinematic body, and non-CNPC players also get a board.
    /// Returns null when the model cannot be loaded.
    /// </summary>
    public static T Create<T>(int _id, int charid, string nickname, int _charType = 1, int costumeidx = -1) where T : CPlayer
    {
        T ret = null;

        if (charid == -1)
        {
            UserCharCard userCard = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar;
            charid = userCard.CharIdx;
        }

        string model = string.Empty;
        string iconRes = string.Empty;
        int grade = 0;

        switch (_charType)
        {
            case (int)CUserItemInvenInfo.eType.CARD:
            case (int)CUserItemInvenInfo.eType.CARD_SPECIAL:
                CResCharCardInfo resCard = null;
                CCharCardInfo charCard = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromCardIndex(charid, true);

                // A positive costume index tries the costume's model and icon for this card's
                // grade first; a missing costume or card leaves both empty for the fallback below.
                if (costumeidx > 0)
                {
                    CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeidx);
                    if (costumeData != null && charCard != null)
                    {
                        string CharIconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (GradeIdx)charCard.Grade);
                        model = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (GradeIdx)charCard.Grade);
                        resCard = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charCard.CardIdx);

                        if (!string.IsNullOrEmpty(CharIconStr))
                        {
                            iconRes = CharIconStr;
                        }
                    }
                }

                // Fallback used when either the icon or the model is still empty: the icon comes
                // from the card's own costume and the model from the card resource.
                if (string.IsNullOrEmpty(iconRes) || string.IsNullOrEmpty(model))
                {
                    if (charCard != null)
                    {
                        CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCard.CostumeIdx);
                        string CharIconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (GradeIdx)charCard.Grade);
                        resCard = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charCard.CardIdx);

                        if (null != resCard)
                        {
                            model = resCard.Model;
                        }

                        if (!string.IsNullOrEmpty(CharIconStr))
                        {
                            iconRes = CharIconStr;
                        }
                    }
                }

                // Only card types set a grade; heroes and NPCs keep 0.
                grade = charCard.Grade;
                break;

            case (int)CUserItemInvenInfo.eType.HERO:

                CCharHeroInfo charHero = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charid, true);
                CResCharHeroInfo resCharHero = null;
                if (null != charHero)
                {
                    resCharHero = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHero.charResIdx);
                }

                if (null != resCharHero)
                {
                    model = resCharHero.Model;
                    // Hero and NPC icons follow the pattern "chara_{ImagePrefab}_info".
                    iconRes = string.Format("chara_{0}_info", resCharHero.ImagePrefab);
                }

                break;

            case (int)CUserItemInvenInfo.eType.NPC:

                CCharNpcInfo charNpc = SingletonGO<TableMGR>.Instance.GetCharNpcInfoByIdx(charid);
                CResCharNpcInfo resCharNpc = null;
                if (null != charNpc)
                {
                    resCharNpc = SingletonGO<TableMGR>.Instance.GetResCharNpcByIdx(charNpc.charResIdx);
                }

                if (null != resCharNpc)
                {
                    model = resCharNpc.Model;
                    iconRes = string.Format("chara_{0}_info", resCharNpc.ImagePrefab);
                }

                break;
        }


        string assetBundleName = UnityHelper.Utility.CombinePath("character", model);
        Debug.Log(string.Format("CPlayer.Create() : Create player character - [Asset Bundle Name] = {0}    [Asset Name] = {1}", assetBundleName, model));

        GameObject loaded = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadGameObject(assetBundleName, model);

        // Fails before anything is instantiated or added, so no partial player object is left
        // behind.
        if (null == loaded)
        {
            Debug.LogError("Can't Open prefab " + UnityHelper.Utility.CombinePath("character", model));
            return null;
        }

        GameObject gameObj = UnityEngine.Object.Instantiate(loaded) as GameObject;

        // The object name is later used by HideHeroName to restore the HUD name: the nickname for
        // cards, the table name for heroes, and the string-table name for NPCs.
        switch (_charType)
        {
            case (int)CUserItemInvenInfo.eType.CARD:
            case (int)CUserItemInvenInfo.eType.CARD_SPECIAL:
                gameObj.SetName(nickname);
                break;
            case (int)CUserItemInvenInfo.eType.HERO:
                gameObj.SetName(SingletonGO<TableMGR>.Instance.GetCharacterName(charid));
                break;
            case (int)CUserItemInvenInfo.eType.NPC:
                var npcdata = SingletonGO<TableMGR>.Instance.GetCharNpcInfoByIdx(charid);
                gameObj.SetName(SingletonGO<StrMGR>.Instance.GetString(npcdata.PlayerNameStrIdx));
                break;
        }

        // Stop at the end needs m_Fsm, which Awake creates; ChangeStateEvent skips the change if
        // it is still null.
        ret = ComUtils.AddComponent<T>(gameObj);
        ret.m_PlayerBarIconName = iconRes;
        ret.AddCollider();
        // The body is kinematic, so the trigger collider gets events while the tweens keep full
        // control of movement.
        ret.SetRigidBody();
        ret.m_Grade = grade;

        if (!(ret is CNPC))
        {
            // The board prefab is picked by seat: _id 1 loads "character_board0_Prefab" and _id 4
            // loads "character_board3_Prefab".
            string strBoard = string.Format("character_board{0}_Prefab", _id - 1);
            ret.m_CharPan = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Game, strBoard);
            ret.m_CharPan.SetActive(true);
            if (ret.m_CharPan != null)
            {
                // The board follows the character's GameObject through SimplePositionFollow.
                ComUtils.AddComponent<SimplePositionFollow>(ret.m_CharPan);
                SimplePositionFollow follow = ret.m_CharPan.GetComponent<SimplePositionFollow>();
                if (follow != null)
                {
                    follow.Init(ret.gameObject);
                }

                GameObject particle2 = ComUtils.GetGameObjectInChildren(ret.m_CharPan, "player_num");
                if (particle2 != null)
                {
                    // The rank marker under "player_num" is bound to this player.
                    ParticleRank rank = ComUtils.AddComponent<ParticleRank>(particle2);
                    if (rank != null)
                    {
                        rank.Init(ret);
                    }
                }
            }
        }

        // Puts the state machine into Idle so the idle clip plays and the facing tween starts.
        ret.Stop();

        if (Application.isEditor)
        {
            if(SingletonGO<AppMGR>.Instance.SettingInfo.MapSize >= 9)
            {
                gameObj.SetLocalScale(new Vector3(CharacterScaleMinimumDefault, CharacterScaleMinimumDefault, CharacterScaleMinimumDefault));
            }
        }

        return ret;
    }

    /// <summary>
    /// Swaps the model while keeping the player: the new object gets a copy of prevT's component
    /// and its turn data, the existing board is pointed at the new object, and prevT's object goes
    /// back to the pool. If the model cannot be loaded, prevT itself is returned.
    /// </summary>
    public static T ReCreate<T>(int id, int charId, string nickname, int charType, T prevT) where T : CPlayer
    {
        T ret = prevT;

        if (charId == -1)
        {
            UserCharCard userCard = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar;
            charId = userCard.CharIdx;
        }

        string model = string.Empty;
        string iconRes = string.Empty;
        int grade = 0;
        switch (charType)
        {
            // Unlike Create, the card path here uses only the card's default costume; there is no
            // costume parameter.
            case (int)CUserItemInvenInfo.eType.CARD:
            case (int)CUserItemInvenInfo.eType.CARD_SPECIAL:
                CResCharCardInfo resCard = null;
                CCharCardInfo charCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charId, true);
                var Costumedata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCard.CostumeIdx);
                string CharIconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(Costumedata.CostumeResIdx, (GradeIdx)Costumedata.EquipGrade, Costumedata.EquipType, (GradeIdx)charCard.Grade);

                if (charCard != null)
                {
                    grade = charCard.Grade;
                    resCard = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charCard.CardIdx);
                }

                // The icon is set only together with the model, when the card resource exists.
                if (resCard != null)
                {
                    model = resCard.Model;
                    iconRes = CharIconStr;
                }
                break;
            case (int)CUserItemInvenInfo.eType.HERO:
                CCharHeroInfo charHero = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charId, true);
                CResCharHeroInfo resCharHero = null;
                if (charHero != null)
                {
                    resCharHero = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHero.charResIdx);
                }

                if (resCharHero != null)
                {
                    model = resCharHero.Model;
                    iconRes = string.Format("chara_{0}_info", resCharHero.ImagePrefab);
                }
                break;

            case (int)CUserItemInvenInfo.eType.NPC:
                CCharNpcInfo charNpc = SingletonGO<TableMGR>.Instance.GetCharNpcInfoByIdx(charId);
                CResCharNpcInfo resCharNpc = null;
                if (charNpc != null)
                {
                    resCharNpc = SingletonGO<TableMGR>.Instance.GetResCharNpcByIdx(charNpc.charResIdx);
                }

                if (resCharNpc != null)
                {
                    model = resCharNpc.Model;
                    iconRes = string.Format("chara_{0}_info", resCharNpc.ImagePrefab);
                }
                break;
        }

        string assetBundleName = UnityHelper.Utility.CombinePath("character", model);
        GameObject loaded = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadGameObject(assetBundleName, model);
        if (null == loaded)
        {
            string errorMessage = string.Format("Can't Open prefab [{0}]", assetBundleName);
            Debug.LogError(errorMessage);
        }
        else
        {
            GameObject gameObj = UnityEngine.Object.Instantiate(loaded) as GameObject;

            switch (charType)
            {
                case (int)CUserItemInvenInfo.eType.CARD:
                case (int)CUserItemInvenInfo.eType.CARD_SPECIAL:
                    gameObj.SetName(nickname);
                    break;
                case (int)CUserItemInvenInfo.eType.HERO:
                    gameObj.SetName(SingletonGO<TableMGR>.Instance.GetCharacterName(charId));
                    break;
                case (int)CUserItemInvenInfo.eType.NPC:
                    var npcdata = SingletonGO<TableMGR>.Instance.GetCharNpcInfoByIdx(charId);
                    gameObj.SetName(SingletonGO<StrMGR>.Instance.GetString(npcdata.PlayerNameStrIdx));
                    break;
            }

            // The component is copied onto the new object before CopyData, so the returned
            // instance lives on the new model.
            ret = ComUtils.CopyComponent(prevT, gameObj);
            ret.CopyData(prevT);
            ret.m_PlayerBarIconName = iconRes;
            // Re-finds BackBone on the new skeleton; CopyData had copied the old model's bone.
            ret.Initialize();
            ret.AddCollider();
            ret.SetRigidBody();
            ret.m_Grade = grade;


            // The existing board is reused rather than rebuilt: it is re-targeted at the new
            // object, and its existing ParticleRank is re-bound.
            if (!(ret is CNPC) && ret.m_CharPan != null)
            {
                SimplePositionFollow follow = ret.m_CharPan.GetComponent<SimplePositionFollow>();
                if (follow != null)
                {
                    follow.Init(ret.gameObject);
                }

                GameObject particle2 = ComUtils.GetGameObjectInChildren(ret.m_CharPan, "player_num");
                if (particle2 != null)
                {
                    ParticleRank rank = particle2.GetComponent<ParticleRank>();
                    if (rank != null)
                    {
                        rank.Init(ret);
                    }
                }
            }

            ret.Stop();
        }

        // The old character object is returned to the pool immediately, with no delay.
        prevT.gameObject.Recycle(0f);

        return ret;
    }

    /// <summary>
    /// Movement is driven by tweens, so the body ignores gravity and physics forces; being
    /// kinematic still lets the trigger collider report contacts.
    /// </summary>
    public void SetRigidBody()
    {
        Rigidbody rigidingBody = ComUtils.AddComponent<Rigidbody>(gameObject);
        if (rigidingBody != null)
        {
            rigidingBody.useGravity = false;
            rigidingBody.isKinematic = true;
        }
    }

    /// <summary>
    /// Hook with an empty body here; subclasses answer the ePlayerDecision prompts.
    /// </summary>
    public virtual void MakeDecision(ePlayerDecision _type, params object[] _params)
    {
    }

    /// <summary>
    /// With exactly 3 players, the third bar (idx 2) uses the slot-3 prefab "PlayerBar_3" under
    /// CamMGR's root for slot 3, so the layout skips slot 2. Every other case uses
    /// "PlayerBar_{idx}" under the given parent.
    /// </summary>
    public static GameObject CreatePlayerBar(int idx, Transform parent)
    {
        int playerCount = GameController.Instance.PlayerCount;

        if (playerCount == 3)
        {
            if (idx == 2)
            {
                idx = 3;
                parent = SingletonGO<CamMGR>.Instance.GetPlayerBarRoot(idx);
            }
        }

        string assetBundleName = string.Format("PlayerBar_{0}", idx);
        GameObject ret = ComUtils.AssetBundles.InstantiateGameUI(assetBundleName, parent);

        return ret;
    }

    /// <summary>
    /// True only for a CNetPlayer whose IsUserPlayer is set; null and every other type give false.
    /// </summary>
    public static bool IsPlayable( CPlayer player ) 
    {   
        if( null == player )
        {
            return false;
        }

        // 내 캐릭터이면
        if (player is CNetPlayer && (player as CNetPlayer).IsUserPlayer )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The icon side and offset depend on the HUD's parent name: 1p and 3p sit on the left at x
    /// +50, 2p and 4p on the right at x -50. 1p and 2p use y -120, and 3p and 4p use y +120. Any
    /// other name returns null.
    /// </summary>
    public GameObject GenerateFirstselectIcon(out GameObject meSignObject)
    {
        meSignObject = null;
        if (HudInstance == null)
        {
            return null;
        }

        GameObject ret = null;

        switch (HudInstance.transform.parent.name)
        {
            case "1p":
                ret = ComUtils.AssetBundles.InstantiateGameUI("ui_first_select_icon_left", HudInstance.transform.parent);

                // Only the 1p icon gets the "me" sign effect, and never in replay mode.
                if( false == GameClient.Instance.ReplayMode )
                {
                    const string fxName = "fx_me_sign";
                    string assetBundlePath = UnityHelper.Utility.CombinePath("effect", fxName);
                    meSignObject = UnityHelper.PoolManager.Spawn(assetBundlePath, fxName, ret.transform, true);
                    meSignObject.transform.localPosition = Vector3.zero;
                }

                ret.transform.localPosition = new Vector3(50, -120, 0);
                break;

            case "2p":
                ret = ComUtils.AssetBundles.InstantiateGameUI("ui_first_select_icon_right", HudInstance.transform.parent);
                ret.transform.localPosition = new Vector3(-50, -120, 0);
                break;

            case "3p":
                ret = ComUtils.AssetBundles.InstantiateGameUI("ui_first_select_icon_left", HudInstance.transform.parent);
                ret.transform.localPosition = new Vector3(50, 120, 0);
                break;

            case "4p":
                ret = ComUtils.AssetBundles.InstantiateGameUI("ui_first_select_icon_right", HudInstance.transform.parent);
                ret.transform.localPosition = new Vector3(-50, 120, 0);
                break;
        }
        return ret;
    }

    #region Balloon
    /// <summary>
    /// SEVER_MESSAGE is the one type kept by ResetForStartTurn and by ShowBalloon(NONE) without
    /// force.
    /// </summary>
    public enum eBaloonType
    {
        NONE,
        DICE_PLAYING,
        CRITICAL_DICE_PLAYING,
        BUY_CITY,
        SELL_CITY,
        TAKE_OVER,
        SELECT_CITY,
        SELECT_ESCAPE,
        SELECT_ATTACK,
        SEVER_MESSAGE,
    }

    /// <summary>
    /// Always replaces the current balloon with one showing the caller's text; unlike the other
    /// overload, it is not blocked in replay mode.
    /// </summary>
    public void ShowBalloon(eBaloonType type, string text)
    {
        if (null != m_Balloon)
        {
            InGamePoolManager.Recycle(m_Balloon);
            m_Balloon = null;
        }

        m_Balloon = ComUtils.AssetBundles.InstantiateGameUI("character_head_balloon", null);
        m_Balloon.GetComponent<UI_CharacterHeadBalloon>().Init(this.gameObject, type, text, true);
    }

    /// <summary>
    /// NONE only removes the current balloon, sparing a server message unless force is set. Any
    /// other type replaces the current balloon, shows nothing in replay mode, and takes its text
    /// from the INGAMEUI string category chosen by type.
    /// </summary>
    public void ShowBalloon(eBaloonType type, bool force = false)
    {
        if (type == eBaloonType.NONE)
        {
            if (null != m_Balloon)
            {
                UI_CharacterHeadBalloon balloon = m_Balloon.GetComponent<UI_CharacterHeadBalloon>();
                if (balloon.m_BaloonType != eBaloonType.SEVER_MESSAGE || force)
                {
                    InGamePoolManager.Recycle(m_Balloon);
                    m_Balloon = null;
                }
            }
            return;
        }
        else
        {
            if (null != m_Balloon)
            {
                InGamePoolManager.Recycle(m_Balloon);
                m_Balloon = null;
            }
        }

        if (GameClient.Instance.ReplayMode)
        {
            return;
        }

        m_Balloon = ComUtils.AssetBundles.InstantiateGameUI("character_head_balloon", null);
        if (null != m_Balloon)
        {
            if (type == eBaloonType.NONE)
            {
                return;
            }

            string equipText = string.Empty;
            switch (type)
            {
                case eBaloonType.DICE_PLAYING:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 73);
                    break;
                case eBaloonType.CRITICAL_DICE_PLAYING:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 74);
                    break;
                case eBaloonType.BUY_CITY:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 75);
                    break;
                case eBaloonType.SELL_CITY:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 76);
                    break;
                case eBaloonType.TAKE_OVER:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 77);
                    break;
                case eBaloonType.SELECT_CITY:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 78);
                    break;
                case eBaloonType.SELECT_ESCAPE:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 79);
                    break;
                case eBaloonType.SELECT_ATTACK:
                    equipText = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 80);
                    break;
            }

            if (string.IsNullOrEmpty(equipText))
            {
                return;
            }

            m_Balloon.GetComponent<UI_CharacterHeadBalloon>().Init(this.gameObject, type, equipText, false);
        }
    }
    #endregion
    #region AnimationChange

    /// <summary>
    /// The source of every state clip: the hero model's Animation during a transformation,
    /// otherwise the character's own.
    /// </summary>
    Animation CurrentAnimation
    {
        get
        {
            return (IsNPCEvent ? HeroAnimation : m_Animation);
        }
    }

    /// <summary>
    /// Looks only on the hero model's root object; HeroActivateSkill_Enter searches its children
    /// instead.
    /// </summary>
    Animation HeroAnimation
    {
        get
        {
            return (GO_CharChangeByNPC != null ? GO_CharChangeByNPC.GetComponent<Animation>() : null);
        }
    }

    /// <summary>
    /// Returns the state whose clip name equals the key exactly, such as "happy", skipping empty
    /// entries; it returns null when there is no Animation or no such clip.
    /// </summary>
    AnimationState GetAnimationState(string animationKey)
    {
        if (CurrentAnimation == null)
        {
            return null;
        }

        foreach (AnimationState animState in CurrentAnimation)
        {
            if (animState == null)
            {
                continue;
            }

            if (animState.clip == null)
            {
                continue;
            }

            if (animState.clip.name.Equals(animationKey))
            {
                return animState;
            }
        }
        return null;
    }


    /// <summary>
    /// Does nothing when the clip is missing. Otherwise it cross-fades, by default over 0.2 s, and
    /// restarts the watcher that returns to Idle when the clip ends; the watcher is started only
    /// while the object is active, because coroutines cannot start on an inactive object.
    /// </summary>
    void ChangeAnimation(string animationKey, float fadeDuration = 0.2f)
    {
        AnimationState animState = GetAnimationState(animationKey);
        if (animState == null)
        {
            return;
        }

        if (CurrentAnimation == null)
        {
            return;
        }

        CurrentAnimation.CrossFade(animationKey, fadeDuration);

        if (base.gameObject.activeSelf)
        {
            if (coReturnAniIdle != null)
            {
                StopCoroutine(coReturnAniIdle);
            }

            coReturnAniIdle = ChangeStateDelayed(animationKey);
            StartCoroutine(coReturnAniIdle);
        }
    }

    /// <summary>
    /// Plays "happy" outside the state machine, then PlayStop cross-fades back to "idle" when
    /// playback stops; the state machine's state is not changed.
    /// </summary>
    public void PlayHappy()
    {
        string animationName = "happy";

        Animation animation = null;
        if (IsNPCEvent)
        {
            animation = GO_CharChangeByNPC.GetComponent<Animation>();
        }
        else
        {
            animation = m_Animation;
        }

        foreach (AnimationState state in animation)
        {
            if (state.clip.name.Equals(animationName))
            {
                animation.CrossFade(animationName, 0.2f);
                break;
            }
        }

        StartCoroutine(PlayStop(animation));

    }

    IEnumerator PlayStop(Animation animation)
    {
        while (animation.isPlaying == true)
        {
            yield return null;
        }

        animation.CrossFade("idle", 0.2f);
    }

    /// <summary>
    /// Idle and move clips never return on their own; Idle_Enter can therefore call ChangeAnimation
    /// without looping. Other clips wait until playback stops, then Idle is entered.
    /// </summary>
    IEnumerator ChangeStateDelayed(string animationKey)
    {
        if (animationKey.Equals(AnimationKey.Idle) || animationKey.Equals(AnimationKey.Move))
        {
            yield break;
        }

        while (CurrentAnimation != null && CurrentAnimation.isPlaying == true)
        {
            yield return null;
        }

        ChangeStateEvent(States.Idle);
    }
    #endregion

    #region Animation Keys
    /// <summary>
    /// Clip names looked up by exact match in GetAnimationState; the model's clips must use these
    /// names.
    /// </summary>
    public static class AnimationKey
    {
        public const string Idle = "idle";
        public const string Move = "move";
        public const string Dice = "dice";
        public const string Happy = "happy";
        public const string Sad = "sad";
        public const string Skill = "skill";
    }
    #endregion

    #region State Machine
    /// <summary>
    /// States without matching Enter, Update or Exit methods here, such as the Hero walk states,
    /// only change the current state.
    /// </summary>
    public enum States : int
    {
        Start = 0,             //Status
        Idle,
        Buy,
        Happy,
        Run,
        Sad,
        ShowUp,
        Jump,
        HeroSpawnCenter,
        HeroWalkRight,
        HeroWalkLeft,
        HeroWalkCenter,
        HeroIdle,
        HeroSay,
        HeroActivateSkill,
        Pause,
    }


    protected void Start_Enter()
    {
    }


    /// <summary>
    /// Stops only the character's own Animation, even during a hero transformation.
    /// </summary>
    protected void Pause_Enter()
    {
        m_Animation.Stop();
    }


    /// <summary>
    /// Besides the idle clip, a 0.5 s tween turns the piece to face the fixed (100, 0, -100)
    /// offset. It is tagged "TweenIdle" so UpdateMoveBySteps can kill it and the turn does not
    /// fight movement.
    /// </summary>
    protected void Idle_Enter()
    {
        ChangeAnimation(AnimationKey.Idle);


        // 플레이어 카메라 시선 고정
        var lookPos = new Vector3(100f, 0f, -100f);
        transform.DOLookAt(transform.position + lookPos, 0.5f, AxisConstraint.None).SetEase(Ease.InOutQuad).SetId("TweenIdle");

        // Story mode only: a troops-down effect on trap blocks, shown for the user's own player
        // only, and a troops-up effect on special blocks.
        if(GameController.Instance.Mode == GameController.GameMode.Story)
        {
            var landBlock = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(this);
            
            if(landBlock != null)
            {
                if(landBlock.m_BlockInfoData.BlockType == H_BLOCK.TYPE_TRAP_LOSSARMS && (this as CNetPlayer).IsUserPlayer)
                {
                    landBlock.ShowNoticeFx("fx_troops_down", true);
                }
                else if (landBlock.m_BlockInfoData.BlockType == H_BLOCK.TYPE_SPECIAL_ARMS)
                {
                    landBlock.ShowNoticeFx("fx_troops_up", true);
                }   
            }
           
        }
    }

    /// <summary>
    /// Restarts the idle clip whenever nothing is playing, so idle continues even if the clip is
    /// not set to loop.
    /// </summary>
    protected void Idle_Update()
    {
        if (CurrentAnimation == null)
        {
            return;
        }

        if (CurrentAnimation.isPlaying)
        {
            return;
        }

        const string animationName = AnimationKey.Idle;
        ChangeAnimation(animationName);
    }


    /// <summary>
    /// Buy uses the same happy clip as Happy.
    /// </summary>
    protected void Buy_Enter()
    {
        ChangeAnimation(AnimationKey.Happy);
    }

    /// <summary>
    /// Returns to Idle through Stop once the clip ends; ChangeStateDelayed also leads to Idle, so
    /// whichever runs first wins.
    /// </summary>
    protected void Buy_Update()
    {
        if (CurrentAnimation == null)
        {
            return;
        }

        if (!CurrentAnimation.isPlaying)
        {
            Stop();
        }
    }

    protected void Happy_Enter()
    {
        ChangeAnimation(AnimationKey.Happy);
    }

    protected void Happy_Update()
    {
        if (CurrentAnimation == null)
        {
            return;
        }

        if (!CurrentAnimation.isPlaying)
        {
            Stop();
        }
    }

    protected void Sad_Enter()
    {
        ChangeAnimation(AnimationKey.Sad);
    }

    protected void Sad_Update()
    {
        if (CurrentAnimation == null)
        {
            return;
        }

        if (!CurrentAnimation.isPlaying)
        {
            Stop();
        }
    }


    /// <summary>
    /// Plays the dice clip; the ChangeStateDelayed watcher returns the player to Idle when it ends.
    /// </summary>
    protected void ShowUp_Enter()
    {
        ChangeAnimation(AnimationKey.Dice);
    }
    

    /// <summary>
    /// Without a hero model, it goes straight back to Idle. Otherwise it plays the hero's skill
    /// clip and spawns the activation effect at the player's position, returning it to the pool
    /// after 2 s.
    /// </summary>
    protected void HeroActivateSkill_Enter()
    {
        if (this.GO_CharChangeByNPC != null)
        {
            Animation animation = this.GO_CharChangeByNPC.GetComponentInChildren<Animation>();
            if (animation != null)
            {
                animation.CrossFade(AnimationKey.Skill);
            }

            // Hero Skill Effect
            const string refResName = "fx_oopats_activate";
            string assetBundlePath = UnityHelper.Utility.CombinePath("effect", refResName);
            GameObject effect = UnityHelper.PoolManager.Spawn(assetBundlePath, refResName, null, true);
            effect.transform.position = gameObject.transform.position;
            effect.Recycle(2.0f);
        }
        else
        {
            m_Fsm.ChangeState(States.Idle);
        }
    }

    /// <summary>
    /// Leaves the skill state when the hero's clip stops; if there is no hero model or no
    /// Animation, the state stays as it is.
    /// </summary>
    protected void HeroActivateSkill_Update()
    {
        if (this.GO_CharChangeByNPC != null)
        {
            Animation animation = this.GO_CharChangeByNPC.GetComponentInChildren<Animation>();
            if (animation != null)
            {
                if (!animation.isPlaying)
                {
                    m_Fsm.ChangeState(States.Idle);
                }
            }
        }
    }





    /// <summary>
    /// Target block read by Jump_Enter and cleared when the landing completes.
    /// </summary>
    CBlock jumpBlock;
    /// <summary>
    /// Snaps the piece to the start block, records the destination as the current block, and enters
    /// Jump; a null block on either side does nothing.
    /// </summary>
    public void Jump(CBlock startBlock, CBlock destBlock)
    {
        if (null == startBlock)
        {
            return;
        }

        if (null == destBlock)
        {
            return;
        }

        transform.position = startBlock.transform.position;
        jumpBlock = destBlock;
        destinationLandBlockIndex = destBlock.SlotId;
        m_Fsm.ChangeState(States.Jump);
    }


    /// <summary>
    /// The jump height is the distance clamped to 4..12: a 2-unit hop rises 4 and a 20-unit one
    /// rises 12. It is one jump over 1 s with OutBack easing, while the piece turns to face the
    /// target over 0.25 s; on landing it returns to Idle.
    /// </summary>
    protected void Jump_Enter()
    {
        transform.DOLookAt(jumpBlock.transform.position, 0.25f, AxisConstraint.None);
        float distance = Vector3.Distance(jumpBlock.transform.position, transform.position);
        distance = Mathf.Clamp(distance, 4, 12);
        var tween = transform.DOJump(jumpBlock.transform.position, distance, 1, 1.0f, false);
        tween.SetEase(Ease.OutBack).OnComplete(
            () =>
            {
                jumpBlock = null;
                m_Fsm.ChangeState(States.Idle);
            });
       
    }





    /// <summary>
    /// The move clip has no automatic return to Idle; the coroutine enters Idle itself when the
    /// path ends. The board is hidden until Run_Exit.
    /// </summary>
    protected void Run_Enter()
    {
        ChangeAnimation(AnimationKey.Move);
        ShowCharacterBoard(false);
        StartCoroutine(UpdateMoveBySteps());
    }

    private void ShowCharacterBoard(bool visible)
    {
        if (m_CharPan != null)
        {
            m_CharPan.SetActive(visible);
        }
    }


    /// <summary>
    /// Leaving Run in any way stops the camera following the player and re-shows the board.
    /// </summary>
    protected void Run_Exit()
    {
        SingletonGO<CamMGR>.Instance.UnFollowEvent();
        ShowCharacterBoard(true);
    }
    #endregion


    /// <summary>
    /// Hides the board for the teleport; TeleportEnd shows it again.
    /// </summary>
    public void TeleportStart()
    {
        ShowCharacterBoard(false);
    }

    public void TeleportEnd()
    {
        ShowCharacterBoard(true);
    }


    ////////////////////////////////////////////////////////////////////////////////
    /// Player Move
    ////////////////////////////////////////////////////////////////////////////////

    // private variables
    private bool ascending = true;
    /// <summary>
    /// A value above 0 makes UpdateMoveBySteps use the vehicle speed table instead of the normal
    /// one.
    /// </summary>
    private int vehicleIndex = -1;

    private List<CBlock> pathLandBlocks = new List<CBlock>();
    /// <summary>
    /// -1 means no destination. It is set by UpdateMoveBySteps, Jump and
    /// SetPositionToSpecificLandBlock, and read by Bankrupt.
    /// </summary>
    private int destinationLandBlockIndex = -1;
    public int DestinationLandBlockIndex { get { return destinationLandBlockIndex; } }

    ////////////////////////////////////////////////////////////////////////////////
    #region Public

    public void Run(List<CBlock> pathLandBlocks, bool ascending = true, int vehicleIndex = -1)
    {
        // The destination resets to -1 until the coroutine reads the last block. The list is
        // stored by reference and cleared when the move ends, so the caller's list ends up empty.
        // ascending selects how a move across slot 0 is counted.
        this.destinationLandBlockIndex = -1;
        this.ascending = ascending;
        this.vehicleIndex = vehicleIndex;

        this.RunEvent(pathLandBlocks);
    }

    /// <summary>
    /// Ignores negative or unknown indices. Otherwise it snaps the world position to the block's x
    /// and z and uses either the block's y or the value given.
    /// </summary>
    public void SetPositionToSpecificLandBlock(int landBlockIndex, bool adjustAxisY = false, float valueAxisY = 0.0f)
    {
        if (landBlockIndex < 0)
        {
            return;
        }

        CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(landBlockIndex);
        if (null == landBlock)
        {
            return;
        }

        destinationLandBlockIndex = landBlockIndex;
        float coord_1 = landBlock.transform.position.x;
        float coord_2 = (adjustAxisY == true ? valueAxisY : landBlock.transform.position.y);
        float coord_3 = landBlock.transform.position.z;
        transform.position = new Vector3(coord_1, coord_2, coord_3);
    }

    #endregion // Public

    ////////////////////////////////////////////////////////////////////////////////
    #region Private

    private IEnumerator UpdateMoveBySteps()
    {
        // Kills Idle_Enter's facing tween so it does not keep turning the piece while it moves.
        bool isTweenning = DOTween.IsTweening("TweenIdle");
        if (isTweenning == true)
        {
            DOTween.Kill("TweenIdle");
        }

        // An empty path goes straight to Idle.
        int lastPathLandBlockIndex = (pathLandBlocks.Count - 1);
        if (lastPathLandBlockIndex < 0)
        {
            pathLandBlocks.Clear();

            ChangeStateEvent(States.Idle);
            yield break;
        }

        int landCount = SingletonGO<LandMGR>.Instance.Count;
        CBlock destinationLandBlock = pathLandBlocks[lastPathLandBlockIndex];
        if (null != destinationLandBlock)
        {
            destinationLandBlockIndex = destinationLandBlock.SlotId;
        }

        // The block under the player before moving is the base for counting the first segment's
        // steps.
        CBlock startBlock = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(this);
        CBlock lastCheckedLandBlock = startBlock;

        int blockSpeedValue = 0;
        CSettingInfo settingInfo = SingletonGO<AppMGR>.Instance.GetSetting();
        // Speed per block comes from a table keyed by map size and path length. The value is in
        // milliseconds: 250 gives a stepValue of 0.25 s per block.
        if (vehicleIndex > 0)
        {
            blockSpeedValue = SingletonGO<TableMGR>.Instance.CharMoveSpeedInfoData.VehicleSpeed(settingInfo.MapSize, this.pathLandBlocks.Count);
        }
        else
        {
            blockSpeedValue = SingletonGO<TableMGR>.Instance.CharMoveSpeedInfoData.NormalSpeed(settingInfo.MapSize, this.pathLandBlocks.Count);
        }

        float stepValue = (blockSpeedValue * 0.001f);

        for (int landBlockIndex = 0; landBlockIndex < this.pathLandBlocks.Count; ++landBlockIndex)
        {
            CBlock currentLandBlock = this.pathLandBlocks[landBlockIndex];
            // Only corner blocks and the last block become tween targets, so each straight run is
            // a single tween. For slots 3 to 12 with a corner at 8, the piece tweens 5 steps to 8
            // and then 4 steps to 12.
            if (currentLandBlock.m_IsAtCorner == true || landBlockIndex >= lastPathLandBlockIndex)
            {
                transform.LookAt(currentLandBlock.transform);

                // Counts the steps across slot 0. With 32 blocks, ascending from 28 to 0 gives |0
                // - 28| = 28, so 32 - 28 = 4; descending from 0 to 28 gives 4 the same way.
                int moveStep = Mathf.Abs(currentLandBlock.SlotId - lastCheckedLandBlock.SlotId);
                if (ascending == false)
                {
                    if (lastCheckedLandBlock.SlotId == 0)
                    {
                        moveStep = landCount - moveStep;
                    }
                }
                else
                {
                    if (currentLandBlock.SlotId == 0)
                    {
                        moveStep = landCount - moveStep;
                    }
                }

                float duration = moveStep * stepValue;
                Vector3 endValue = ComUtils.GetLevelPos(currentLandBlock.transform);
                Tween tween = transform.DOMove(endValue, duration).SetEase(Ease.Linear).SetId("tweenMove");
                // Waiting 0.01 s longer than the tween lets it finish before the next segment
                // starts from its end point.
                yield return new WaitForSeconds(duration + 0.01f);

                // On the last block the path is cleared and Idle is entered, which ends Run and
                // runs Run_Exit.
                if (landBlockIndex >= lastPathLandBlockIndex)
                {
                    this.pathLandBlocks.Clear();
                    ChangeStateEvent(States.Idle);
                    break;
                }
                lastCheckedLandBlock = currentLandBlock;
            }
        }
    }

    #endregion // Private

    ////////////////////////////////////////////////////////////////////////////////
    #region Event

    public bool IsRunning
    {
        get { return ((m_Fsm.State == States.Run) ? true : false); }
    }

    /// <summary>
    /// Entering Run is what starts the movement, through Run_Enter.
    /// </summary>
    private void RunEvent(List<CBlock> pathLandBlocks)
    {
        this.pathLandBlocks = pathLandBlocks;
        m_Fsm.ChangeState(States.Run);
    }

    public bool IsJumping
    {
        get { return ((m_Fsm.State == States.Jump) ? true : false); }
    }

    /// <summary>
    /// With _bReleaseAction set, it rides off a ready vehicle (no vehicle counts as ready, which
    /// just restores the renderers) and releases the current action. It always enters Idle.
    /// </summary>
    public void Stop(bool _bReleaseAction = false) 
    {
        if (_bReleaseAction)
        {
            if (this.IsVehicleReadyToGo())
            {
                this.RideOffVehicle();
            }

            if (CurrentAction != null)
            {
                CurrentAction.Release();
                CurrentAction = null;
            }
        }

        ChangeStateEvent(States.Idle);
    }

    /// <summary>
    /// Safe to call before Awake has created the state machine.
    /// </summary>
    public void ChangeStateEvent(States state)
    {
        if (null == m_Fsm)
        {
            return;
        }
        
        m_Fsm.ChangeState(state);
    }

    #endregion // Event

    // Vehicle
    #region Vehicle

    private GameObject VehicleRideOn;

    /// <summary>
    /// Hides the character's renderers and replaces any previous vehicle. The index picks the
    /// prefab and sound; 7 plays no sound, and an unknown index falls back to the concord model
    /// with no sound. The vehicle is a child with zeroed local position and rotation, so it moves
    /// with the player.
    /// </summary>
    public void RideOnVehicle(int index)
    {
        this.ShowRenderer(false);

        if (VehicleRideOn != null)
        {
            GameObject.Destroy(VehicleRideOn);
        }

        string resName;
        switch(index)
        {
            case 1: 
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_SPACE_SHUTTLE", SoundInfoData.SoundType.FX);
                resName = "Vehicle_SpaceShuttle";
                break;
            case 2: 
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_SHIP_ELIZABERH", SoundInfoData.SoundType.FX);
                resName = "Vehicle_QueenElizabeth";
                break;
            case 3: 
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_AIRPLANE_CONCORDE", SoundInfoData.SoundType.FX);
                resName = "vehicle_concord";
                break;
            case 4: 
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_BUS_NASA", SoundInfoData.SoundType.FX);
                resName = "vehicle_bus";
                break;
            case 5: 
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_SHIP_SANTA", SoundInfoData.SoundType.FX);
                resName = "vehicle_santamaria";
                break;
            case 6: 
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_SHIP_PINTA", SoundInfoData.SoundType.FX);
                resName = "vehicle_pinta";
                break;
            case 7: 
                resName = "vehicle_ballooning";
                break;
            default:
                resName = "vehicle_concord";
                break;
        }

        string assetBundlePath = UnityHelper.Utility.CombinePath("blockobject", resName);
        this.VehicleRideOn = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePath, resName, this.transform, true);
        this.VehicleRideOn.name = "VEHICLE";
        this.VehicleRideOn.transform.localPosition = Vector3.zero;
        this.VehicleRideOn.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// During a hero transformation the hero model's renderers are shown instead, because
    /// PolymorphToNpc left the character's own renderers hidden.
    /// </summary>
    public void RideOffVehicle()
    {
        if (IsNPCEvent)
        {
            ComUtils.SetRenderer(GO_CharChangeByNPC.transform, true);
        }
        else
            this.ShowRenderer(true);

        if (VehicleRideOn != null)
        {
            GameObject.Destroy(VehicleRideOn);
        }

        VehicleRideOn = null;
    }

    /// <summary>
    /// True when there is no vehicle or the vehicle has no CVehicle component; otherwise it returns
    /// the vehicle's bReady flag.
    /// </summary>
    public bool IsVehicleReadyToGo()
    {
        if(VehicleRideOn == null)
        {
            return true;
        }

        CVehicle component = VehicleRideOn.GetComponent<CVehicle>();
        if (component == null)
        {
            return true;
        }

        return component.bReady;
    }

    #endregion // Vehicle

    ////////////////////////////////////////////////////////////////////////////////
    #region Polymorth And Balloon

    GameObject objHeroName;

    /// <summary>
    /// Turns the piece into the given hero. It shows the hero's cut-scene smoke on the depth-100
    /// popup panel (PopupUI layer), or the centre anchor when that panel is absent, and makes the
    /// camera follow. It hides the character, swaps in the hero model with its grade effect, enters
    /// Happy, updates the HUD and vibrates for the user's own player. It returns the smoke object.
    /// </summary>
    public GameObject PolymorphToNpc(int characterIndex)
    {
        GameObject smokeObject = null;
        this.nNPCIndex = characterIndex;
        CCharHeroInfo charHero = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(nNPCIndex, true);
        CResCharHeroInfo resHero = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHero.charResIdx);
        if (null != resHero)
        {
            if( null != GameController.Instance.popupPanelDepth100 )
            {
                string heroSmokeRes = resHero.CutScene;
                string assetBundleName = UnityHelper.Utility.CombinePath("effect", heroSmokeRes);
                smokeObject = UnityHelper.PoolManager.Spawn(assetBundleName, heroSmokeRes, GameController.Instance.popupPanelDepth100, false, 1, UnityHelper.PoolManager.PoolMode.Once);
                smokeObject.SetLayer(LayerMask.NameToLayer("PopupUI"), true);
            }
            else
            {
                string heroSmokeRes = resHero.CutScene;
                string assetBundleName = UnityHelper.Utility.CombinePath("effect", heroSmokeRes);
                smokeObject = UnityHelper.PoolManager.Spawn(assetBundleName, heroSmokeRes, GameCommon.Anchor_Center, false, 1, UnityHelper.PoolManager.PoolMode.Once);
            }

            smokeObject.ResetLocalTransform();
            smokeObject.gameObject.SetActive(true);

        }

        SingletonGO<CamMGR>.Instance.FollowEvent(this.gameObject, true);

        ComUtils.SetRenderer(this.transform, false);
        // Set before the Happy state below, so the clip is looked up on the hero model.
        IsNPCEvent = true;

        if (HudInstance != null && resHero != null)
        {
            HudInstance.SetChangeIconHero(string.Format("chara_{0}_info", resHero.ImagePrefab));
        }

        // Destroys an earlier hero model, so only one exists at a time.
        if (GO_CharChangeByNPC != null)
        {
            GameObject.Destroy(GO_CharChangeByNPC);
            GO_CharChangeByNPC = null;
        }

        string changeCharacter = resHero.Model;
        string assetBundlePath = UnityHelper.Utility.CombinePath("character", changeCharacter);
        GO_CharChangeByNPC = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundlePath, changeCharacter, this.transform, true);
        GO_CharChangeByNPC.transform.localPosition = Vector3.zero;
        GO_CharChangeByNPC.transform.localRotation = Quaternion.identity;

        // The grade effect is picked by star count: 3 stars spawns "fx_hero_grade3" under the hero
        // model.
        AttachHeroLevelEffect(charHero.Stars, GO_CharChangeByNPC.transform);
        ChangeStateEvent(CPlayer.States.Happy);

        ShowHeroName(characterIndex);

        // Hero Change Effect
        const string changeEffectResName = "fx_heroskill_activate";
        string assetBundleName1 = UnityHelper.Utility.CombinePath("effect", changeEffectResName);
        GameObject change = UnityHelper.PoolManager.Spawn(assetBundleName1, changeEffectResName, GO_CharChangeByNPC.transform, true, 1, UnityHelper.PoolManager.PoolMode.Once);
        // The change effect returns to the pool after 2 s.
        change.Recycle(2.0f);

        // Hero change vibration effect
        if ((this as CNetPlayer).IsUserPlayer)
        {
            Config.GetVibrate();
        }

        return smokeObject;
    }

    /// <summary>
    /// Keeps the spawned grade effect in fx_NPCGrade, exposed through Fx_NPCGrade.
    /// </summary>
    private void AttachHeroLevelEffect(int stars, Transform parent)
    {
        string prefabName = string.Format("fx_hero_grade{0}", stars);
        string assetBundleName = UnityHelper.Utility.CombinePath("effect", prefabName);
        GameObject obj = UnityHelper.PoolManager.Spawn(assetBundleName, prefabName, parent, true, 1, UnityHelper.PoolManager.PoolMode.Once);
        this.fx_NPCGrade = obj;
    }

    /// <summary>
    /// Undoes PolymorphToNpc: it shows the character again, destroys the hero model, restores the
    /// HUD icon and name, and fades back to idle.
    /// </summary>
    public void CancelPolymorph()
    {
        ComUtils.SetRenderer(this.transform, true);

        if (GO_CharChangeByNPC != null)
        {
            GameObject.Destroy(this.GO_CharChangeByNPC);
            GO_CharChangeByNPC = null;
        }

        // Cleared before ChangeAnimation below, so "idle" resolves to the character's own
        // Animation and not the destroyed hero model's.
        IsNPCEvent = false;
   
        if (HudInstance != null)
        {
            HudInstance.SetChangeIconOrigin();
        }

        HideHeroName();
        ChangeAnimation("idle");
    }

    /// <summary>
    /// DontRequireReceiver keeps SendMessage from reporting an error when nothing handles
    /// "setTurn".
    /// </summary>
    public void showHeroTurn(int turn)
    {
        if (objHeroName != null)
        {
            objHeroName.SendMessage("setTurn", turn, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Sets the HUD name from the hero's character entry in the string table and the HUD stars from
    /// the hero's star count; each step is skipped when its data or the HUD is missing.
    /// </summary>
    private void ShowHeroName(int heroIdx)
    {
        if (objHeroName != null)
        {
            GameObject.Destroy(objHeroName);
            objHeroName = null;
        }

        string heroName = string.Empty;

        CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(heroIdx);
        if (null != charInfo)
        {
            heroName = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

            if (null != HudInstance)
            {
                HudInstance.SetHudName(heroName);
            }
        }

        CCharHeroInfo charHero = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
        if (null != charHero && null != HudInstance)
        {
            HudInstance.SetHudHeroStar(charHero.Stars);
        }
    }

    /// <summary>
    /// Outside story mode the HUD gets back the GameObject's name, which Create set, and the stars
    /// are hidden with -1.
    /// </summary>
    private void HideHeroName()
    {
        if (GameController.Instance.Mode != GameController.GameMode.Story)
        {
            if (HudInstance != null)
            {
                HudInstance.SetHudName(this.gameObject.name);
                HudInstance.SetHudHeroStar(-1);
            }
        }

        if (objHeroName != null)
        {
            GameObject.Destroy(objHeroName);
            objHeroName = null;
        }
    }
    #endregion

    /// <summary>
    /// Prompts passed to MakeDecision, which subclasses answer.
    /// </summary>
    public enum ePlayerDecision
    {
        WHAT_TO_DO_AT_SPACE_STATION = 0, // 우주정거장에서 할일
        WHERE_TO_GO_FOR_SPACE_TRIP, // 우주 여행권 사용시 어디를 갈지
        WHAT_TO_DO_WHEN_CAN_BUY_FOR_LAND, // 구매 가능한 땅일때
        WHAT_TO_DO_WHEN_SHOULD_PAY_FOR_LAND, // 지불해야 하는 땅일때
        WHAT_TO_DO_AT_PRISON, // 감옥에서 할일
        WHAT_TO_SELL_WHEN_DEPT_EXIST, // 파산이 확정이 되었을때 어떤 도시를 팔것인지

        WHAT_TO_DO_TO_START_TURN, // 턴 시작 버튼을 누를때
        WHAT_TO_DO_TO_START_AUTO_TURN, // 자동 턴 시작 버튼을 누를때
        WHAT_TO_DO_TO_TAKE_OVER,
    }
}
