/*
 * Builds and runs the game board. LoadByStageInfo loads the map prefab for the current game mode
 * and spawns the turn-gauge and money prefabs sized to the map. It then creates one CBlock per
 * stage slot in the Lands list, which every query, AI search and visual effect method reads from.
 * Distances are forward step counts that wrap around the board, from GetDistanceBetweenLands, and
 * the AI helpers choose targets within the window held in m_MinSearchDist and m_MaxSearchDist.
 * Land swaps replace the entry in Lands at the block's slot index, so list position and slot id
 * are kept equal, and the Update loop drains a queue of per-land action controllers one at a time.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using LitJson;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;
using UnUse;

public sealed class LandMGR : SingletonGO<LandMGR>
{
    /// <summary>
    /// Lower bound, in forward steps, below which the AI search methods skip a land; lands 0 or 1
    /// step ahead never qualify.
    /// </summary>
    private int m_MinSearchDist=2;
    /// <summary>
    /// Upper bound for the same searches: the nearest-land searches need a distance strictly below
    /// it, while the toll searches also accept it exactly.
    /// </summary>
    private int m_MaxSearchDist=12;

    public IDictionary<int,JsonData> PvPLandsDic = new Dictionary<int,JsonData>();
    public Dictionary<int, List<int>> ReservationLandChange = new Dictionary<int, List<int>>();    // < LandId, BlockIndeies >  로비에서 건물 만들어 놨던거

    public static CBlock DestBlock;

    public bool BlockSelectEnd { get; set; }

    private BaseStage stage;

    private Transform m_trLandPivots;
    private GameObject m_goData;
    public GameObject MapRootObj
    {
        get { return m_goData; }
    }

    public UILabel TurnLabel1;
    public UILabel TurnLabel2;

    private Animation m_TurnAni;

    public GameObject m_GoStageInfo;
    public Goods Goods { get; private set; }

    private GameObject m_GoStateMoney;

    public int Count
    {
        get { return Lands.Count; }
    }

    /// <summary>
    /// Number of coChangeLand runs in progress; each run raises it at the start and lowers it after
    /// its swap, so IsLandChanging stays true while any swap animation is still playing.
    /// </summary>
    public int BusyLandChangeCount;
    public bool IsLandChanging
    {
        get { return BusyLandChangeCount > 0; }
    }

    private MoveMoney moveMoney;

    /// <summary>
    /// Per-player record of bought lands filled by AddBuyer; a land bought twice appears twice.
    /// Reset sets it to null and it is recreated on the next purchase.
    /// </summary>
    private Dictionary<CPlayer, List<CBlock>> BuyHistory;

    private Bounds m_BGBounds;

    public List<GameObject> LockObjList;
    public GameObject fx_LastDestSign;

    private List<UI_LandStepCounter> StepCounters;
    private GameObject Cursor_Block;
    private GameObject Cursor_Corner;

    /// <summary>
    /// Blocks in board order as built by LoadByStageInfo; ChangeLand and coChangeLand replace
    /// entries by slot index, so the list position of each block has to match its slot id. It is
    /// null before the first load and after Reset.
    /// </summary>
    [SerializeField]
    private List<CBlock> Lands;

    /// <summary>
    /// These two flags are set the first time the middle or final phase notice plays and nothing in
    /// this class clears them, so each notice appears at most once per manager instance.
    /// </summary>
    private bool isShowSecondPhase;
    private bool isShowEndPhase;

    void Awake()
    {
        BlockSelectEnd = false;
    }
 
    /// <summary>
    /// Queues a block index to apply later to the given land id; per land the indices form a
    /// first-in, first-out list that PullOutLandChange reads back. An index of -1 queues nothing.
    /// </summary>
    public void AddLandChange(int landId, int blockIndex)
    {
        if (blockIndex == -1)
            return;

        List<int> reserv;
        if (false == ReservationLandChange.TryGetValue(landId, out reserv))
        {
            reserv = new List<int>();
            ReservationLandChange.Add(landId, reserv);
        }
        reserv.Add(blockIndex);
    }

    /// <summary>
    /// Takes the oldest queued block index for a land, or -1 when none is queued, and drops the
    /// land's entry once its list is empty. After AddLandChange(7, 3) and AddLandChange(7, 5),
    /// calls for land 7 return 3, then 5, then -1.
    /// </summary>
    public int PullOutLandChange(int landId)
    {
        int blcokIndex = -1;
        List<int> reserv = null;
        if (ReservationLandChange.TryGetValue(landId, out reserv))
        {
            if (reserv.Count > 0)
            {
                blcokIndex = reserv[0];
                reserv.RemoveAt(0);
            }

            if (reserv.Count == 0)
                ReservationLandChange.Remove(landId);
        }

        return blcokIndex;
    }

    long m_nSocialFund = 0;
    public void SetFund(int _fund)
    {
        m_nSocialFund = _fund;
    }

    /// <summary>
    /// Resolves the world anchor for a slot: a BaseStage component on the map supplies it when
    /// present; otherwise the child of the "Lands" object named by the slot number is used. Null
    /// comes back when neither exists.
    /// </summary>
    private Transform GetLandPivotByRoomId(int mapSize, int id)
    {
        if (stage != null)
            return stage.GetTransform(mapSize, id);

        if (m_trLandPivots == null)
            return null;

        return m_trLandPivots.Find(id.ToString());
    }

    /// <summary>
    /// Returns the start camera anchor for 7x7 or 9x9 maps only; any other size, or a map without a
    /// BaseStage, yields null.
    /// </summary>
    public Transform GetCameraTransformStart(int mapSize)
    {
        if (stage == null)
            return null;

        switch(mapSize)
        {
            case 7:
                return stage.CameraStart7x7;
            case 9:
                return stage.CameraStart9x9;
        }

        return null;
    }

    /// <summary>
    /// Same lookup as GetCameraTransformStart, but for the end anchors.
    /// </summary>
    public Transform GetCameraTransformEnd(int mapSize)
    {
        if (stage == null)
            return null;

        switch (mapSize)
        {
            case 7:
                return stage.CameraEnd7x7;
            case 9:
                return stage.CameraEnd9x9;
        }

        return null;
    }


    /// <summary>
    /// Slot layout of the loaded map, kept after loading so both ChangeLand methods can look up the
    /// slot info for a replaced block.
    /// </summary>
    List<CStageSlotInfo> CurrentSlotInfos { get; set; }

    /// <summary>
    /// Asks the MoveMoney component of the money prefab for the position; before a map is loaded
    /// this gives Vector3.zero.
    /// </summary>
    public Vector3 GetCenterPosition(int index)
    {
        if (moveMoney == null)  return Vector3.zero;
        return moveMoney.GetCenterPosition(index);
    }    
    
    /// <summary>
    /// Returns null when Lands is null or the index is at or past its end; the index is a list
    /// position, which matches the slot id.
    /// </summary>
    public CBlock GetBlock(int index)
    {
        CBlock block = null;
        if (null != Lands && Lands.Count > index)
        {
            block = Lands[index];
        }
        return block;
    }

    public long SodialFund
    {
        get
        {
            return m_nSocialFund;
        }
    }

    /// <summary>
    /// Clears per-game state: it drops queued land changes, the purchase history and the fund,
    /// destroys the map root, and lets each block release itself before dropping the list. Step
    /// counters, cursors, the phase flags and the cached trap range are not touched here.
    /// </summary>
    public void Reset()
    {
        ReservationLandChange = new Dictionary<int, List<int>>();
        BuyHistory = null;
        m_nSocialFund = 0;

        if (m_goData != null)
        {
            Destroy(m_goData);
        }


        if (Lands != null)
        {
            foreach (CBlock a in Lands)
            {
                if (a == null)
                    continue;

                a.Release();
            }

            Lands = null;
        }

        CurrentSlotInfos = null;
    }

    /// <summary>
    /// Finds the child named "goods_" plus the order string under the stage info object and returns
    /// its "board_obj_bill_fbx" descendant.
    /// </summary>
    public Transform GetMoneyPosByPlayerIdx(string strOrder)
    {
        if (m_GoStageInfo == null)
            return null;

        string name = "goods_" + strOrder;
        GameObject player = ComUtils.GetGameObjectInChildren(m_GoStageInfo, name);
        if (player != null)
        {
            return ComUtils.GetGameObjectInChildren(player, "board_obj_bill_fbx").transform;
        }

        return null;
    }

    /// <summary>
    /// Maps a player index to its bill target in the goods prefab. Index 2 reads Player4 and index
    /// 3 reads Player3, so the third and fourth seats use swapped slots, and any index outside 0 to
    /// 3 leaves Vector3.zero.
    /// </summary>
    public Vector3 GetMoneyMoveTrByPlayerOrderPosition(CPlayer player)
    {
        Vector3 transform = Vector3.zero;
        switch (player.Index)
        {
            case 0:
                transform = Goods.Player1.Target.position;
                break;
            case 1:
                transform = Goods.Player2.Target.position;
                break;
            case 2:
                transform = Goods.Player4.Target.position;
                break;
            case 3:
                transform = Goods.Player3.Target.position;
                break;
        }
        return transform;
    }

    /// <summary>
    /// Looks for a child named by the 1-based index, prefixed with "s" when isCapatalMoney is
    /// false, so idx 0 looks for "1" or "s1". When that child is missing, the shared
    /// "center_position" child is used instead.
    /// </summary>
    public Transform GetMoneyCenterTrByIdx(int idx, bool isCapatalMoney = true)
    {
        if (m_GoStateMoney == null)
            return null;

        string name = isCapatalMoney ? (idx + 1).ToString() : "s" + (idx + 1).ToString();
        GameObject target = ComUtils.GetGameObjectInChildren(m_GoStateMoney, name);

        if (target != null)
            return target.transform;

        target = ComUtils.GetGameObjectInChildren(m_GoStateMoney, "center_position");
        if (target != null)
            return target.transform;

        return null;
    }

    /// <summary>
    /// Uses the same naming as GetMoneyCenterTrByIdx under the given parent, but the fallback is a
    /// child named by the 0-based index itself, so idx 2 tries "3" (or "s3") and then "2".
    /// </summary>
    public Transform GetPlayerMoneyTrByIdx(Transform parent, int idx, bool isCapatalMoney = true)
    {
        if (parent == null)
            return null;

        string name = isCapatalMoney ? (idx + 1).ToString() : "s" + (idx + 1).ToString();
        GameObject target = ComUtils.GetGameObjectInChildren(parent.gameObject, name);

        if (target != null)
            return target.transform;

        target = ComUtils.GetGameObjectInChildren(parent.gameObject, idx.ToString());
        if (target != null)
            return target.transform;

        return null;
    }

    /// <summary>
    /// Runs the turn box animation as a coroutine on this object, so the manager must be active for
    /// the gauges to move.
    /// </summary>
    public void SetTurnCount(int curTurnCount, int limitTurnCount)
    {
        StartCoroutine(coPlayTurnBox(curTurnCount, limitTurnCount));
    }

    /// <summary>
    /// 턴박스 연출
    /// </summary>
    private IEnumerator coPlayTurnBox(int curTurnCount, int limitTurnCount)
    {
        // Turns the zero-based count from the caller into the displayed 1-based turn number; the
        // top gauge then shows the share of completed turns, so turn 5 of 30 fills 4/30.
        curTurnCount++;

        Goods.TopGauge.fillAmount = (float)(curTurnCount - 1) / (float)limitTurnCount;

        // Picks the phase and the fraction of it already passed. With FirstPhaseTurnEnd 11, for
        // example, turn 6 gives 6/10 = 0.6 in phase 1, and the needle below turns to 108 degrees;
        // phases 2 and 3 measure from their own start in the same way.
        int curPhase = 1;
        float phaseTurnCount = 0;
        if (curTurnCount < GameController.Instance.FirstPhaseTurnEnd)
        {
            phaseTurnCount = ((float)(curTurnCount) / (float)(GameController.Instance.FirstPhaseTurnEnd - 1));
        }
        else if (curTurnCount < GameController.Instance.SecondPhaseTurnEnd)
        {
            phaseTurnCount = ((float)(curTurnCount - GameController.Instance.FirstPhaseTurnEnd) / (float)((GameController.Instance.SecondPhaseTurnEnd - (GameController.Instance.FirstPhaseTurnEnd)) - 1));
            curPhase = 2;
        }
        else
        {
            phaseTurnCount = ((float)(curTurnCount - GameController.Instance.SecondPhaseTurnEnd) / (float)((limitTurnCount - GameController.Instance.SecondPhaseTurnEnd)));
            curPhase = 3;
        }


        // The phase notice, voice and effect sound play only on the exact turn that begins a
        // phase, and only the first time. Vibration fires only when IsNextUser returns false for
        // the local user id.
        if (curTurnCount == GameController.Instance.FirstPhaseTurnEnd && isShowSecondPhase == false)
        {
            isShowSecondPhase = true;
            InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_notice_phase_middle");
            SoundManager.Instance.PlaySound("Middle_phase", SoundInfoData.SoundType.VOICE);
            SoundManager.Instance.PlaySound("IN_PHASE_MID", SoundInfoData.SoundType.FX);
            if (false == GameController.Instance.IsNextUser(SingletonGO<UserAccount>.Instance.UserInfo.UserId))
            {
                Config.GetVibrate();
            }

        }
        else if (curTurnCount == GameController.Instance.SecondPhaseTurnEnd && isShowEndPhase == false)
        {
            isShowEndPhase = true;
            InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_notice_phase_second_half");
            SoundManager.Instance.PlaySound("Last_phase", SoundInfoData.SoundType.VOICE);
            SoundManager.Instance.PlaySound("IN_PHASE_FIN", SoundInfoData.SoundType.FX);
            if (false == GameController.Instance.IsNextUser(SingletonGO<UserAccount>.Instance.UserInfo.UserId))
            {
                Config.GetVibrate();
            }

        }


        float needleAngle = 180 * phaseTurnCount;

        Vector3 euler = Goods.Needle.localEulerAngles;
        // Rotates the needle with DOTween about its local z axis to the negated angle over one
        // second, keeping its x and y.
        Goods.Needle.DOLocalRotate(new Vector3(euler.x, euler.y, -needleAngle), 1f).SetEase(Ease.InOutQuart);


        // The phase gauge turns one degree past the needle, with the same easing and duration, so
        // both animations end together.
        Hashtable htPhase = new Hashtable();
        htPhase.Add("z", -(needleAngle + 1));
        htPhase.Add("time", 1f);
        htPhase.Add("easetype", iTween.EaseType.easeInOutQuart);

        // Only the current phase's gauge turns; when a later phase begins, the previous gauge is
        // snapped back to zero z before the next one animates.
        if (curPhase == 1)
        {
            iTween.RotateTo(Goods.BottomGauge1.gameObject, htPhase);
        }
        else if (curPhase == 2)
        {
            Goods.BottomGauge1.localEulerAngles = new Vector3(Goods.BottomGauge1.localEulerAngles.x, Goods.BottomGauge1.localEulerAngles.y, 0);
            iTween.RotateTo(Goods.BottomGauge2.gameObject, htPhase);
        }
        else if (curPhase == 3)
        {
            Goods.BottomGauge2.localEulerAngles = new Vector3(Goods.BottomGauge2.localEulerAngles.x, Goods.BottomGauge2.localEulerAngles.y, 0);
            iTween.RotateTo(Goods.BottomGauge3.gameObject, htPhase);
        }

        Goods.TurnCount.text = curTurnCount.ToString();

        yield return null;
    }


    /// <summary>
    /// Copies the second turn label's text into the first; both labels are found while the map
    /// loads.
    /// </summary>
    void SetTurnLabels()
    {
        TurnLabel1.text = TurnLabel2.text;
    }


    public void UpdateLandsByPacketData(JsonData _data)
    {
        if (_data == null)
        {
            return;
        }
    }

    public Sprite GetCaptionSpriteByName(string _sprName)
    {
        return null;
    }
    public Sprite GetSymbolSpriteByName(string _sprName)
    {
        return null;
    }


    /// <summary>
    /// Loads and instantiates the prefab "money_" plus the given name, such as "money_9x9", from
    /// the etc UI bundle under the given parent; CreateGoods below does the same with the "goods_"
    /// prefix.
    /// </summary>
    private GameObject CreateMoney(string name, Transform parent)
    {
        string assetName = "money_" + name;
        return AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Etc, assetName), assetName, parent, true);
    }


    private GameObject CreateGoods(string name, Transform parent)
    {
        string assetName = "goods_" + name;
        return AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Etc, assetName), assetName, parent, true);
    }


    /// <summary>
    /// Builds the board for a new game, and the order of steps matters. The map prefab must exist
    /// before the goods and money prefabs are parented to it, and the stage component must be found
    /// before blocks snap to their pivots. Goods must also be set before SetTurnCount animates its
    /// gauges.
    /// </summary>
    public void LoadByStageInfo(CSettingInfo info)
    {
        if (info == null)
        {
            Debug.Log("LandMGR::LoadByStageInfo -- info is null!");
            return;
        }
        // A previous map or block list is torn down first, so blocks and map roots from an earlier
        // game are not kept beside the new ones.
        if (m_goData != null || Lands != null)
        {
            Reset();
        }

        string fileName = AppMGR.Instance.SettingInfo.RES_MapBG;
        string folderPath = string.Empty;

        // PvP and friendly games share the PvP map folder; story and challenge modes each have
        // their own.
        if(SingletonGO<UserAccount>.Instance.GameMode == GameController.GameMode.Pvp 
            || SingletonGO<UserAccount>.Instance.GameMode == GameController.GameMode.Friendly)
            folderPath = AssetBundlePathes.Map_PvP;
        else if (SingletonGO<UserAccount>.Instance.GameMode == GameController.GameMode.Story)
            folderPath = AssetBundlePathes.Map_Story;
        else if (SingletonGO<UserAccount>.Instance.GameMode == GameController.GameMode.Challenge)
            folderPath = AssetBundlePathes.Map_Challenge;

        string finalPath = Utility.CombinePath(folderPath, fileName);
        m_goData = AssetBundleManagerExtensions.LoadAndInstantiate(finalPath, fileName, null);
        m_goData.SetName(AppMGR.Instance.SettingInfo.RES_MapBG);
        m_goData.SetParent(transform);
        m_goData.transform.localPosition = Vector3.zero;
        m_goData.transform.localScale = Vector3.one;

        if (null != m_goData)
        {
            // Prefab names carry the map size, so a map of size 9 loads "goods_9x9" and
            // "money_9x9".
            var mapsize = string.Format("{0}x{1}", info.MapSize, info.MapSize);
            m_GoStageInfo = CreateGoods(mapsize, m_goData.transform);
            this.Goods = m_GoStageInfo.GetComponent<Goods>();

            m_GoStateMoney = CreateMoney(mapsize, m_goData.transform);

            // Without a BaseStage component, the map's "Lands" child supplies the slot pivots
            // through GetLandPivotByRoomId.
            stage = m_goData.GetComponent<BaseStage>();
            if(stage == null)
                m_trLandPivots = m_goData.transform.Find("Lands");

            moveMoney = m_GoStateMoney.GetComponent<MoveMoney>();

        
            // The search includes inactive children. The turn labels are taken only when not
            // already assigned, and every "turn_box" object found is hidden.
            Transform[] roots = m_goData.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < roots.Length; ++i)
            {
                if (TurnLabel1 == null && roots[i].name.Equals("turn_num1"))
                {
                    TurnLabel1 = roots[i].GetComponent<UILabel>();
                }
                else if (TurnLabel2 == null && roots[i].name.Equals("turn_num2"))
                {
                    TurnLabel2 = roots[i].GetComponent<UILabel>();
                }
                else if (roots[i].name.Equals("turn_box"))
                {
                    roots[i].gameObject.SetActive(false);
                }
            }

            // Shows turn 1 at load, since coPlayTurnBox adds one to the count it receives.
            LandMGR.Instance.SetTurnCount(0, GameController.Instance.TurnLimitCount);
        }


        #region 스테이지 블럭 깔기
        // The slot layout from the ready response is preferred; the table entry for the map file
        // is used only when the response has none.
        CurrentSlotInfos = AppMGR.Instance.ResponseReadyToGo.GetStageSlotInfos();
        if (CurrentSlotInfos == null)
            CurrentSlotInfos = TableMGR.Instance.StageSlotInfoData.FindFromKey(info.MapFileName);

        Lands = new List<CBlock>();
        for (int i = 0; i < CurrentSlotInfos.Count; i++)
        {
            var slotInfo = CurrentSlotInfos[i];
            if (slotInfo == null)
                continue;

            var blockInfo = TableMGR.Instance.BlockInfoData.FindFromBlockIndex(slotInfo.BlockIdx);
            if (blockInfo == null)
                continue;

            // A slot is a corner when its index is a multiple of MapSize - 1, so on a size 9 map
            // that is slots 0, 8, 16 and 24 of 32. Sizes below 2 mark no corners, which also keeps
            // the modulo from dividing by zero.
            var corner = info.MapSize - 1 < 1 ? false :slotInfo.SlotIndex % (info.MapSize - 1) == 0;
            var block = CBlock.CreateByBlockInfo(slotInfo, blockInfo, corner, info.MapSize);
            if (block == null)
                continue;

            // A negative LandmarkIdx means no landmark, so the table lookup runs only for values
            // of zero or more.
            if (block.GetBaseInfo().LandmarkIdx >= 0)
                block.BlockBuild.LandmarkInfo = TableMGR.Instance.LandMarkInfoData.FindFromIndex(block.GetBaseInfo().LandmarkIdx);

            var resBlockModel = TableMGR.Instance.GetResBlockModelbyBlockIdx(blockInfo.Idx);
            if (resBlockModel != null && resBlockModel.BlockObject > -1)
            {
                EventMGR.Instance.CreateObjectAni(blockInfo.Type, resBlockModel.BlockObject, block);
            }

            // 이동의 아이콘
            block.CreateMoveTag(blockInfo.Idx);

            // Positions the block at its slot pivot, using the MapSize from AppMGR's settings
            // rather than the one in info.
            block.SnapIntoWorld(GetLandPivotByRoomId(AppMGR.Instance.SettingInfo.MapSize, slotInfo.SlotIndex));

            // Skipped slots leave no entry, so list position and slot id stay equal only when
            // every slot produces a block.
            Lands.Add(block);
        }
        #endregion


        // Step counters are pooled UI objects created once and kept across games. As many are
        // spawned as the pool reports instanced, and each is moved under the camera's land layer.
        if (StepCounters == null || StepCounters.Count == 0)
        {
            StepCounters = new List<UI_LandStepCounter>();

            int cnt = PoolManager.GetInstancedCount("ui_stepcounter");
            for (int i = 0; i < cnt; ++i)
            {
                UI_LandStepCounter counter = PoolManager.Spawn("ui_stepcounter").GetComponent<UI_LandStepCounter>();
                Transform layer = CamMGR.Instance.GetLayerOnLand();
                counter.transform.SetParent(layer);
                counter.transform.Reset();
                StepCounters.Add(counter);
            }
        }


        // Both cursors are taken from the pool on every load and start under the pool's control
        // until ShowCursor parents one to a block.
        Cursor_Block = PoolManager.Spawn("Cursor_Block");
        Cursor_Corner = PoolManager.Spawn("Cursor_Corner");

        // Turns off the always-show toll setting for the new board.
        bAlwaysShowTollfee = false;
    }

    /// <summary>
    /// Clears the board state and then destroys this manager's own game object.
    /// </summary>
    public void Release()
    {
        Reset();
        Destroy(gameObject);
    }

    /// <summary>
    /// 3시작 건너 18건물
    /// </summary>
    public CBlock GetLandById(CBlock _start, int _id)
    {
        // Returns the nearest land with the given block info id that is at least 2 and fewer than
        // 12 steps ahead. When nothing qualifies, index stays 0 and Lands[0] is returned rather
        // than null.
        if (_start == null)
            return null;

        int index = 0;
        int dist = m_MaxSearchDist;
        for (int i = 0; i < Lands.Count; ++i)
        {
            int d = GetDistanceBetweenLands(_start, Lands[i]);
            if (d < m_MinSearchDist)
                continue;

            if (Lands[i].GetBaseInfo().Idx == _id && d < dist)
            {
                dist = d;
                index = i;
            }
        }


        return Lands[index];
    }

    /// <summary>
    /// Uses the same search window, limited to lands owned by _player, with Lands[0] as the
    /// fallback.
    /// </summary>
    public CBlock GetNearLandByOwner(CBlock _start, CPlayer _player)
    {
        if (_start == null)
            return null;

        int index = 0;
        int dist = m_MaxSearchDist;
        for (int i = 0; i < Lands.Count; ++i)
        {
            CPlayer owner = Lands[i].Owner;
            if (owner != null && owner == _player)
            {
                int d = GetDistanceBetweenLands(_start, Lands[i]);
                if (d < m_MinSearchDist)
                    continue;

                if (d < dist)
                {
                    dist = d;
                    index = i;
                }
            }
        }


        return Lands[index];
    }

    /// <summary>
    /// Uses the same search for lands owned by anyone other than _player; unowned lands are
    /// ignored.
    /// </summary>
    public CBlock GetNearLandByEnermy(CBlock _start, CPlayer _player)
    {
        if (_start == null)
            return null;

        int index = 0;
        int dist = m_MaxSearchDist;

        for (int i = 0; i < Lands.Count; ++i)
        {
            CPlayer owner = Lands[i].Owner;
            if (owner != null && owner != _player)
            {
                int d = GetDistanceBetweenLands(_start, Lands[i]);
                if (d < m_MinSearchDist)
                    continue;

                if (d < dist)
                {
                    dist = d;
                    index = i;
                }
            }
        }

        return Lands[index];
    }

    /// <summary>
    /// Finds the nearest land ahead not owned by _player, unowned lands included, with no minimum
    /// distance. _start is at distance Lands.Count from itself, so it wins only if nothing else is
    /// closer.
    /// </summary>
    public CBlock GetNearLandByEvent(CBlock _start, CPlayer _player, int _eventId)
    {
        if (_start == null)
            return null;

        int index = 0;
        int dist = m_MaxSearchDist;

        for (int i = 0; i < Lands.Count; ++i)
        {
            CPlayer owner = Lands[i].Owner;
            if (owner != _player)
            {
                int d = GetDistanceBetweenLands(_start, Lands[i]);
                if (d < dist)
                {
                    dist = d;
                    index = i;
                }
            }
        }

        return Lands[index];
    }

    public List<CBlock> GetAllMissionLands(CPlayer _p, CClearConditionInfo _mission)
    {
        if (_p == null)
            return null;

        return null;
    }

    public CBlock GetNearMissionLand(CBlock _start)
    {
        return null;
    }

    /// <summary>
    /// Finds the nearest block of type 4 ahead of _start, searching a copy of Lands with the board
    /// size as the starting bound; with no such block, Lands[0] comes back.
    /// </summary>
    public CBlock GetNearGoldKeyLand(CBlock _start)
    {
        if (_start == null)
            return null;

        List<CBlock> lands = CopiedLands;

        int index = 0;
        int dist = lands.Count;
        for (int i = 0; i < lands.Count; i++)
        {
            if (lands[i].BlockType(4))
            {
                int d = GetDistanceBetweenLands(_start, lands[i]);
                if (d < dist)
                {
                    dist = d;
                    index = i;
                }
            }
        }

        return lands[index];
    }

    public CBlock GetNearDangerLand(CBlock _start)
    {
        if (_start == null)
            return null;

        List<CBlock> lands = CopiedLands;

        int index = 0;
        int dist = lands.Count;
        for (int i = 0; i < lands.Count; i++)
        {
        }

        return lands[index];
    }

    /// <summary>
    /// Searches a copy of the list and falls back to the first block when no block of the given
    /// type is close enough.
    /// </summary>
    public CBlock GetNearByBlockType(CBlock _start, int _blockType)
    {
        if (_start == null)
            return null;

        List<CBlock> lands = CopiedLands;

        int index = 0;
        int dist = m_MaxSearchDist;

        for (int i = 0; i < lands.Count; i++)
        {
            CBlock b = lands[i];
            // The nearest matching block closer than 12 wins.
            int d = GetDistanceBetweenLands(_start, lands[i]);
            if (lands[i].BlockType(_blockType) && d < dist)
            {
                dist = d;
                index = i;
            }
        }

        return lands[index];
    }

    /// <summary>
    /// Returns the corner blocks fewer than 12 steps ahead of _start, or an empty list when none
    /// are that close.
    /// </summary>
    public List<CBlock> GetNearCornerBlock(CBlock _start)
    {
        if (_start == null)
            return null;

        List<CBlock> lands = CopiedLands;
        int near = m_MaxSearchDist;

        List<CBlock> resultList = lands.FindAll(item => item.m_IsAtCorner && GetDistanceBetweenLands(_start, item) < near);

        return resultList;
    }

    /// <summary>
    /// Returns all corner blocks in board order.
    /// </summary>
    public List<CBlock> GetCornerBlockList()
    {
        List<CBlock> resultList = CopiedLands.FindAll(item => item.m_IsAtCorner);
        return resultList;
    }

    /// <summary>
    /// Gathers the lands of every mission whose CurCnt is still below ClearCnt, using the missions
    /// passed in or else the player's own list. It then reports whether the player stands on one of
    /// them.
    /// </summary>
    public bool IsHereMissionLand(CPlayer _p, List<CClearConditionInfo> _missions = null)
    {
        if (_p == null)
            return false;

        CBlock cur = GetLandByPlayerLocatedOn(_p);

        List<CBlock> availLands = new List<CBlock>();

        List<CClearConditionInfo> list = new List<CClearConditionInfo>();
        if (_missions != null)
        {
            list = _missions;
        }
        else
        {
            list = _p.MissionInfo;
        }


        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].CurCnt < list[i].ClearCnt)
            {
                List<CBlock> missionLands = GetAllMissionLands(_p, list[i]);
                if (missionLands != null)
                    availLands.AddRange(missionLands);
            }
        }


        if (availLands != null && availLands.Count > 0)
        {
            for (int i = 0; i < availLands.Count; ++i)
            {
                if (availLands[i] == cur)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Chooses the AI teleport target by falling through these choices in order. First a mission
    /// land, then the unowned ownable land with the highest toll for _p. Next the last type 6 block
    /// in board order, if its MoneyCollect is positive, then the player's own land with a free
    /// construction slot and the highest toll for the first player. Last comes the nearest type 4
    /// block.
    /// </summary>
    public CBlock AIUseTeleport(CPlayer _p)
    {
        CBlock current = GetLandByPlayerLocatedOn(_p);

        CBlock dest = GetNearMissionLand(current);
        if (dest == null)
        {
            CBlock land = null;
            long fee = 0, enermy = 0;
            for (int i = 0; i < Lands.Count; ++i)
            {
                if (Lands[i].BlockType(6))
                {
                    land = Lands[i];
                }

                if (Lands[i].IsOwnable && Lands[i].Owner == null)
                {
                    if (fee < Lands[i].GetTollFee(_p))
                    {
                        fee = Lands[i].GetTollFee(_p);
                        dest = Lands[i];
                    }
                }
            }

            if (dest == null && land != null && land.MoneyCollect() > 0)
            {
                dest = land;
            }
            else if (dest == null)
            {
                fee = 0;
                List<CBlock> myL = GetLandsByPlayer(_p);
                for (int i = 0; i < myL.Count; ++i)
                {
                    enermy = myL[i].GetTollFee(GameController.Instance.Players[0]);
                    if (!myL[i].IsConstructSlotFull() && enermy > fee)
                    {
                        fee = enermy;
                        dest = myL[i];
                    }
                }
            }
            
            if (dest == null)
                dest = SingletonGO<LandMGR>.Instance.GetNearGoldKeyLand(current);

        }

        Debug.Log("!!!AI TELEPORT TARGET !!! : " + dest.Name);
        return dest;
    }

    /// <summary>
    /// Counts forward steps from _start to _dest by slot id, wrapping once past the end. With 32
    /// lands, slot 30 to slot 2 gives -28 + 32 = 4, a block to itself gives 32, never 0, and a null
    /// argument returns 0.
    /// </summary>
    public int GetDistanceBetweenLands(CBlock _start, CBlock _dest )
    {
        if (_start == null || _dest == null)
            return 0;

        int result = _dest.GetSlotId() - _start.GetSlotId();
        if (result <= 0)
            result += Lands.Count;


        return result;
    }

    /// <summary>
    /// Picks a random land at most _dl steps ahead of _start, or null when there is none. Because a
    /// block's distance to itself is the board size, _start is a candidate only when _dl reaches
    /// Lands.Count.
    /// </summary>
    public CBlock GetLandByDistanceLimitFromStart(int _dl, CBlock _start)
    {
        if (Lands == null)
            return null;

        List<CBlock> resultList = Lands.FindAll(_item => GetDistanceBetweenLands(_start, _item) <= _dl);
        if (resultList == null || resultList.Count == 0 )
            return null;

        return resultList[UnityEngine.Random.Range(0, resultList.Count)];
    }

    /// <summary>
    /// Measures from the block on board coordinate 0 rather than from a player.
    /// </summary>
    public CBlock GetLandByDistanceFromStart(int _d)
    {
        if (Lands == null)
            return null;

        CBlock start = Lands.Find(_item => _item.IsOnBoardCoord(0));

        return GetLandByDistanceFromLand(start, _d);
    }

    /// <summary>
    /// Collects the lands 1 to distance steps away in the chosen direction, nearest first, matching
    /// by slot id. Wrapping uses the modulo plus the negative fix, so from slot 1 going down on 32
    /// lands, step 3 gives -2 and then 30. The start block is not included.
    /// </summary>
    public List<CBlock> GetLandsBetween(CBlock start, int distance, bool ascending = true)
    {
        List<CBlock> resultList = new List<CBlock>();
        if (start == null || Lands == null)
        {
            return resultList;
        }

        for (int i = 1; i <= distance; ++i)
        {
            int idx = (start.GetSlotId() + i * (ascending ? 1 : -1)) % Lands.Count;
            if (idx < 0)
                idx += Lands.Count;

            for (int j = 0; j < Lands.Count; ++j)
            {
                CBlock land = Lands[j];
                if (land == null)
                    continue;

                if (land.GetSlotId() == idx)
                {
                    resultList.Add(land);
                    break;
                }
            }
        }

        return resultList;
    }

    /// <summary>
    /// Uses the forward distance even when _bAscending is false, so a descending call walks that
    /// many steps backward. The same start and destination give an empty list.
    /// </summary>
    public List<CBlock> GetLandsBetween(CBlock _start, CBlock _dest, bool _bAscending = true)
    {
        List<CBlock> resultList = new List<CBlock>();


        if (_start == null || _dest == null || Lands == null)
        {
            return resultList;
        }

        if (_start == _dest)
        {
            return resultList;
        }

        var distance = GetDistanceBetweenLands(_start, _dest);

        return GetLandsBetween(_start, distance, _bAscending);
    }


    /// <summary>
    /// Uses BoardCoord, not slot id, and rejects a start whose coordinate is outside the list. A
    /// negative goal is wrapped by one board length only, so coordinate 2 with distance -5 on 32
    /// lands gives 29, while positive goals wrap by the modulo. A target that no land sits on
    /// returns null.
    /// </summary>
    public CBlock GetLandByDistanceFromLand(CBlock start, int distance)
    {
        if (Lands == null || start == null)
            return null;

        int currentIdx = start.BoardCoord;
        if (currentIdx < 0 || currentIdx >= Lands.Count)
        {
            Debug.LogErrorFormat("Invalid Board Idx for Land {0}, SlotIndex {1}", start, currentIdx);
            return null;
        }

        int goalIdx = currentIdx + distance;
        if (distance < 0 && goalIdx < 0)
        {
            goalIdx = goalIdx + Lands.Count;
        }

        int target = goalIdx % Lands.Count;
        for (int i = 0; i < Lands.Count; ++i)
        {
            CBlock land = Lands[i];
            if (land == null)
                continue;

            if (land.IsOnBoardCoord(target))
                return land;
        }

        return null;
    }

    /// <summary>
    /// Returns the first land whose IsPlayerOn reports the player, or null when none does.
    /// </summary>
    public CBlock GetLandByPlayerLocatedOn(CPlayer player)
    {
        if (player == null)
            return null;

        if (Lands == null)
            return null;

        CBlock resultBlock = Lands.Find(item => item.IsPlayerOn(player));
        return resultBlock;
    }

    /// <summary>
    /// Finds the nearest unowned ownable land ahead of the player, with 99 as the start value that
    /// marks none found. In that case the first land owned by the player is used, and Lands[0] if
    /// the player owns none.
    /// </summary>
    public CBlock GetLandByNearPlayerOn(CPlayer player)
    {
        if (null == player) return null;
        if (null == Lands) return null;

        CBlock cur = GetLandByPlayerLocatedOn(player);
        int dist = 99;

        int index = 0;

        for (int i = 0; i < Lands.Count; ++i)
        {
            if (Lands[i].IsOwnable && Lands[i].Owner == null)
            {
                int d = GetDistanceBetweenLands(cur, Lands[i]);
                if (dist > d)
                {
                    dist = d;
                    index = i;
                }
            }
        }

        if (dist == 99)
        {
            for (int i = 0; i < Lands.Count; ++i)
            {
                if (Lands[i].IsOwnable && Lands[i].Owner == player)
                {
                    index = i;
                    break;
                }
            }
        }

        return Lands[index];
    }


    /// <summary>
    /// Scans linearly by board coordinate; a negative coordinate or an unloaded board gives null.
    /// </summary>
    public CBlock GetLandByBoardCoord(int slotIndex)
    {
        if (Lands == null)
            return null;

        if (slotIndex < 0)
            return null;

        for (int i = 0; i < Lands.Count; ++i)
        {
            CBlock land = Lands[i];
            if (land.IsOnBoardCoord(slotIndex))
                return land;
        }
        return null;
    }




    /// <summary>
    /// Builds a new list on every read, so callers can reorder or filter it without touching Lands;
    /// the blocks themselves are shared.
    /// </summary>
    public List<CBlock> CopiedLands
    {
        get { return new List<CBlock>(Lands); }
    }

    /// <summary>
    /// Returns the first island block in board order, or null.
    /// </summary>
    public CBlock LandBlockIsland
    {
        get
        {
            if (Lands == null)
                return null;

            for (int i = 0; i < Lands.Count; i++)
            {
                CBlock land = Lands[i];
                if (land == null)
                    continue;

                if (land.BlockType(Global.BLOCK_TYPE.ISLAND))
                {
                    return land;
                }
            }
            return null;
        }
    }


    public List<CBlock> GetLandsByBlockType(int blockType)
    {
        if (Lands == null)
            return null;

        return Lands.FindAll(_item => _item.BlockType(blockType) == true);
    }


    /// <summary>
    /// Applies the same filter as GetLandsByBlockType, passing the property value to BlockType.
    /// </summary>
    public List<CBlock> GetLandsByCityProperty(int _property)
    {
        if (Lands == null)
            return null;

        return Lands.FindAll(_item => _item.BlockType(_property));
    }

    /// <summary>
    /// Returns the first land for which HasCityWithIndex is true.
    /// </summary>
    public CBlock GetLandByCityIndex(int _cityIndex)
    {
        if (Lands == null)
            return null;

        CBlock result = Lands.Find(_item => _item.HasCityWithIndex(_cityIndex));
        return result;
    }

    /// <summary>
    /// Returns the block on board coordinate 0, or null.
    /// </summary>
    public CBlock LandBlockStartPosition
    {
        get
        {
            if (Lands == null)
            {
                return null;
            }
            return Lands.Find(_item => _item.BoardCoord == 0);
        }
    }

    public List<CBlock> GetLandsByPlayer(CPlayer _owner)
    {
        if (Lands == null || _owner == null)
        {
            return null;
        }
        return Lands.FindAll(_item => _item.IsOwnedBy(_owner) == true);
    }

    /// <summary>
    /// Returns the lands of the given corner index that belong to owner.
    /// </summary>
    public List<CBlock> GetLandsByOwnerNCorner(CPlayer owner, int corner)
    {
        if (Lands == null || owner == null)
        {
            return null;
        }
        return Lands.FindAll(item => item.Owner == owner && item.m_CornerIndex == corner);
    }

    /// <summary>
    /// GetLandsByCorner keeps only the ownable lands of a corner, while GetLandsByCornerAll below
    /// keeps every land of it.
    /// </summary>
    public List<CBlock> GetLandsByCorner(int corner)
    {
        if (Lands == null)
        {
            return null;
        }

        return Lands.FindAll(item => item.IsOwnable && item.m_CornerIndex == corner);
    }

    public List<CBlock> GetLandsByCornerAll(int corner)
    {
        if (Lands == null)
        {
            return null;
        }

        return Lands.FindAll(item => item.m_CornerIndex == corner);
    }

    public List<CBlock> GetLandsByCornerNColor(int corner, int color)
    {
        if (Lands == null)
        {
            return null;
        }
        return Lands.FindAll(item => item.m_CornerIndex == corner && item.GetSlotColor() == color);
    }

    /// <summary>
    /// Builds a new list of the lands whose IsEmpty is true on each read; it is null before a board
    /// is loaded.
    /// </summary>
    public List<CBlock> EmptyLands
    {
        get
        {
            if (Lands == null)
            {
                return null;
            }
            return Lands.FindAll(_item => _item.IsEmpty == true);
        }
    }

    /// <summary>
    /// Picks at random among empty, ownable, unowned lands, or returns null when there are none.
    /// </summary>
    public CBlock GetRandomEmpyLand()
    {
        List<CBlock> avails = EmptyLands.FindAll(_Base => _Base.IsOwnable && _Base.Owner == null);
        if (avails == null)
        {
            return null;
        }
        if (avails.Count <= 0)
        {
            return null;
        }
        int idx = UnityEngine.Random.Range(0, avails.Count);
        return avails[idx];
    }

    /// <summary>
    /// Walks the 12 board coordinates after the player's and counts the lands not owned by _p,
    /// unowned ones included. With the player on coordinate 30 of 32, steps 31 to 42 wrap to
    /// coordinates 31 and 0 to 10.
    /// </summary>
    public int GetEnermyLandCount(CPlayer _p)
    {
        if (_p == null)
            return 0;

        int count = 0;
        CBlock start = GetLandByPlayerLocatedOn(_p);
        // The start offset is taken from the block's board coord and added to each of the 12
        // forward steps.
        int coord = start.BoardCoord;

        for (int i = 1; i <= 12; ++i)
        {
            var land = GetLandByDistanceFromStart(i + coord);
            if (land != null && land.Owner != _p)
                count++;
        }

        return count;
    }

    /// <summary>
    /// Returns a random land owned by _p, or null; passing null picks among unowned lands.
    /// </summary>
    public CBlock GetLandByMyland(CPlayer _p)
    {
        if (Lands == null)
            return null;

        List<CBlock> result = Lands.FindAll(_item => _item.Owner == _p);
        if (result == null || result.Count == 0)
            return null;
        return result[UnityEngine.Random.Range(0, result.Count)];
    }

    /// <summary>
    /// 2칸 이상 12칸 이내 통행료가 가장 낮은 상대 보유 도시를 찾는다
    /// 주사위 도발, SRV_PLYR_CHSS_CHLL 용
    /// </summary>
    public CBlock GetLowTollbyEnermyLand(CPlayer _p)
    {
        // Considers lands owned by another player 2 to 12 steps ahead, with 99999999 as the
        // starting bound. Each land whose fee is below every earlier fee is appended, so the list
        // is a run of falling fees in board order, and one entry of it is chosen at random.
        long lowest = 99999999;
        var start = GetLandByPlayerLocatedOn(_p);
        var list = new List<CBlock>();
        
        for (int i = 0; i < Lands.Count; i++)
        {
            int dist = GetDistanceBetweenLands(start, Lands[i]);
            if (dist < m_MinSearchDist  || dist > m_MaxSearchDist)
                continue;

            CPlayer owner = Lands[i].Owner;
            if (owner != null && owner != _p)
            {
                long fee = Lands[i].GetTollFee(_p);
                if (lowest > fee)
                {
                    lowest = fee;
                    list.Add(Lands[i]);
                }
            }
        }

        if (list.Count == 0)
            return null;

        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 2칸 이상 12칸 이내 에서 소유권없는 도시 중 통행료가 가장 높은 도시를 찾는다
    /// </summary>
    public CBlock GetHighTollByNoOwner(CPlayer _p)
    {
        // Runs the same scan for unowned lands with rising fees; since the bound starts at 0, a
        // land with zero toll is never added.
        long highest = 0;
        var start = GetLandByPlayerLocatedOn(_p);
        var list = new List<CBlock>();

        for (int i = 0; i < Lands.Count; i++)
        {
            int dist = GetDistanceBetweenLands(start, Lands[i]);
            if(dist < m_MinSearchDist || dist > m_MaxSearchDist)
                continue;

            if (Lands[i].Owner == null && GetDistanceBetweenLands(start, Lands[i]) <= 12)
            {
                long fee = Lands[i].GetTollFee(_p);
                if (highest < fee)
                {
                    highest = fee;
                    list.Add(Lands[i]);
                }
            }
        }

        if (list.Count == 0)
            return null;

        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 2칸 이상 12칸 이내 에서 자신의 소유권 있는 도시 중 통행료가 가장 높은 도시를 찾는다
    /// </summary>
    public CBlock GetHighTollByMyLand(CPlayer _p)
    {
        // Runs the same rising-fee scan over the player's own lands.
        long highest = 0;
        var list = new List<CBlock>();
        var start = GetLandByPlayerLocatedOn(_p);

        for (int i = 0; i < Lands.Count; i++)
        {
            int dist = GetDistanceBetweenLands(start, Lands[i]);
            if (dist < m_MinSearchDist || dist > m_MaxSearchDist)
                continue;

            CPlayer owner = Lands[i].Owner;
            if (owner != null && owner == _p)
            {
                long fee = Lands[i].GetTollFee(_p);
                if (highest < fee)
                {
                    highest = fee;
                    list.Add(Lands[i]);
                }
            }
        }

        if (list.Count == 0)
            return null;

        return list[UnityEngine.Random.Range(0, list.Count)];
    }


    public int GetEmptyLandCount()
    {
        int cnt = 0;
        for (int i = 0; i < Lands.Count; i++)
        {
            // This counts ownable lands that have no owner.
            if (Lands[i].IsOwnable && Lands[i].Owner == null)
            {
                cnt++;
            }
        }
        return cnt;
    }

    public CBlock GetLandByEventIdx(int _index)
    {
        List<int> available = new List<int>();

        List<CBlock> lands = CopiedLands;
        if (available == null || available.Count == 0)
        {
            return null;
        }
        int randomIdx = available[UnityEngine.Random.Range(0, available.Count)];

        return lands[randomIdx];
    }

    /// <summary>
    /// Records a base occupation for the player. It requires a present, non-bankrupt player and a
    /// block with a valid slot and line, gathers the owned lands on that line, adds the clear
    /// condition, and shows the effect when that list is not empty.
    /// </summary>
    public void BaseOccupied(CBlock landBlock, CPlayer player)
    {
        if (player == null)
            return;
        
        if (player.IsBankrupted)
            return;

        if (landBlock == null)
            return;

        if (landBlock.GetSlotId() < 0)
            return;

        var lineIndex = GetLineIndex(landBlock);
        if (lineIndex < 0)
            return;

        _landsInTheSameLine = Lands.FindAll(_item => _item.Owner != null && (GetLineIndex(_item) == lineIndex));
        if (_landsInTheSameLine == null)
            return;

        _rate = 2f;
        player.AddClearConditionProperty(Global.CLEAR_MISSION_TYPE.BASE_OCCUPATION);
        // The coroutine is started by name, so this string has to match the method name
        // coBaseEffect.
        if (_landsInTheSameLine.Count > 0)
            StartCoroutine("coBaseEffect");
    }

    private List<CBlock> _landsInTheSameLine;

    private float _rate = 2f;
    /// <summary>
    /// Loads the occupation popup and initialises it with the rate as an int, 2 here, or destroys
    /// it if the script is missing. It then waits that many seconds.
    /// </summary>
    private IEnumerator coBaseEffect()
    {
        GameObject _go = SingletonGO<GuiMGR>.Instance.LoadGameUI("UI_BaseOccupied", "BaseOccupied", GameCommon.Anchor_Center);
        UI_BaseOccupation _scr = _go.GetComponent<UI_BaseOccupation>();
        if (_scr == null)
            Destroy(_go);
        else
            _scr.Init((int)_rate);


        yield return new WaitForSeconds(_rate);
    }



    /// <summary>
    /// Splits the board into four sides of Lands.Count / 4 slots each; with 32 lands, slot 17 is on
    /// side 2 and slot 8, a corner, starts side 1.
    /// </summary>
    public int GetLineIndex(CBlock _land)
    {
        if (_land == null || Lands == null)
            return -1;

        return _land.GetSlotId() / (Lands.Count / 4);
    }

    /// <summary>
    /// Gives the same side number counted from 1, with -1 for corner blocks; slot 17 of 32 gives 3.
    /// </summary>
    public int GetLineCount(CBlock block)
    {
        if (block == null || Lands == null)
            return -1;

        if (block.m_IsAtCorner)
            return -1;

        return block.GetSlotId() / (Lands.Count / 4) + 1;
    }


    /// <summary>
    /// Counts the player's lands whose current build level is LEVEL4.
    /// </summary>
    public int GetAllLandMarkCountByPlayer(CPlayer p)
    {
        int count = 0;

        foreach (CBlock d in Lands)
        {
            if (d.Owner == p)
                if (d.CurBuildLevel == CBlock.eBuildLevel.LEVEL4)
                    count++;
        }

        return count;
    }

    public int GetAllBlockCountByPlayer(CPlayer p)
    {
        int count = 0;

        foreach (CBlock d in Lands)
        {
            if (d.Owner == p)
                count++;
        }

        return count;
    }

    /// <summary>
    /// Counts the owner's lands whose MaxBuildLevel is above 0, optionally limited to one block
    /// info id.
    /// </summary>
    public int GetAllBuildingsByLand(CPlayer owner, int landIdx)
    {
        if (owner == null || Lands == null)
            return 0;

        var sames = Lands.FindAll(_item => _item.IsOwnedBy(owner) == true);
        if (sames == null)
            return 0;

        int count = 0;
        foreach (CBlock block in sames)
        {
            if ((int)block.MaxBuildLevel > 0)
            {
                if (landIdx == -1 || block.GetBaseInfo().Idx == landIdx) // -1이라면 해당 도시 모두 count
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Gives the same count with MaxBuildLevel above 3.
    /// </summary>
    public int GetLandMarksByLand(CPlayer owner, int landIdx)
    {
        if (owner == null || Lands == null)
            return 0;

        var sames = Lands.FindAll(_item => _item.IsOwnedBy(owner) == true);
        if (sames == null)
            return 0;

        int count = 0;
        foreach (CBlock block in sames)
        {
            if ((int)block.MaxBuildLevel > 3)
            {
                if (landIdx == -1 || block.GetBaseInfo().Idx == landIdx) // -1이라면 해당 도시 모두 count
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Sums GetAllBuildingCost(100) over the player's lands; the result is 0 when the player owns
    /// none or is null.
    /// </summary>
    public int GetAllBuildingPriceByPlayer(CPlayer owner)
    {
        int rtn = 0;

        var lands = GetLandsByPlayer(owner);
        if (lands != null)
        {
            for (int i = 0; i < lands.Count; ++i)
            {
                rtn = rtn + lands[i].GetAllBuildingCost(100);
            }
        }

        return rtn;
    }

    /// <summary>
    /// Board coordinates that are multiples of a quarter of the board count as corners, so 0, 8, 16
    /// and 24 with 32 lands. Coordinates outside the list and boards under 4 lands give false.
    /// </summary>
    public bool IsOnTheCorner(CBlock _land)
    {
        if (Lands == null || Lands.Count < 1 || _land == null)
            return false;

        int currentIdx = _land.BoardCoord;
        if (currentIdx < 0 || currentIdx >= Lands.Count)
        {
            return false;
        }

        int viewRange = Lands.Count / 4;
        if (viewRange < 1)
            return false;

        return (currentIdx % viewRange) == 0;
    }

    /// <summary>
    /// Any queued land action group counts as in progress, because Groups is only set back to null
    /// by UpdateLandActionGroups once it has emptied. Otherwise any land with IsActionCompleted
    /// false counts.
    /// </summary>
    public bool IsAnyOfLandTurnOnProgress()
    {
        if (Lands == null)
            return false;

        if(Groups != null)
            return true;


        var list = Lands.FindAll(_item => _item.IsActionCompleted == false);
        return list != null && list.Count > 0;
    }


    /// <summary>
    /// Only hides the cursor, and only when a board is loaded.
    /// </summary>
    public void ResetForStartTurn()
    {
        if (Lands == null)
            return;

        HideCursor();
    }


    /// <summary>
    /// Type 5 sums step counts over type 5 blocks, and types 3, 0 and 2 sum visit counts over TUR,
    /// ISLAND and CON blocks. Types 4 and 8 and any other value return 0.
    /// </summary>
    public int GetCountByLandEventWithPlayer(int _type, CPlayer _p)
    {
        if (_p == null || Lands == null)
            return 0;

        List<CBlock> findedResultList = null;
        bool bVisit = true;

        switch (_type)
        {
            case 5:
                findedResultList = Lands.FindAll(_item => _item.BlockType(5) == true);
                bVisit = false;
                break;
            case 4:
                break;
            case 3:
                findedResultList = Lands.FindAll(_item => _item.BlockType(Global.BLOCK_TYPE.TUR) == true);
                break;
            case 0:
                findedResultList = Lands.FindAll(_item => _item.BlockType(Global.BLOCK_TYPE.ISLAND) == true);
                break;
            case 8:
                break;
            case 2:
                findedResultList = Lands.FindAll(_item => _item.BlockType(Global.BLOCK_TYPE.CON) == true);
                break;
        }

        if (findedResultList == null)
            return 0;


        int count = 0;
        foreach (CBlock a in findedResultList)
        {
            if (bVisit)
                count += a.GetCountForVisit(_p);
            else
                count += a.GetCountForStep(_p);
        }
        return count;
    }

    /// <summary>
    /// Tests whether _land belongs to the set the type defines for the current player. Distances
    /// run from each candidate to _land, so _land is Lands.Count away from itself; with 32 lands it
    /// passes types 0 and 2 and fails types 1, 3, 4 and 5. An unknown type leaves the list empty
    /// and gives false.
    /// </summary>
    public bool IsRightSelectLand(int _type, CBlock _land)
    {
        CPlayer _p = GameController.Instance.CurrentPlayer;
        List<CBlock> lands = new List<CBlock>();
        switch (_type)
        {
            case 0:
                lands = Lands;
                break;
            case 1:
                lands = Lands.FindAll(_item => GetDistanceBetweenLands(_item, _land) % 2 == 1);
                break;
            case 2:
                lands = Lands.FindAll(_item => GetDistanceBetweenLands(_item, _land) % 2 == 0);
                break;
            case 3:
                lands = Lands.FindAll(_item => GetDistanceBetweenLands(_item, _land) <= 6);
                break;
            case 4:
                lands = Lands.FindAll(_item => (GetDistanceBetweenLands(_item, _land) <= 12)
                                      && _item.IsOwnable && _item.Owner == _p);
                break;
            case 5:
                lands = Lands.FindAll(_item => (GetDistanceBetweenLands(_item, _land) <= 12)
                                    && _item.IsOwnable && _item.Owner == null);
                break;
        }
        CBlock block = lands.Find(_item => _item == _land);
        if (block != null)
            return true;

        return false;
    }

    /// <summary>
    /// Raises bLandSelect and starts coSetForSelect, which repeats the dim pass every two seconds
    /// until SetForSelectEnd.
    /// </summary>
    public void SetForSelect(int _type, bool bSpaceTrip)
    {
        bLandSelect = true;

        bSetDimRoutine = true;
        coSetForSelectRoutine = coSetForSelect();
        StartCoroutine(coSetForSelectRoutine);
    }

    /// <summary>
    /// Stops the repeating coroutine, clears the selection flags and AppMGR's UseSpaceTrip, then
    /// undims and lowers every land. Clearing bSetDimRoutine also ends any dim pass already running
    /// on CoroutineManager, which StopCoroutine here would not reach.
    /// </summary>
    public void SetForSelectEnd()
    {
        BlockSelectEnd = true;

        bSetDimRoutine = false;
        if (coSetForSelectRoutine != null)
            StopCoroutine(coSetForSelectRoutine);

        bLandSelect = false;
        AppMGR.Instance.UseSpaceTrip = false;

        if (Lands == null)
            return;

        for (int i = 0; i < Lands.Count; ++i)
        {
            Lands[i].SetDim(false);
            Lands[i].m_IsUp = false;
        }
    }

    /// <summary>
    /// Clears bLandSelect one second after it starts.
    /// </summary>
    private IEnumerator coHoldBlockTouch()
    {
        yield return new WaitForSeconds(1f);
        bLandSelect = false;
    }

    private void SetBlockColor(CBlock block, bool dim)
    {
        block.SetDim(dim);
    }

    private IEnumerator coSetForSelectRoutine; 
    /// <summary>
    /// Each pass runs on CoroutineManager rather than this object, so passes can overlap; each ends
    /// on its own once bSetDimRoutine is false.
    /// </summary>
    private IEnumerator coSetForSelect()
    {
        while (bSetDimRoutine)
        {
            CoroutineManager.Instance.StartCoroutine(coDimRoutine());

            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Dims every land outside AvailableLands and raises, animates and marks each available one
    /// with a board effect and a sound. It pauses 0.03 s after each available land so they light up
    /// in sequence, and a null AvailableLands dims the whole board.
    /// </summary>
    private IEnumerator coDimRoutine()
    {
        for (int i = 0; i < Lands.Count; ++i)
        {
            if (false == bSetDimRoutine)
                yield break;

            CBlock _land = Lands[i];
            if (AvailableLands == null||!AvailableLands.Contains(_land))
            {
                _land.SetDim(true);
            }
            else
            {
                _land.m_IsUp = true;

                ComUtils.PlayAnimationAdjustSpeed(_land.gameObject, "board_ani_0", 1f);

                bool isOnTheCorner = IsOnTheCorner(_land);
                GameObject effect = null;
                if (false == isOnTheCorner)
                {
                    effect = PoolManager.Spawn("board_effect_00");
                }
                else
                {
                    effect = PoolManager.Spawn("board_effect_01");
                }
                // When the pool has no ready instance, the prefab is loaded from the effect folder
                // under its "_Prefab" name and pooled once.
                if (effect == null)
                {
                    string assetName = "board_effect_0" + (isOnTheCorner ? 1 : 0) + "_Prefab";
                    string folderPath = Utility.CombinePath("effect", assetName);
                    effect = PoolManager.Spawn(folderPath, assetName, null, true, 1, PoolManager.PoolMode.Once);
                }

                if (effect != null)
                {
                    // Effects are parented to the land, 0.1 above it, so they move and disappear
                    // with it.
                    effect.transform.parent = _land.transform;
                    effect.transform.localRotation = Quaternion.identity;
                    effect.transform.localPosition = new Vector3(0f, 0.1f, 0f);
                    effect.transform.localScale = Vector3.one;
                }

                SoundManager.Instance.PlaySound("IN_CHAR_MOVE", SoundInfoData.SoundType.FX);

                yield return new WaitForSeconds(0.03f);
            }
        }

        yield return null;
    }

    private IEnumerator coSetForSpaceTripEnd()
    {
        for (int i = Lands.Count - 1; i == 0; --i)
        {
            ComUtils.PlayAnimationAdjustSpeed(Lands[i].gameObject, "board_ani_space1", 1f);

            yield return new WaitForSeconds(0.03f);
        }
        yield return null;
    }

    private IEnumerator coShowBlockRangeRoutine;
    /// <summary>
    /// Stops a previous range display before starting the new one, so only one sequence plays at a
    /// time.
    /// </summary>
    public void ShowBlockRange(CPlayer player, int range)
    {
        if(coShowBlockRangeRoutine != null)
            StopCoroutine(coShowBlockRangeRoutine);

        coShowBlockRangeRoutine = coShowBlockRange(player, range);
        StartCoroutine(coShowBlockRangeRoutine);
    }

    /// <summary>
    /// Marks the player's block first, then every 0.03 s the pair of lands at the same distance
    /// forward and backward, nearest first. Both lists must hold range entries, which
    /// GetLandsBetween gives when the board is loaded.
    /// </summary>
    private IEnumerator coShowBlockRange(CPlayer player, int range)
    {
        var locatedBlock = GetLandByPlayerLocatedOn(player);
        var effectTgtLands_Left = new List<CBlock>();
        var effectTgtLands_Right = new List<CBlock>();

        effectTgtLands_Left.AddRange(GetLandsBetween(locatedBlock, range, true));
        effectTgtLands_Right.AddRange(GetLandsBetween(locatedBlock, range, false));

        for (int i = -1; i < range; ++i)
        {
            if (i == -1)
            {
                ShowRangeEffect(locatedBlock);
            }
            else
            {
                CBlock block1 = i >= 0 ? effectTgtLands_Left[i] : locatedBlock;
                CBlock block2 = i >= 0 ? effectTgtLands_Right[i] : locatedBlock;
                ShowRangeEffect(block1);
                ShowRangeEffect(block2);
            }

            yield return new WaitForSeconds(0.03f);
        }

        yield return null;
    }

    /// <summary>
    /// Chooses the corner or normal area effect by IsOnTheCorner and falls back to loading the
    /// prefab once when the pool returns nothing. The effect is attached 0.1 above the land.
    /// </summary>
    private void ShowRangeEffect(CBlock land)
    {
        bool isOnTheCorner = IsOnTheCorner(land);
        GameObject effect = null;
        if (false == isOnTheCorner)
        {
            effect = PoolManager.Spawn("fx_skill_area_nomal");
        }
        else
        {
            effect = PoolManager.Spawn("fx_skill_area_corner");
        }
        if (effect == null)
        {
            string assetName = isOnTheCorner ? "fx_skill_area_corner" : "fx_skill_area_nomal";
            string folderPath = Utility.CombinePath("effect", assetName);
            effect = PoolManager.Spawn(folderPath, assetName, null, true, 1, PoolManager.PoolMode.Once);
        }

        if (effect != null)
        {
            effect.transform.parent = land.transform;
            effect.transform.localRotation = Quaternion.identity;
            effect.transform.localPosition = new Vector3(0f, 0.1f, 0f);
            effect.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Raises every land owned by _p and plays the space0 animation on it at half speed.
    /// </summary>
    public void SetForTollLack(CPlayer _p)
    {
        if (Lands == null)
            return;

        foreach (CBlock _land in Lands)
        {
            if (_land.Owner == _p)
            {
                _land.m_IsUp = true;

                ComUtils.PlayAnimationAdjustSpeed(_land.gameObject, "board_ani_space0", 0.5f);
            }
        }
    }

    /// <summary>
    /// Plays the space1 animation on the player's lands and on any other land still flagged as up;
    /// m_IsUp itself is not cleared here.
    /// </summary>
    public void SetForTollLackEnd(CPlayer _p)
    {
        if (Lands == null)
            return;

        foreach (CBlock _land in Lands)
        {
            if (_land.Owner == _p)
            {
                ComUtils.PlayAnimationAdjustSpeed(_land.gameObject, "board_ani_space1", 0.5f);
            }
            else if (_land.m_IsUp)
            {
                ComUtils.PlayAnimationAdjustSpeed(_land.gameObject, "board_ani_space1", 0.5f);
            }
        }
    }






    /// <summary>
    /// Returns the land under the pointer on the press of mouse button 0, or on its release when
    /// actOnTouchDown is false. A hit on UICamera returns null so taps on UI do not select lands,
    /// and ResetInputAxes then consumes the input for this frame. Only colliders on the "Land"
    /// layer within 10000 units count.
    /// </summary>
    public CBlock GetLandByTouch(bool actOnTouchDown=true)
    {
        var down = actOnTouchDown ? Input.GetMouseButtonDown(0) : Input.GetMouseButtonUp(0);
        if (false == down)
            return null;

        if (UICamera.Raycast(Input.mousePosition))
            return null;

        Input.ResetInputAxes();

        CBlock result = null;


        Vector3 mPos = Input.mousePosition;
        var ray = Camera.main.ScreenPointToRay(mPos);
        RaycastHit hit;
        int layerMask = 1 << LayerMask.NameToLayer("Land");
        if (Physics.Raycast(ray, out hit, 10000, layerMask))
        {
            result = hit.collider.gameObject.GetComponent<CBlock>();
        }
        return result;
    }

    #region spacetrip
    private bool bSetDimRoutine;
    private List<CBlock> AvailableLands;
    /// <summary>
    /// Copies the targets into a new list so later changes to the caller's list do not alter the
    /// selection; null gives an empty list.
    /// </summary>
    public void SetAvailableLandsToSelect(List<CBlock> _targets)
    {
  
        AvailableLands = new List<CBlock>();
        if (_targets != null)
            AvailableLands.AddRange(_targets);
    }

    /// <summary>
    /// First-in, first-out queue of action controllers built by lands; only its head is updated.
    /// </summary>
    private List<CLandActionController> Groups;
    /// <summary>
    /// Does nothing when AppMGR is not in progress or when either argument is null.
    /// </summary>
    public void RequestToAddLandActionGroups(CBlock _land, CPlayer _p)
    {
        if (!SingletonGO<AppMGR>.Instance.IsInProgress)
            return;

        if (_land == null || _p == null)
            return;

        var controller = _land.CreateActions(_p);

        if (Groups == null)
            Groups = new List<CLandActionController>();

        Groups.Add(controller);
    }

    /// <summary>
    /// Action groups advance before blocks each frame; player characters on blocks are updated in
    /// FixedUpdate instead.
    /// </summary>
    private void Update()
    {
        UpdateLandActionGroups();

        UpdateBlock();
    }

    private void UpdateBlock()
    {
        if (Lands != null)
        {
            for (int i = 0; i < Lands.Count; ++i)
            {
                CBlock b = Lands[i];
                if (b == null)
                    continue;

                b.UpdateBlock();
            }
        }
    }

    /// <summary>
    /// Advances only the first controller and removes it once DoUpdate returns true, so controllers
    /// run one after another. An empty queue or a null head drops the whole queue to null, which
    /// ends the early true in IsAnyOfLandTurnOnProgress.
    /// </summary>
    public void UpdateLandActionGroups()
    {
        if (Groups == null)
            return;

        if (Groups.Count == 0)
        {
            Groups = null;
            return;
        }

        var controller = Groups[0];
        if (controller == null)
        {
            Groups = null;
            return;
        }
        else
        {
            if (controller.DoUpdate())
            {
                Groups.RemoveAt(0);
            }
        }
    }
    #endregion



    private void FixedUpdate()
    {
        UpdatePlayerCharactersOnTheBlock();
    }

    private void UpdatePlayerCharactersOnTheBlock()
    {
        if (Lands == null) return;

        foreach (var d in Lands)
        {
            if(d == null)
                continue;

            d.UpdatePlayerCharactersOnTheBlock();
        }

    }

    /// <summary>
    /// Returns true only when the touched land is in AvailableLands, playing the selection
    /// animation and effect on it. The out value holds the touched land even when false is
    /// returned.
    /// </summary>
    public bool UpdateSpaceTrip(out CBlock _target)
    {
        _target = null;
        _target = GetLandByTouch();
        if (_target == null || Lands == null)
            return false;

        if (AvailableLands == null || !AvailableLands.Contains(_target))
            return false;

        for (int i = 0; i < Lands.Count; ++i)
        {
            CBlock b = Lands[i];
            if (AvailableLands == null || !AvailableLands.Contains(b))
                continue;

            if (b == _target)
            {
                ComUtils.PlayAnimationAdjustSpeed(b.gameObject, "board_ani_0", 1f);

                bool isOnTheCorner = IsOnTheCorner(b);
                GameObject effect = null;
                if (false == isOnTheCorner)
                {
                    effect = PoolManager.Spawn("board_effect_00");
                }
                else
                {
                    effect = PoolManager.Spawn("board_effect_01");
                }
                if (effect == null)
                {
                    string assetName = "board_effect_0" + (isOnTheCorner ? 1 : 0) + "_Prefab";
                    string folderPath = Utility.CombinePath("effect", assetName);
                    effect = PoolManager.Spawn(folderPath, assetName, null, true, 1, PoolManager.PoolMode.Once);
                }

                if (effect != null)
                {
                    effect.transform.parent = b.transform;
                    effect.transform.localRotation = Quaternion.identity;
                    effect.transform.localPosition = new Vector3(0f, 0.1f, 0f);
                    effect.transform.localScale = Vector3.one;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Succeeds on any touched land, without checking a selection list.
    /// </summary>
    public bool UpdateSellCity(out CBlock _target)
    {
        _target = null;
        _target = GetLandByTouch();

        if (_target != null)
            return true;

        return false;
    }

    /// <summary>
    /// Opens the block info popup unless the game has stopped playing or is showing the result.
    /// </summary>
    public void ShowBlockInfo(CBlock block)
    {
        if (GameController.Instance != null && false == GameController.Instance.IsGamePlaying)
            return;

        if (true == GameController.Instance.IsResult)
            return;

        if (block != null)
        {
            ViewController viewController = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_blockinfo");
            if (viewController != null)
            {
                UI_BlockInfo blockInfoUi = viewController.GetComponent<UI_BlockInfo>();
                if (blockInfoUi != null)
                {
                    blockInfoUi.Init(block);
                }
            }
        }
    }




    /// <summary>
    /// Appends the land to the player's purchase list, creating the dictionary and the list on
    /// first use.
    /// </summary>
    public void AddBuyer(CPlayer _p, CBlock _land)
    {
        if (_p == null || _land == null)
            return;

        if (BuyHistory == null)
            BuyHistory = new Dictionary<CPlayer, List<CBlock>>();

        if (!BuyHistory.ContainsKey(_p))
        {
            BuyHistory.Add(_p, new List<CBlock>() { _land });                
        }
        else
        {
            BuyHistory[_p].Add(_land);
        }
    }

    /// <summary>
    /// Reads current ownership from Lands rather than BuyHistory, indexing by slot, so list
    /// position must match slot id.
    /// </summary>
    public bool IsBuySlotNumByPlayer(CPlayer _p, int _slotIdx)
    {
        if (_p == null || _slotIdx < 0)
            return false;


        return Lands[_slotIdx].Owner == _p;
    }

    /// <summary>
    /// Counts the buyer's recorded purchases: all of them for -1, or only those with the given
    /// block info id. Repeated purchases of one land count each time.
    /// </summary>
    public int GetCountOfBuy(CPlayer _buyer, int _cityId)
    {
        if (_buyer == null || BuyHistory == null || BuyHistory.ContainsKey(_buyer) == false )
            return 0;

        List<CBlock> lands = BuyHistory[_buyer];
        if (lands == null)
            return 0;
        if (_cityId == -1)
        {
            return lands.Count;
        }

        List<CBlock> buyedList = lands.FindAll(_item => _item.GetBaseInfo().Idx == _cityId);
        if (buyedList == null)
            return 0;

        return buyedList.Count;
    }



    #region <----------- V2 Dice Event

    /// <summary>
    /// Shows step counter numbers for a dice event, with bits of diceEventState changing the
    /// window. Bit 0 halves it with direction 2, bit 1 doubles it without refresh, bit 2 turns it
    /// backward, and bit 3 halves it and counts from 0. With no bits set, lands 2 to 12 steps ahead
    /// get labels 2 to 12.
    /// </summary>
    public void ShowUI(int diceEventState, out List<CBlock> destLands)
    {
        destLands = null;

        // setup the first block
        var player = GameController.Instance.CurrentPlayer;
        var current = GetLandByPlayerLocatedOn(player);
        if (player == null || current == null)
            return;

        int turCount = 1;
        float distFromCount = 2;
        float distToCount = 12;
        int direction = 1;
        bool reverse = false;
        bool norefresh = false;

        if (ComUtils.GetABit(diceEventState, 0) == 1)
        {
            distFromCount *= .5f;
            distToCount *= .5f;
            direction = 2;
        }

        if (ComUtils.GetABit(diceEventState, 1) == 1)
        {
            distFromCount *= 2.0f;
            distToCount *= 2.0f;
            direction = 1;
            norefresh = true;
        }

        if (ComUtils.GetABit(diceEventState, 2) == 1)
        {
            distToCount = -distToCount;
            reverse = true;
        }

        if (ComUtils.GetABit(diceEventState, 3) == 1)
        {
            distFromCount *= .5f;
            distToCount *= .5f;
            turCount = 0;
        }

        // The start is at least 1 step and the forward end at most one lap; the backward end is
        // not capped here.
        distFromCount = distFromCount < 1.0f ? 1.0f : distFromCount;
        distToCount = distToCount > Lands.Count ? Lands.Count : distToCount;

        CBlock center = GetLandByDistanceFromLand(current, (int)distToCount);
        // For a backward window, the list runs from center forward to current; current is then
        // dropped, center put first and the order reversed, so entry k is k + 1 steps behind the
        // player. With distToCount -12 that gives current-1 down to current-12.
        List<CBlock> lands = GetLandsBetween(reverse ? center : current, Mathf.Abs((int)distToCount), true);
        if (lands == null)
            return;

        if (reverse)
        {
            lands.Remove(current);
            lands.Insert(0, center);
            lands.Reverse();
        }

        destLands = lands;

        // j counts the labels shown while i indexes both lands and StepCounters. With no bits set,
        // i runs 1 to 11 and lands[i], i + 1 steps ahead, gets the value 1 + j = i + 1.
        // StepCounters must hold at least as many counters as the largest i.
        for (int i = (int)distFromCount - 1, j = 1 ; i < lands.Count; ++j)
        {
            var val = (turCount + j) * direction;
            var lndIdx = i * direction;
            if (lndIdx > lands.Count - 1) lndIdx -= lands.Count;
            var land = lands[lndIdx];
            if (land == null)
            {
                continue;
            }

            StepCounters[i].ShowUI(val, land.m_TrStepCounter.position);
            i = norefresh ? i + 2 : i + 1;
        }
    }

    public void HideUI()
    {
        if (StepCounters != null)
        {
            for (int i = 0; i < StepCounters.Count; ++i)
            {
                if (StepCounters[i] == null)
                    continue;

                StepCounters[i].HideUI();
            }
        }
    }


    /// <summary>
    /// Uses the corner cursor on corner blocks and the block cursor elsewhere, parenting it to the
    /// block 0.4 above, scaled to 0.9 and turned flat.
    /// </summary>
    public void ShowCursor(CBlock block)
    {
        bool isOnTheCorner = IsOnTheCorner(block);
        GameObject cursor = isOnTheCorner ? Cursor_Corner : Cursor_Block;
        if (cursor != null)
        {
            cursor.SetParent(block.transform);
            cursor.transform.localPosition = Vector3.up * 0.4f;
            cursor.transform.localScale = Vector3.one * 0.9f;
            cursor.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
            cursor.SetActive(true);
        }
    }

    /// <summary>
    /// Hides whichever cursor is active, checking the block cursor first, and moves it back under
    /// this manager. Returning it here keeps it from being destroyed along with a block that is
    /// later removed.
    /// </summary>
    public void HideCursor()
    {
        if (Cursor_Block == null || Cursor_Corner == null)
            return;

        GameObject cursor = Cursor_Block.activeSelf ? Cursor_Block : (Cursor_Corner.activeSelf ? Cursor_Corner : null);
        if (cursor == null)
            return;

        cursor.SetActive(false);
        cursor.transform.position = Vector3.zero;
        cursor.SetParent(this.transform);
    }
    #endregion ---------->



    /// <summary>
    /// At game end, recycles the step counters, hides the map root and hides the balloons of type 6
    /// and type 5 blocks.
    /// </summary>
    public void BeforExitGame()  // when game over
    {
        if (StepCounters != null)
        {
            for (int i = 0; i < StepCounters.Count; ++i)
            {
                if (StepCounters[i] == null)
                    continue;

                StepCounters[i].ReCycle();
            }
        }

        if (MapRootObj != null)
        {
            MapRootObj.SetActive(false);
        }

        if (Lands != null)
        {
            List<CBlock> teles = Lands.FindAll(item => item.BlockType(6) || item.BlockType(5));
            if (teles.Count > 0)
            {
                for (int i = 0; i < teles.Count; ++i)
                {
                    teles[i].HideBalloon(0);
                }
            }
        }


    }

    /// <summary>
    /// Opens the block info popup from the JSON data only when none is open and at most one view
    /// controller is showing.
    /// </summary>
    public void ShowLandInfoUI(IDictionary<string, JToken> data)
    {
        if (false == SingletonGO<ViewControllerMGR>.Instance.IsContain(typeof(UI_BlockInfo)) &&
            SingletonGO<ViewControllerMGR>.Instance.Count <= 1)
        {
            UI_BlockInfo blockUI = (UI_BlockInfo)InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_blockinfo");
            blockUI.Init(data);
        }
    }




    /// <summary>
    /// Swaps a block at once. Slot, corner flag and type are read before the old block is
    /// destroyed. The new block takes the list entry at the slot index, snaps to the slot pivot,
    /// and gets the object animation for the old block's type and a move tag.
    /// </summary>
    public void ChangeLand(CBlock oldBlock, int blockIndex)
    {
        BlockEventObject events = oldBlock.gameObject.GetComponentInChildren<BlockEventObject>();
        if (events != null)
        {
            events.RemoveEventObject();
        }

        int slotIndex = oldBlock.GetSlotId();
        bool isCorner = oldBlock.m_IsAtCorner;
        int blockType = oldBlock.GetBaseInfo().Type;


        var stage = TableMGR.Instance.StageSlotInfoData.FindFromSlotIndex(CurrentSlotInfos, slotIndex);
        var block = TableMGR.Instance.BlockInfoData.FindFromBlockIndex(blockIndex);

        var newland = CBlock.CreateByBlockInfo(stage, block, isCorner, AppMGR.Instance.SettingInfo.MapSize, blockIndex);

        Destroy(oldBlock.gameObject);

        Lands.RemoveAt(slotIndex);
        Lands.Insert(slotIndex, newland);

        newland.SnapIntoWorld(GetLandPivotByRoomId(AppMGR.Instance.SettingInfo.MapSize, slotIndex));

        var resBlockModel = TableMGR.Instance.GetResBlockModelbyBlockIdx(blockIndex);
        if (resBlockModel != null && resBlockModel.BlockObject > -1)
        {
            EventMGR.Instance.CreateObjectAni(blockType, resBlockModel.BlockObject, newland);
        }

        newland.CreateMoveTag(blockIndex);
    }

    /// <summary>
    /// Passes the move-construct request on to the block's BlockBuild.
    /// </summary>
    public void ChangeBlock(CPlayer owner, CBlock block, int level, int tollUp, int blockType)
    {
        block.BlockBuild.RequestToMoveConstruct(owner, level, tollUp, blockType);
    }

    /// <summary>
    /// Builds the replacement block for a slot and hands both blocks to coChangeLand for the
    /// animated swap. It logs and stops when the slot's block or the new block cannot be made, and
    /// the move flag decides whether the object animation and move tag are added.
    /// </summary>
    public void ChangeLand(int slotIndex, int _newCityIdx, bool _isMove = false, bool _isOwnerChange = false, bool _bTest = false)
    {
        if (Lands == null)
            return;
        var info = AppMGR.Instance.SettingInfo;

        CBlock _changeLand = Lands.Find(_item => _item.GetSlotId() == slotIndex);

        if (_changeLand == null)
        {
            Debugger.Log("_changeLand is NULL!!!", Debugger.DebugLevel.All);
            return;
        }

        CStageSlotInfo _slot = TableMGR.Instance.StageSlotInfoData.FindFromSlotIndex(CurrentSlotInfos, slotIndex);
        BlockInfo _cityInfo = TableMGR.Instance.BlockInfoData.FindFromBlockIndex(_newCityIdx);
        CBlock _newLand = CBlock.CreateByBlockInfo(_slot, _cityInfo, _changeLand.m_IsAtCorner, info.MapSize, _newCityIdx);

        if (_newLand == null)
        {
            Debugger.Log("_newLand is NULL!!!", Debugger.DebugLevel.All);
            return;
        }

        StartCoroutine(coChangeLand(slotIndex, _newCityIdx, _changeLand, _newLand, _newLand.m_IsAtCorner, _isMove));
    }



    /// <summary>
    /// Hides both blocks and plays the corner or normal change animation under the old block's
    /// parent, polling every 0.1 s until it stops. It then shows the new block and puts it into the
    /// list at roomIdx. BusyLandChangeCount is raised for the whole run and lowered one frame after
    /// the swap.
    /// </summary>
    private IEnumerator coChangeLand(int roomIdx, int newCityIdx, CBlock oldLand, CBlock newLand, bool isCornor, bool isMove = false)
    {
        BusyLandChangeCount++;

        oldLand.gameObject.SetActive(false);
        newLand.gameObject.SetActive(false);

        GameObject instance = null;
        if (isCornor)
        {
            string assetName = "ani_corner";
            string folder = Utility.CombinePath("block", assetName);
            instance = AssetBundleManagerExtensions.LoadAndInstantiate(folder, assetName, oldLand.transform.parent, true);
        }
        else
        {
            string assetName = "ani_normal";
            string folder = Utility.CombinePath("block", assetName);
            instance = AssetBundleManagerExtensions.LoadAndInstantiate(folder, assetName, oldLand.transform.parent, true);
        }
        instance.transform.localEulerAngles = Vector3.zero;
        Animation ani = instance.GetComponent<Animation>();
        while (ani.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(instance);

        newLand.gameObject.SetActive(true);

        // Destroy takes effect at the end of the frame, so oldLand can still be queried below for
        // its type and event object.
        Destroy(Lands[roomIdx].gameObject);

        Lands.RemoveAt(roomIdx);
        Lands.Insert(roomIdx, newLand);

        newLand.SnapIntoWorld(GetLandPivotByRoomId(AppMGR.Instance.SettingInfo.MapSize, roomIdx));



        if (oldLand.BlockType(Global.BLOCK_TYPE.OLYMPICS) || oldLand.BlockType(Global.BLOCK_TYPE.CONQUER))
        {
            if (oldLand.BlockEventObject != null)
                oldLand.BlockEventObject.DespawnEventObject();
        }

        if (isMove)
        {
            #region MOVE BLOCK
            // 건물 애니
            CResBlockModelInfo resBlockModel = TableMGR.Instance.GetResBlockModelbyBlockIdx(newCityIdx);
            if (resBlockModel != null && resBlockModel.BlockObject > -1)
            {
                EventMGR.Instance.CreateObjectAni(oldLand.GetBaseInfo().Type, resBlockModel.BlockObject, newLand);
            }


            // 이동의 아이콘
            newLand.CreateMoveTag(newCityIdx);
            #endregion

        }

        yield return null;
        BusyLandChangeCount--;
    }



    
    /// <summary>
    /// Makes every block except the START block selectable.
    /// </summary>
    public void SetAvailableLandsToSelectInPvp()
    {
        List<CBlock> lands = LandMGR.Instance.Lands.FindAll
            (_item => false == _item.BlockType(Global.BLOCK_TYPE.START));

        SetAvailableLandsToSelect(lands);
    }

    /// <summary>
    /// 페널티로 인한 주사위 다시 굴리기 기능.
    /// </summary>
    /// <param name="landDatas"></param>
    public void SetAvailableLandsToSelectInPvp(List<ResponseSelectTarget.SelectData> landDatas)
    {
        // Replaces the selection with the blocks at the LandId board coordinates from the response
        // data; null clears it, and ids with no block are skipped.
        AvailableLands = null;
        if (landDatas == null)
            return;

        AvailableLands = new List<CBlock>();

        for (int i = 0; i < landDatas.Count; ++i)
        {
            ResponseSelectTarget.SelectData _data = landDatas[i];
            CBlock block = GetLandByBoardCoord(_data.LandId);
            if (block != null)
            {
                AvailableLands.Add(block);
            }
        }
    }
      
    public List<CBlock> GetAvailableLandsForPvp()
    {
        return AvailableLands;
    }

    
    /// <summary>
    /// Finds a block by slot id without wrapping, so ids below 0 or past the last slot return null.
    /// </summary>
    public CBlock GetLnadbyRoomIdx(int _roomIdx)
    {
        return Lands.Find(_item => _item.GetSlotId() == _roomIdx);
    }

    /// <summary>
    /// 놀이터
    /// n칸 내에 자신이 가지고 있는 도시의 수
    /// </summary>
    public int GetTrapPushPullCur(CPlayer _p, CBlock _land)
    {
        // Counts the lands owned by _p within GetTrapPushPullMax slots on each side of _land,
        // without wrapping, and caps the total at that range. With a range of 4 and five owned
        // lands around, the result is 4.
        int tCount = 0;
        int slot = GetTrapPushPullMax();
        for (int i = 1; i <= slot; ++i)
        {
            CBlock getLand = GetLnadbyRoomIdx(_land.GetSlotId() + i);
            if (getLand != null && getLand.Owner == _p)
            {
                tCount++;
            }
            getLand = GetLnadbyRoomIdx(_land.GetSlotId() - i);
            if (getLand != null && getLand.Owner == _p)
            {
                tCount++;
            }
        }

        if (tCount > slot)
        {
            tCount = slot;
        }

        return tCount;
    }

    /// <summary>
    /// Collects the lands up to _cnt slots on each side, alternating forward and backward, nearest
    /// first; slots off the board are skipped.
    /// </summary>
    public List<CBlock> GetTrapPushPullLands(CBlock _land, int _cnt)
    {
        List<CBlock> result = new List<CBlock>();
        for (int i = 1; i <= _cnt; ++i)
        {
            CBlock getLand = GetLnadbyRoomIdx(_land.GetSlotId() + i);
            if (getLand != null)
            {
                result.Add(getLand);
            }
            getLand = GetLnadbyRoomIdx(_land.GetSlotId() - i);
            if (getLand != null)
            {
                result.Add(getLand);
            }
        }
        return result;
    }

    int m_nTrapPushPullMax = 0;
    /// <summary>
    /// Caches the first TRAP block's slot id minus one, so a trap on slot 5 gives 4. The scan
    /// repeats while the value is 0 or less, and Reset does not clear the cache.
    /// </summary>
    public int GetTrapPushPullMax()
    {
        if (m_nTrapPushPullMax <= 0)
        {
            foreach (CBlock land in Lands)
            {
                if (land.BlockType(Global.BLOCK_TYPE.TRAP))
                {
                    m_nTrapPushPullMax = land.GetSlotId() - 1;
                    break;
                }
            }
        }

        return m_nTrapPushPullMax;
    }


    /// <summary>
    /// 다이스 강탈 지역
    /// </summary>
    public CBlock GetDiceChaosLand()
    {
        // Returns the first DICECHAOS block, or null.
        return Lands.Find(_item => _item.BlockType(Global.BLOCK_TYPE.DICECHAOS) == true);
    }


    /// <summary>
    /// 일치 색상을 모두 가지고 있는지 여부
    /// 모두 없으면 true
    /// 한개라도 없으면 false
    /// </summary>
    public bool IsColorMonopoly(CPlayer _p, int _color)
    {
        // True when every land of the color is owned by _p, and also when no land has that color.
        bool isAllNull = true;
        foreach (CBlock d in Lands)
        {
            if (d.GetSlotColor() == _color)
            {
                CPlayer owner = d.Owner;
                if (owner == null || owner != _p)
                {
                    isAllNull = false;
                    break;
                }
            }
        }

        return isAllNull;
    }

    /// <summary>
    /// 관광지를 모두 가지고 있는지 여부
    /// 모두 없으면 true
    /// 한개라도 없으면 false
    /// </summary>
    public bool IsTourBlockMonopoly(CPlayer _p)
    {
        // Applies the same test over TOUR blocks.
        bool isAllNull = true;
        foreach (CBlock d in Lands)
        {
            if (d.BlockType(Global.BLOCK_TYPE.TOUR))
            {
                CPlayer owner = d.Owner;
                if (owner == null || owner != _p)
                {
                    isAllNull = false;
                    break;
                }
            }
        }

        return isAllNull;
    }

    /// <summary>
    /// 소유자 없는 건설 가능한 도시를 모두 구입
    /// </summary>
    public void TourBlockMonopoly(CPlayer _p)
    {
        // Buys, through RequestToBuy with 0, every unowned land that IsConstructureble reports for
        // _p.
        foreach (CBlock d in Lands)
        {
            CPlayer owner = d.Owner;
            if (owner == null && d.IsConstructureble(_p))
                d.RequestToBuy(_p, 0);
        }
    }

    /// <summary>
    /// 관광지 버프 표시
    /// </summary>
    public void ShowTourBuffToTgtBlocks(CBlock tourBlock)
    {
        // Covers the tour block's corner, skipping special blocks. Lands with the same owner as
        // the tour block get the buff effect, and the rest lose it.
        List<CBlock> tgtBlocks = SingletonGO<LandMGR>.Instance.GetLandsByCornerAll(tourBlock.m_CornerIndex);
        CPlayer ownerTour = tourBlock.Owner;

        for (int j = 0; j < tgtBlocks.Count; j++)
        {
            CBlock block = tgtBlocks[j];
            if (block.BlockType(Global.BLOCK_TYPE.TOUR) == true || block.BlockType(5) == true
                || block.BlockType(Global.BLOCK_TYPE.ISLAND) == true || block.BlockType(Global.BLOCK_TYPE.START) == true
                || block.BlockType(6) == true)
            {
                continue;
            }

            if (block.Owner == ownerTour) block.CreateTourBuffEffect();
            else block.DeleteTourBuffEffect();
        }
    }

    /// <summary>
    /// Special blocks are left alone, and a corner whose tour block has no owner ends without
    /// changes. Otherwise the buff follows the tour block's owner: in team PvP, lands of a player
    /// with a positive team value match by team, and all others match by owner.
    /// </summary>
    public void ShowTourBuffFx(CBlock block)
    {
        if (block.BlockType(Global.BLOCK_TYPE.TOUR) == true || block.BlockType(5) == true
         || block.BlockType(Global.BLOCK_TYPE.ISLAND) == true || block.BlockType(Global.BLOCK_TYPE.START) == true
         || block.BlockType(6) == true)
        {
            return;
        }

        List<CBlock> corners = SingletonGO<LandMGR>.Instance.GetLandsByCornerAll(block.m_CornerIndex);
        CBlock blockTour = corners.Find(_Base => _Base.BlockType(Global.BLOCK_TYPE.TOUR) == true);
        if (blockTour == null || blockTour.Owner == null)
            return;

        CPlayer owner = block.Owner;
        bool isCreateTourBuff = false;
        if (SingletonGO<TeamMGR>.Instance.isTeamPVP && owner != null && owner.TeamValue > 0)
        {
            isCreateTourBuff = block.Owner.TeamValue == blockTour.Owner.TeamValue;
        }
        else
        {
            isCreateTourBuff = block.Owner == blockTour.Owner;
        }

        if (isCreateTourBuff) block.CreateTourBuffEffect();
        else block.DeleteTourBuffEffect();
    }


    /// <summary>
    /// Does nothing while the always-show setting is on. Showing marks ownable lands owned by other
    /// players, by default the 12 lands ahead of p, and hiding clears every land.
    /// </summary>
    public void ShowTollfeeInBlock(bool bShow, CPlayer p = null, List<CBlock> destLands = null)
    {
        if (bAlwaysShowTollfee)
            return;

        if (bShow)
        {
            if (destLands == null)
            {
                CBlock curBlock = GetLandByPlayerLocatedOn(p);
                destLands = GetLandsBetween(curBlock, 12, true);
            }

            for (int i = 0; i < destLands.Count; ++i)
            {
                CPlayer owner = destLands[i].Owner;

                if (destLands[i].IsOwnable && owner != null && destLands[i].Owner != p)
                {
                    destLands[i].ShowTollfeeInBlock(true);
                }
            }
        }
        else
        {
            if (Lands == null)
                return;

            for (int i = 0; i < Lands.Count; ++i)
            {
                Lands[i].ShowTollfeeInBlock(false);
            }
        }
    }

    /// <summary>
    /// Stores the choice in UserAccount and in bAlwaysShowTollfee; while it is on,
    /// ShowTollfeeInBlock ignores its calls.
    /// </summary>
    public void ShowTollfeeAll(bool bShow)
    {
        if (Lands == null)
            return;

        SingletonGO<UserAccount>.Instance.ShowTollFee = bShow;
        bAlwaysShowTollfee = bShow;

        for (int i = 0; i < Lands.Count; ++i)
        {
            if(Lands[i] != null)
                Lands[i].ShowTollfeeInBlock(bShow);
        }
    }


    public static CBlock StartBlock = null;

    /// <summary>
    /// Set while a land selection is active: SetForSelect raises it, and SetForSelectEnd and
    /// coHoldBlockTouch clear it.
    /// </summary>
    public bool bLandSelect;
    public bool bAlwaysShowTollfee;
}
