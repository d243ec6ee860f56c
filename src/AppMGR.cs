using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;
using UnityHelper.Network;
using UnityEngine.Events;
using ClientGlobal = dalmeTra.BlueMarbleM.Client.Global;

public sealed class AppMGR : SingletonGO<AppMGR>
{
    /// <summary>
    /// Handle of the running WaitMatching timeout. Every path that starts a new attempt stops the
    /// old one first, and ReceiveReadyToGo or a matching failure stops it and sets it to null.
    /// </summary>
    private IEnumerator waitMatchingCoroutine;
    private int currentMapIdx;
    /// <summary>
    /// Board size sent in the join-lobby and join-game requests. OnGameStart overwrites this
    /// default with its own argument, which also defaults to 0.
    /// </summary>
    private int boardSize = 9;
    /// <summary>
    /// Player count sent with the join requests. ReceiveGameUserInfo keeps it only when it is 2 to
    /// 4. Otherwise it takes the number of users the server reports, so the start value 99 or the
    /// OnGameStart default 0 is replaced by, for example, 3 when three users arrive.
    /// </summary>
    private int userCount = 99;
    /// <summary>
    /// -1 means no challenge. The value is sent in the join requests, and the spectator join sends
    /// it only in Challenge mode.
    /// </summary>
    private int challengeIdx = -1;
    private int challengekindIdx = -1;
    /// <summary>
    /// Maps a hero model name to the number of pooled instances to create. ReceiveReadyToGo or
    /// ActionReplay fills it, and PreloadResource reads it and then clears it.
    /// </summary>
    private Dictionary<string, int> heroPreloadDict = new Dictionary<string, int>();
    private List<int> startItem = new List<int>();
    /// <summary>
    /// Rebuilt from each GAME_USER_INFO packet. PlayerInfos is pointed at this same list instance
    /// once the game is ready, and UpdatePlayerInfo edits its entries in place.
    /// </summary>
    private List<CNetPlayerInfo> playerList = new List<CNetPlayerInfo>();
    public UserPvpInfo PvpInfo = new UserPvpInfo();

    public int CurStageIdx = -1;
    /// <summary>
    /// Backing value for stageStar_lastTime. It starts at -1, so in ReStartGame any StarCount of 0
    /// or more replaces it.
    /// </summary>
    private int star = -1;
    public List<int> chpterStarList = new List<int>();
    public bool AutoSwitch = true;

    /// <summary>
    /// Last ready-to-go packet, either live from the game server or rebuilt from replay data.
    /// Settings, mode, team flag and the hero list are read from it.
    /// </summary>
    public ResponseReadyToGo ResponseReadyToGo;
    public ResponseGameRoomInfo ResponseGameRoomInfo;
    /// <summary>
    /// All three callbacks are one-shot. Whichever handler invokes one sets it to null right after,
    /// so a caller must assign it again before each attempt.
    /// </summary>
    public UnityAction OnMatchingFailedCallback { get; set; }
    public UnityAction OnCancelCallback { get; set; }
    public UnityAction OnResponseFailCallback { get; set; }

    public GameController.GameMode GameMode { get; set; }

    /// <summary>
    /// Set from Config.ratio each time a scene loads and read back through GetUIScaleMode.
    /// </summary>
    [SerializeField]
    private UIScaleMode m_ScaleMode;
    /// <summary>
    /// Raised by SetUIScaleMode after the UI root has been updated, with the mode just applied.
    /// </summary>
    public Action<UIScaleMode> OnUIScaleChanged;

    public enum UIScaleMode
    {
        Fill,
        FitAspectRatio,
    }

    public enum eAuthRelationship
    {
        Google,
    }

    public UnityAction OnLoadAction;
    public bool EnterLobby { get; set; }
    public bool IsReconnect { get; set; }
    public bool bNetUserDetermined;
    public bool nNoSalary;
    public bool UseSpaceTrip;
    public int PvPSelectEventIdx;
    public int PvPSelectEventType;
    public int LastChpterIdx;
    public int LastStageNum;
    public int RewardCount;
    public int StarCount;
    public bool needSelect;

    /// <summary>
    /// True only for the Korea service target. Every other target gets false.
    /// </summary>
    public bool IsPlayMovieOnLoading
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Korea:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Read-only view of the challenge index that was last set by OnGameStart or
    /// StartJoinGameAsSpector.
    /// </summary>
    public int ChallengeIdx
    {
        get { return this.challengeIdx; }
    }

    public int CurrentMapIdx
    {
        get { return currentMapIdx; }
        set { currentMapIdx = value; }
    }

    /// <summary>
    /// Stage description for the current game. OnGameStart sets it, and a replay sets it only for
    /// Story mode (null otherwise). Its StageIDX goes into the join-game packet, and it is 0 when
    /// ModeInfo is null.
    /// </summary>
    public CGameModeInfoBase ModeInfo { get; private set; }

    /// <summary>
    /// Set to true by the matching-fail handlers, and back to false on join-lobby, rematch accept,
    /// team accept and spectator start. ReceiveJoinGame drops a join while it is true, and
    /// OnClickConnectCancel uses it to choose between closing sockets and sending leave requests.
    /// </summary>
    public bool MatchingCancled { get; private set; }

    public int stageStar_lastTime
    {
        get { return star; }
        set { star = value; }
    }

    /// <summary>
    /// Set by OnClickConnectCancel. A ready-to-go packet that arrives while it is true is ignored,
    /// so a late server answer does not start a game the user backed out of.
    /// </summary>
    public bool IngameCanceled { get; set; }

    /// <summary>
    /// AIMode comes from OnGameStart and is reset to 0 for spectators, so any positive value counts
    /// as simulation.
    /// </summary>
    public bool IsSimulationMode
    {
        get { return AIMode > 0; }
    }

    /// <summary>
    /// Only the Global and Thailand targets enable text chat. Korea, both China targets and any
    /// unlisted target get false.
    /// </summary>
    public bool UseTextChat
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Global:
                    return true;
                case AppSettings.eServiceTarget.Korea:
                    return false;
                case AppSettings.eServiceTarget.Thailand:
                    return true;
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    return false;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Same split as text chat: Global and Thailand on, everything else off.
    /// </summary>
    public bool UseVoiceChat
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Global:
                    return true;
                case AppSettings.eServiceTarget.Korea:
                    return false;
                case AppSettings.eServiceTarget.Thailand:
                    return true;
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    return false;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Ads are possible only for the Global, Korea and Thailand targets, and among those only when
    /// the current build's market is one of the two store kinds checked. Other targets always get
    /// false.
    /// </summary>
    public bool UseInAppAdvertisement
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Global:
                case AppSettings.eServiceTarget.Korea:
                case AppSettings.eServiceTarget.Thailand:
                    return AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.GooglePlayStore
                        || AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.Appstore;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Enabled for every target except the two China targets.
    /// </summary>
    public bool UseCollaborationSystem
    {
        get
        {
            return AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.China_Licensed
                && AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.China_NoLicensed;
        }
    }

    /// <summary>
    /// Thailand uses ArenaGrade and every other target uses TodaysMap. This choice also decides
    /// which loading screen PvP uses, through UseTodaysMapSystem.
    /// </summary>
    public ClientGlobal.ePvPStageConfiguration PvPStageConfiguration
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Thailand:
                    return ClientGlobal.ePvPStageConfiguration.ArenaGrade;
                default:
                    return ClientGlobal.ePvPStageConfiguration.TodaysMap;
            }
        }
    }

    /// <summary>
    /// False only for Thailand, following PvPStageConfiguration. When true and the mode is PvP, the
    /// loading coroutines drive UISceneLoadingTodaysMap instead of UISceneLoading.
    /// </summary>
    public bool UseTodaysMapSystem
    {
        get { return PvPStageConfiguration == ClientGlobal.ePvPStageConfiguration.TodaysMap; }
    }

    public bool UseCostumeSkillSystem
    {
        get { return AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Thailand; }
    }

    public bool UseRentalItemShop
    {
        get { return AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Korea; }
    }

    public bool UseHeroPieceShop
    {
        get { return AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea; }
    }

    public bool UseDiceDangerSystem
    {
        get { return AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand; }
    }

    /// <summary>
    /// Korea is the only target with the in-game tutorial off. The China cases return the same
    /// value as the default.
    /// </summary>
    public bool UseInGameTutorial
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Korea:
                    return false;
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    return true;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// True only for the two China targets.
    /// </summary>
    public bool UseInGameTutorialToChina
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Global shows the banner only when the current language enum value is 0. Korea, Thailand and
    /// both China targets always show it, and unlisted targets never do.
    /// </summary>
    public bool UseLobbyBanner
    {
        get
        {
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.Global:
                    return (int)AppSettings.Instance.CurrentLanguage == 0;
                case AppSettings.eServiceTarget.Korea:
                    return true;
                case AppSettings.eServiceTarget.Thailand:
                    return true;
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Clears the per-session flags. chapterId is given the same chapter key that RequestJoinLobby
    /// and RequestJoinGame send.
    /// </summary>
    private void Awake()
    {
        IngameCanceled = false;
        EnterLobby = false;
        IsReconnect = false;
        chpterStarList = new List<int>();
        PvpInfo.chapterId = "CHAPTER_WORLDHERO";
    }

    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so a disabled instance receives no
    /// scene-load callbacks.
    /// </summary>
    private void OnEnable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += this.SceneLoadedCallBack;
    }

    void OnDisable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= this.SceneLoadedCallBack;
    }

    /// <summary>
    /// Each newly loaded scene brings its own tagged UIRoot, so the scale mode is reapplied here.
    /// Config.ratio 1 selects Fill, and any other value, such as 2, selects FitAspectRatio.
    /// </summary>
    private void SceneLoadedCallBack(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
    {
        int ratio = Config.ratio;

        m_ScaleMode = ratio == 1 ? UIScaleMode.Fill : UIScaleMode.FitAspectRatio;

        SetUIScaleMode(m_ScaleMode);
    }

    public UIScaleMode GetUIScaleMode()
    {
        return m_ScaleMode;
    }

    /// <summary>
    /// Finds the UIRoot by tag. Fill fits height only, while FitAspectRatio fits both width and
    /// height. When there is no tagged object or no UIRoot component, the root is skipped, but
    /// listeners and PersistentUI are still told the new mode.
    /// </summary>
    public void SetUIScaleMode(UIScaleMode scaleMode)
    {
        m_ScaleMode = scaleMode;

        if (m_ScaleMode == UIScaleMode.Fill)
        {
            GameObject uiRootObj = GameObject.FindGameObjectWithTag("UIRoot");

            if (uiRootObj != null)
            {
                UIRoot uiRoot = uiRootObj.GetComponent<UIRoot>();

                if (uiRoot != null)
                {
                    uiRoot.fitWidth = false;
                    uiRoot.fitHeight = true;
                    uiRoot.UpdateScaleMode(m_ScaleMode);
                }
            }
        }
        else if (m_ScaleMode == UIScaleMode.FitAspectRatio)
        {
            GameObject uiRootObj = GameObject.FindGameObjectWithTag("UIRoot");

            if (uiRootObj != null)
            {
                UIRoot uiRoot = uiRootObj.GetComponent<UIRoot>();

                if (uiRoot != null)
                {
                    uiRoot.fitWidth = true;
                    uiRoot.fitHeight = true;
                    uiRoot.UpdateScaleMode(m_ScaleMode);
                }
            }
        }

        if (OnUIScaleChanged != null)
        {
            OnUIScaleChanged(m_ScaleMode);
        }

        MonoSingleton<PersistentUI>.Instance.UpdateScaleMode(m_ScaleMode);
    }

    public CSettingInfo SettingInfo
    { get; set; }

    public List<CNetPlayerInfo> PlayerInfos
    { get; set; }
 
    /// <summary>
    /// Linear search that skips null entries and returns the first entry whose UserId matches. It
    /// returns null when PlayerInfos is unset or no entry matches.
    /// </summary>
    public CNetPlayerInfo GetNetPlayerInfoById(long id)
    {
        if (this.PlayerInfos == null)
        {
            return null;
        }
        else
        {
            for (int i = 0; i < this.PlayerInfos.Count; i++)
            {
                CNetPlayerInfo info = this.PlayerInfos[i];

                if (info == null)
                {
                    continue;
                }

                if (info.UserId == id)
                {
                    return info;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// With no settings loaded, takeover counts as available. Otherwise any TakeoverType of 0 or
    /// more allows it, so -1 returns false and 0 returns true.
    /// </summary>
    public bool IsTakeOverAvailable()
    {
        if (this.SettingInfo == null)
        {
            return true;
        }

        return this.SettingInfo.TakeoverType > -1 ? true : false;
    }

    /// <summary>
    /// Wraps the given debtor and creditor lists into a multi bond with the caller's pay type and
    /// passes it on for the effect.
    /// </summary>
    public void RequestToMakeBond(List<CBond.stBond> deptor, List<CBond.stBond> creditor, int payType,
        bool _bNeedEffect)
    {
        CBond pBond = CBond.Create<CBondOfMulti>(deptor, creditor, payType);
        this.RequestToMakeBondMulti(pBond, _bNeedEffect);
    }

    /// <summary>
    /// Does nothing once the game has ended. Otherwise it plays the money sound and starts the move
    /// animation, but only when an effect is requested, the bond exists and its Dept is not zero.
    /// Nothing else is done with the bond here.
    /// </summary>
    public void RequestToMakeBondMulti(CBond bond, bool needEffect)
    {
        if (GameController.Instance.IsGameEnd)
        {
            return;
        }

        if (bond != null && needEffect && bond.Dept != 0)
        {
            MonoSingleton<SoundManager>.Instance.PlaySound("MONEY_GET", SoundInfoData.SoundType.FX);

            this.MoneyMoveAction(bond);
        }

    }

    /// <summary>
    /// Pool of MoneyAction objects reused across transfers. It grows only when every entry is busy,
    /// and BeforExitGameScene resets and empties it.
    /// </summary>
    List<MoneyAction> moneyActionList = new List<MoneyAction>();
    /// <summary>
    /// Reuses the first idle MoneyAction and appends a new one only when none is idle, so the list
    /// length ends up at the largest number of transfers that ran at once.
    /// </summary>
    private void MoneyMoveAction(CBond bond)
    {
        MoneyAction pAction = null;

        for (int i = 0; i < this.moneyActionList.Count; ++i)
        {
            if (this.moneyActionList[i].IsEmpty)
            {
                pAction = this.moneyActionList[i];
                break;
            }
        }

        if (pAction == null)
        {
            pAction = new MoneyAction();
            this.moneyActionList.Add(pAction);
        }

        pAction.Set(bond);
    }

    /// <summary>
    /// Coroutine for a whole transfer. It gathers source and target points, flies coins from each
    /// source to the board center in turn, and for capital type 1 flies them out again to the
    /// creditors. It then recycles whatever is left at the center.
    /// </summary>
    private IEnumerator MoveMoney(CBond bond)
    {
        List<Vector3> start = new List<Vector3>();
        List<Vector3> dest = new List<Vector3>();
        List<CBond.stBond> stDeptor = bond.stDeptorList;
        List<CBond.stBond> stCreaditor = bond.stCreaditorList;
        float delay = 0.2f;
        long TotalMoneyCnt = 0;
        bool checkBank = false;
        Vector3 tempBankPos = Vector3.up * 30;
        // Tweens on leftovers from an earlier transfer are killed before their objects go back to
        // the pool, so no old move keeps driving a recycled object.
        for (int i = 0; i < CenterMoneyList.Count;++i)
		{
            GameObject target = CenterMoneyList[i];
            if (DOTween.IsTweening(target))
            {
                DOTween.Kill(target);
            }
            CenterMoneyList[i].Recycle();
        }
        CenterMoneyList.Clear();
        // With no debtors at all, the bank point is the only source.
        if (stDeptor == null || stDeptor.Count == 0)
        {
            start.Add(tempBankPos);
        }
        else
        {
            foreach (CBond.stBond deptor in stDeptor)
            {
                // A debtor with a player contributes a start point only when that player has a
                // HUD. A debtor without a player contributes the bank point.
                if (deptor.player != null)
                {
                    if (deptor.player.HudInstance != null)
                    {
                        string name = deptor.player.HudInstance.transform.parent.name;
                        Vector3 pos = LandMGR.Instance.GetMoneyMoveTrByPlayerOrderPosition(deptor.player);
                        // Start points are raised to height 1 so the coins travel just above the
                        // board.
                        pos.y = 1f;
                        start.Add(pos);
                    }
                }
                else
                {
                    start.Add(tempBankPos);
                }
            }
        }

        if (stCreaditor == null || stCreaditor.Count == 0)
        {
            dest.Add(tempBankPos);
        }
        else
        {
            foreach (CBond.stBond creaditor in stCreaditor)
            {
                if (creaditor.player != null)
                {
                    if (creaditor.player.HudInstance != null)
                    {
                        string name = creaditor.player.HudInstance.transform.parent.name;
                        Vector3 pos = LandMGR.Instance.GetMoneyMoveTrByPlayerOrderPosition(creaditor.player);
                        pos.y = 1f;
                        dest.Add(pos);
                    }
                }
                else
                {
                    dest.Add(tempBankPos);
                }
            }
        }
               
        for (int i = 0; i < start.Count; i++)
        {
            // The number of coins per debtor comes from the count table, keyed by that debtor's
            // amount.
            int moneyCnt = SingletonGO<TableMGR>.Instance.MoneyMoveCountInfoData.GetCount(stDeptor[i].dept);
            for (int j = 0; j < moneyCnt; j++)
            {
                // TotalMoneyCnt gives each coin its own center slot index in spawn order, and
                // coins leave 0.05 s apart with a 0.5 s pause between debtors.
                StartCoroutine(coMoveMoneyToCenter(start[i], (int)TotalMoneyCnt, checkBank));
                TotalMoneyCnt++;
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(0.5f);
        }

        for (int i = 0; i < dest.Count; i++)
        {
            int idx = i;
            if (idx >= start.Count)
            {
                idx = start.Count - 1;
            }
            // Coins move on to creditors only for capital type 1. For any other type they stay at
            // the center until the final cleanup.
            if (AppMGR.Instance.SettingInfo.CapitalType == 1)
            {
                int moneyCnt = SingletonGO<TableMGR>.Instance.MoneyMoveCountInfoData.GetCount(stCreaditor[i].dept);
                for (int j = 0; j < moneyCnt; j++)
                {
                    // The counter is decremented before use, so coins leave the center last-in
                    // first-out. After spawning three coins (slots 0 to 2) the counter is 3, so
                    // the first coin sent out is slot 2.
                    TotalMoneyCnt--;

                    StartCoroutine(coMoveMoneyFromCenter((int)TotalMoneyCnt, dest[i], checkBank));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        // Short pause so the last outgoing tweens can play before the cleanup below.
        yield return new WaitForSeconds(delay);

        // Final sweep: running tweens are killed first, then every coin still at the center is
        // recycled and the list is emptied for the next transfer.
        for (int i = 0; i < CenterMoneyList.Count; ++i)
        {
            GameObject target = CenterMoneyList[i];
            if (DOTween.IsTweening(target))
            {
                DOTween.Kill(target);
            }
            CenterMoneyList[i].Recycle();
        }
        CenterMoneyList.Clear();

        yield return null;
    }

    /// <summary>
    /// Coins currently parked at the center, in spawn order. Outgoing moves take their index from
    /// this list.
    /// </summary>
    private List<GameObject> CenterMoneyList = new List<GameObject>();
    /// <summary>
    /// Spawns one coin from the pool and tweens it from the start point to its center slot.
    /// bCheckBank hides the coin and makes the move take zero time, and otherwise the move lasts
    /// 0.3 s.
    /// </summary>
    private IEnumerator coMoveMoneyToCenter(Vector3 start, int index, bool bCheckBank)
    {
        bool IsCapatalMoney = AppMGR.Instance.SettingInfo.CapitalType == 1 ? true : false;
        Vector3 targetPosition = Vector3.zero;

        // Capital type 1 asks the board for a computed center position by index. Other types use a
        // slot transform and fall back to the origin when that slot does not exist.
        if (AppMGR.Instance.SettingInfo.CapitalType == 1)
        {
            targetPosition = LandMGR.Instance.GetCenterPosition(index);
        }
        else
        {
            Transform trPos = LandMGR.Instance.GetMoneyCenterTrByIdx(index, IsCapatalMoney);
            if( trPos != null)
            {
                targetPosition = trPos.position;
            }
        }

        GameObject instance = null;
        if (AppMGR.Instance.SettingInfo.CapitalType == 1)
        {
            string ffCenteringPrefabName = "ingame_money3d";
            string ffCenteringPath = Utility.CombinePath("effect", ffCenteringPrefabName);
            instance = PoolManager.Spawn(ffCenteringPath, ffCenteringPrefabName, null, true);
        }
        else
        {
            string ffCenteringPrefabName = "money_soldiers";
            string ffCenteringPath = Utility.CombinePath("effect", ffCenteringPrefabName);
            instance = PoolManager.Spawn(ffCenteringPath, ffCenteringPrefabName, null, true);
        }

        // Picks the direction sprite for the flight before the coin appears. This only has an
        // effect for capital type 2.
        SetMoneySoliderActivePos(instance, start, targetPosition);

        CenterMoneyList.Add(instance);
        instance.SetActive(bCheckBank ? false : true);
        instance.transform.position = start;
        instance.transform.localScale = Vector3.one;
        float time = bCheckBank ? 0f : .3f;
        // SetId(instance) ties the tween to the object, which lets DOTween.IsTweening and
        // Kill(target) in MoveMoney find it.
        instance.transform.DOMove(targetPosition, time)
                    .SetId(instance)
                    .SetEase(Ease.InOutQuart)
                    .OnComplete(() =>
                    {
                        instance.transform.localRotation = Quaternion.identity;
                        // On arrival the rotation is reset and the zero-delta sprite (child "0")
                        // is shown. A type 1 coin is then handed to its own recycle routine.
                        SetMoneySoliderActivePos(instance, Vector3.zero, Vector3.zero);

                        if (AppMGR.Instance.SettingInfo.CapitalType == 1)
                        {
                            IngameMoney3D pIngameMoney3D = instance.GetComponent<IngameMoney3D>();
                            if (pIngameMoney3D != null)
                            {
                                pIngameMoney3D.SetRecycle();
                            }
                        }
                    });

        yield return null;
    }

    /// <summary>
    /// Tweens the coin at a given center index to its destination over 0.5 s (no time when
    /// bCheckBank) and recycles it on arrival. An index beyond the list, or an empty list, ends the
    /// coroutine without moving anything.
    /// </summary>
    private IEnumerator coMoveMoneyFromCenter(int start, Vector3 dest, bool bCheckBank)
    {
        if (CenterMoneyList.Count == 0 || CenterMoneyList.Count <= start)
        {
            yield break;
        }

        GameObject money = CenterMoneyList[start];
        if(money == null)
        {
            yield break;
        }

        float time = bCheckBank ? 0f : 0.5f;
        // bCheckBank passes two zero vectors, which shows the neutral sprite. Otherwise the sprite
        // is chosen from the coin's current position toward the destination.
        SetMoneySoliderActivePos(money, bCheckBank?Vector3.zero:money.transform.position, bCheckBank?Vector3.zero:dest);
        money.transform.DOMove(dest, time)
			.SetEase(Ease.InOutQuart)
			.OnComplete(() =>
			{
				// The coin's entry is removed from the center list only when its tween completes,
				// not when the move starts.
				CenterMoneyList.RemoveAt(start);
				money.Recycle();
			});
		yield return null;
    }

    /// <summary>
    /// For capital type 2 only, hides the five child sprites named "0" to "4" and shows the one
    /// matching the direction of travel on the XZ plane. Example: start (5, y, 2) and dest (1, y,
    /// 4) give moveX 4 and moveY -2, so child "4" is shown.
    /// </summary>
    public void SetMoneySoliderActivePos(GameObject moneySoldier, Vector3 start, Vector3 dest)
    {
        if (AppMGR.Instance.SettingInfo.CapitalType == 2
            && moneySoldier != null )
        {
            float moveX = start.x - dest.x;
            // The board lies on the XZ plane, so the second axis compares z values even though the
            // variable is called moveY.
            float moveY = start.z - dest.z;

            for (int i = 0; i < 5; i++)
            {
                SpriteRenderer sprRend = ComUtils.GetComponentInChildren<SpriteRenderer>(moneySoldier, i.ToString(), false);
                if (sprRend != null)
                {
                    sprRend.gameObject.SetActive(false);

                    switch (i)
                    {
                        case 0:
                            {
                                // Child "0" appears only when both deltas are exactly zero. A move
                                // along a single axis, such as moveX 3 with moveY 0, matches no
                                // case and leaves all five sprites hidden.
                                if (moveX == 0 && moveY == 0)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case 1:
                            {
                                if (moveX > 0 && moveY > 0)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case 2:
                            {
                                if (moveX < 0 && moveY > 0)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case 3:
                            {
                                if (moveX < 0 && moveY < 0)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case 4:
                            {
                                if (moveX > 0 && moveY < 0)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same child sprites, chosen by player slot instead of direction: "1p" to "4p" show children 1
    /// to 4. Any other string leaves all five hidden, and capital types other than 2 change
    /// nothing.
    /// </summary>
    public void SetMoneySoliderActivePos(GameObject moneySoldier, string order)
    {
        if (AppMGR.Instance.SettingInfo.CapitalType == 2
            && moneySoldier != null)
        {
            for (int i = 0; i < 5; i++)
            {
                SpriteRenderer sprRend = ComUtils.GetComponentInChildren<SpriteRenderer>(moneySoldier, i.ToString(), false);
                if (sprRend != null)
                {
                    sprRend.gameObject.SetActive(false);

                    switch (order)
                    {
                        case "1p":
                            {
                                if (i == 1)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case "2p":
                            {
                                if (i == 2)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case "3p":
                            {
                                if (i == 3)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }

                            }
                            break;
                        case "4p":
                            {
                                if (i == 4)
                                {
                                    sprRend.gameObject.SetActive(true);
                                }
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scratch lists shared by the three single-bond helpers. ResetStBond empties them at the start
    /// of each call before the bond is built.
    /// </summary>
    private List<CBond.stBond> Deptors = new List<CBond.stBond>();
    private List<CBond.stBond> Creditors = new List<CBond.stBond>();

    private void ResetStBond()
    {
        Deptors.Clear();
        Creditors.Clear();
    }

    /// <summary>
    /// Bond where the player pays the bank. The creditor entry has a null player, which MoveMoney
    /// maps to the bank point above the board.
    /// </summary>
    public void RequestToMakeBondOfWhichCreditorIsBank(CPlayer _deptor, long _dept, bool _bNeedEffect)
    {
        ResetStBond();

        CBond.stBond tmp = new CBond.stBond();
        tmp.player = _deptor;
        tmp.dept = _dept;
        Deptors.Add( tmp );

        tmp = new CBond.stBond();
        tmp.player = null;
        tmp.dept = _dept;
        Creditors.Add(tmp);

        CBond pBond = CBond.Create<CBondOfMulti>(Deptors, Creditors, -1);
        this.RequestToMakeBondMulti( pBond, _bNeedEffect);
    }

    /// <summary>
    /// Bond where the bank pays the player. The debtor entry has the null player.
    /// </summary>
    public void RequestToMakeBondOfWhichDeptorIsBank(CPlayer _creditor, long _dept, bool _bNeedEffect)
    {
        ResetStBond();
        CBond.stBond tmp = new CBond.stBond();
        tmp.player = null;
        tmp.dept = _dept;
        Deptors.Add(tmp);

        tmp = new CBond.stBond();
        tmp.player = _creditor;
        tmp.dept = _dept;
        Creditors.Add(tmp);

        CBond pBond = CBond.Create<CBondOfMulti>(Deptors, Creditors, -1);
        this.RequestToMakeBondMulti( pBond, _bNeedEffect);
    }

    /// <summary>
    /// Player-to-player bond in which both entries carry the same amount, with pay type -1 like the
    /// bank variants.
    /// </summary>
    public void RequestToMakeBond(CPlayer _deptor, CPlayer _creditor, long _dept, bool _bNeedEffect)
    {
        ResetStBond();
        CBond.stBond tmp = new CBond.stBond();
        tmp.player = _deptor;
        tmp.dept = _dept;
        Deptors.Add(tmp);

        tmp = new CBond.stBond();
        tmp.player = _creditor;
        tmp.dept = _dept;
        Creditors.Add(tmp);

        CBond pBond = CBond.Create<CBondOfMulti>(Deptors, Creditors, -1);
        this.RequestToMakeBondMulti( pBond, _bNeedEffect);
    }

    /// <summary>
    /// True for as long as the controller reports the game has not ended.
    /// </summary>
    public bool IsInProgress
    {
        get { return (GameController.Instance.IsGameEnd == false) ? true : false; }
    }

    public int GetPlayerRank(CPlayer player)
    {
        return GameController.Instance.GetPlayerRank(player);
    }

    public void OnLoadChallengeScene()
    {
        LobbySceneController.Instance.OnClickChallenge();
    }

    /// <summary>
    /// Teardown shared by ExitGame, ReplayGame and the story restart path. A culling mask of 0
    /// stops the camera drawing anything during teardown, and timeScale is set back to 1 in case
    /// the game was slowed or paused. Pools created with PoolMode.Once, as PreloadResource does,
    /// are deleted here, while manual pools are only recycled.
    /// </summary>
    void BeforExitGameScene()
    {
        if (Camera.main != null)
        {
            Camera.main.cullingMask = 0;
        }

        Time.timeScale = 1f;

        if (this.moneyActionList != null)
        {
            for (int i = 0; i < this.moneyActionList.Count; ++i)
            {
                if (this.moneyActionList[i] != null)
                {
                    this.moneyActionList[i].Reset(true);
                }
            }
            this.moneyActionList.Clear();
        }

        if (SingletonGO<LandMGR>.Instance != null)
        {
            SingletonGO<LandMGR>.Instance.BeforExitGame();
        }
        PoolManager.RecycleAll(PoolManager.PoolMode.Manually);
        PoolManager.DeleteAll(PoolManager.PoolMode.Once);
        MonoSingleton<CoroutineManager>.Instance.StopAllCoroutines();
        MonoSingleton<SoundManager>.Instance.ReleaseAllSound();
    }

    /// <summary>
    /// Network resets and tween kills happen right away. Scene teardown waits for the 1-second fade
    /// so the screen is covered first. PvP with StageNum 0 or below returns to CharacterSelect, and
    /// every other case returns to the Lobby through the Loading scene.
    /// </summary>
    public void ExitGame()
    {
        if (Application.isEditor)
        {
            Debug.LogWarningFormat("<color=cyan>AppMGR ExitGame</color>");
        }

        MonoSingleton<SoundManager>.Instance.StopBgm();
        MonoSingleton<LobbyClient>.Instance.Reset();
        MonoSingleton<GameClient>.Instance.Reset();
        MonoSingleton<GameClient>.Instance.ResultGame(true);
        DOTween.KillAll();

        SingletonGO<ActionMGR>.Instance.OnExitGame();

        GameController.Instance.FadeIn(1,
            () =>
            {
                BeforExitGameScene();
                this.Release();
				if (GameMode == GameController.GameMode.Pvp && SingletonGO<AppMGR>.Instance.SettingInfo.StageNum <= 0)
				{
					StartCoroutine(LoadUIScene(UnityHelper.SceneManager.eSceneType.CharacterSelect));
				}
				else
				{
					StartCoroutine(LoadUIScene(UnityHelper.SceneManager.eSceneType.Lobby));
				}
            });
    }

    /// <summary>
    /// Same teardown as ExitGame but without a fade, followed by ActionReplay(true), which reloads
    /// InGame from the stored replay packets.
    /// </summary>
    public void ReplayGame()
    {
        MonoSingleton<LobbyClient>.Instance.Reset();
        MonoSingleton<GameClient>.Instance.Reset();
        MonoSingleton<GameClient>.Instance.ResultGame(true);

        DOTween.KillAll();

        SingletonGO<ActionMGR>.Instance.OnExitGame();
     
        this.BeforExitGameScene();
        this.Release();
        this.ActionReplay(true);
    }

    /// <summary>
    /// CharacterSelect is loaded straight from its scene bundle file with no change-scene overlay,
    /// and EnterLobby is set at once. Any other target waits 1.5 s in total, clears the mode when
    /// in replay mode, and then loads the Loading scene, not the requested scene itself.
    /// </summary>
    IEnumerator LoadUIScene(UnityHelper.SceneManager.eSceneType sceneType)
    {
        if (sceneType != UnityHelper.SceneManager.eSceneType.CharacterSelect)
        {
            UIChangeScene.Instance.Progress = 0;
            UIChangeScene.Instance.Open();
        }

        yield return new WaitForSeconds(1f);

        if (Application.isEditor)
        {
            Debug.LogWarningFormat("<color=cyan>AppMGR LoadScene ==> {0}</color>", sceneType);
        }

        if (sceneType == UnityHelper.SceneManager.eSceneType.CharacterSelect)
        {
            string scenePath = Utility.CombinePath("scene", "characterselect");
            AssetBundleManagerExtensions.LoadSceneAsyncFromFile(scenePath, "CharacterSelect", true);
            SingletonGO<AppMGR>.Instance.EnterLobby = true;
        }
        else
        {
            yield return new WaitForSeconds(0.5f);

            if (MonoSingleton<GameClient>.Instance.ReplayMode)
            {
                GameMode = GameController.GameMode.None;
            }

            MonoSingleton<UnityHelper.SceneManager>.Instance.LoadScene(UnityHelper.SceneManager.eSceneType.Loading, UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }

    /// <summary>
    /// Mirrors async load progress onto the change-scene overlay until the Lobby is loaded, then
    /// closes it after 0.5 s. OnLoadAction is run once and cleared, so a caller sets it again for
    /// each load.
    /// </summary>
    public IEnumerator LoadLobbyScene()
    {
        AsyncOperation operation = MonoSingleton<UnityHelper.SceneManager>.Instance.LoadSceneAsyncOperation(UnityHelper.SceneManager.eSceneType.Lobby, UnityEngine.SceneManagement.LoadSceneMode.Single, true);

        while (!operation.isDone)
        {
            UIChangeScene.Instance.Progress = operation.progress;
            yield return null;
        }

        UIChangeScene.Instance.Progress = 1;
        yield return new WaitForSeconds(0.5f);
        UIChangeScene.Instance.Close();

        EnterLobby = true;
        if (this.OnLoadAction != null)
        {
            this.OnLoadAction();
            this.OnLoadAction = null;
        }
    }

    /// <summary>
    /// Releases the managers that hold per-game state. It is called after BeforExitGameScene on the
    /// exit and replay paths.
    /// </summary>
    public void Release(bool _bReset = true)
    {
        SingletonGO<LandMGR>.Instance.Release();
        SingletonGO<ScriptMGR>.Instance.Reset();
        SingletonGO<DiceMGR>.Instance.Release();
        SingletonGO<EventMGR>.Instance.Release();
        SingletonGO<GuiMGR>.Instance.Reset(true);
    }

    public CSettingInfo GetSetting()
    {
        return SettingInfo;
    }

    /// <summary>
    /// False when there is no game controller or it has no auto button. Otherwise returns the on
    /// state of the UI_Auto on that button.
    /// </summary>
    public bool IsAutoPlay()
    {
        if (GameController.Instance == null)
        {
            return false;
        }

        GameObject obj = GameController.Instance.AutoButton;
        if (obj == null)
        {
            return false;
        }

        UI_Auto pAuto = obj.GetComponent<UI_Auto>();
        return pAuto.isOn;
    }



    /// <summary>
    /// Acts only when the requested state differs from the button's state. Passing result=true
    /// updates the button display without sending the auto-play packet.
    /// </summary>
    public void SetAutoPlayInVersusMode(bool isAuto, bool result=false)
    {
        GameObject obj = GameController.Instance.AutoButton;
        if (obj == null)
        {
            return;
        }

        UI_Auto pAuto = obj.GetComponent<UI_Auto>();

        if (pAuto.isOn != isAuto)
        {
            pAuto.ShowAutoMode(isAuto);
            if (result == false)
            {
                PacketSend.AutoPlay();
            }
        }
    }

    /// <summary>
    /// Hands the end-of-auto-play handler to the UI_Auto on the auto button. It is silently skipped
    /// when there is no button.
    /// </summary>
    public void SetEndAutoPlayDelegate(UI_Auto.evEndAutoPlay _ev)
    {
        GameObject obj = GameController.Instance.AutoButton;
        if (obj == null)
        {
            return;
        }

        UI_Auto pAuto = obj.GetComponent<UI_Auto>();
        pAuto.OnEndAutoPlay = _ev;
    }

    /// <summary>
    /// Instantiates the popup at center, forces its panel depth to 0, disables the PopupTimer
    /// component and turns on the in-game exit button. If the prefab or its PopupTimer is missing,
    /// it returns before any of this.
    /// </summary>
    public void ShowExitInVersusMode()
    {
        GameObject obj = ComUtils.AssetBundles.InstantiateGameUI("ui_bankrupt_lose", GameCommon.Anchor_Center);
        if (obj == null)
        {
            return;
        }

        PopupTimer pPopup = obj.GetComponent<PopupTimer>();
        if (pPopup == null)
        {
            return;
        }

        int nDepth = 0;
        UIPanel panel = pPopup.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = nDepth;
        }
        pPopup.enabled = false;

        GameController.Instance.ActiveExitButton(true);
    }

    /// <summary>
    /// Empty title or text falls back to string-table entries. Confirming the popup resets the
    /// lobby scene.
    /// </summary>
    public void RequestExitVersusMode(string title = "", string txt = "")
    {
		if (SingletonGO<AppMGR>.Instance && string.IsNullOrEmpty(title))
		{
			title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 697);
		}

		if(string.IsNullOrEmpty(txt))
        {
            txt = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 696); 
        }

        UI_CommonPopup.DelOk ok = () =>
        {
            LobbySceneController.Instance.resetScene();
        };

        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(title, txt, ok);
    }

    /// <summary>
    /// Rebuilds a game from stored replay packets by feeding them through the same handlers a live
    /// match uses: user info, room config, then ready-to-go. It does nothing when there is no
    /// replay packet or it holds no entries.
    /// </summary>
    public void ActionReplay(bool replay = false)
    {
        if (PacketEvent.ReplayPacket != null && PacketEvent.ReplayPacket.REPLAY.Count > 0)
        {
            MonoSingleton<GameClient>.Instance.ReplayMode = true;

            //플레이어 정보
            ReceiveGameUserInfo(PacketEvent.Create(PacketEvent.ReplayPacket.GetPacketData(ResponsePacketDefine.GAME_USER_INFO)));

            //게임룸 정보
            OnGameRoomConfigInfo(PacketEvent.Create(PacketEvent.ReplayPacket.GetPacketData(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO)));

			//패킷정보
			ResponseReadyToGo = ResponseGame.Create<ResponseReadyToGo>(PacketEvent.Create(PacketEvent.ReplayPacket.GetPacketData(ResponsePacketDefine.GAME_READY_TO_GO)));

            // When the ready packet carries no settings, they are looked up by its board file
            // name.
            SettingInfo = ResponseReadyToGo.GetSettingInfo();
            if (SettingInfo == null)
            {
                SettingInfo = SingletonGO<TableMGR>.Instance.SettingInfoData.FindFromKey(ResponseReadyToGo.BoardFile);
            }
            GameMode = ComUtils.ParseStringModeInfo(ResponseReadyToGo.GameMode);
            MonoSingleton<GameClient>.Instance.GameMode = GameMode;
            SingletonGO<UserAccount>.Instance.GameMode = GameMode;
            if (GameMode == GameController.GameMode.Story)
            {
                ModeInfo = SingletonGO<TableMGR>.Instance.StoryModeInfoData.FindFromStageIndex(ResponseReadyToGo.StageId);
            }
            else
            {
                ModeInfo = null;
            }
            SingletonGO<TeamMGR>.Instance.isTeamPVP = ResponseReadyToGo.PlayMode == 1 ? true : false;
            this.needSelect = ResponseReadyToGo.NeedSelectType > 0 ? true : false;

            // PlayerInfos becomes the list just filled by ReceiveGameUserInfo above.
            this.PlayerInfos = this.playerList;

            this.heroPreloadDict.Clear();
            if (this.ResponseReadyToGo.AddHeros != null)
            {
                for (int i = 0; i < this.ResponseReadyToGo.AddHeros.Count; i++)
                {
                    int heroIdx = this.ResponseReadyToGo.AddHeros[i].HeroIdx;
                    CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
                    CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
                    string heroModel = resCharHeroInfo.Model;
                    int count;

                    // Counts instances per model. Three added heroes where two share model A and
                    // one uses B give {A: 2, B: 1}, so PreloadResource pools two A instances and
                    // one B.
                    if (!this.heroPreloadDict.TryGetValue(heroModel, out count))
                    {
                        this.heroPreloadDict.Add(heroModel, 1);
                    }
                    else
                    {
                        this.heroPreloadDict[heroModel] = count + 1;
                    }
                }
            }

			// The replay flag makes LoadSceneIngame use the change-scene overlay instead of the
			// match loading screens.
			StartCoroutine(LoadSceneIngame(replay));
		}    
    }

    /// <summary>
    /// Entry point for a live match. It clears replay and rematch state and stores every parameter,
    /// and the defaults overwrite earlier values (boardSize 0, userCount 0, AIMode 0). A first PvP
    /// attempt that is not a reconnect has its start items checked by the web API before the lobby
    /// connect. All other cases connect at once.
    /// </summary>
    public void OnGameStart(GameController.GameMode gameMode, CGameModeInfoBase modeInfo, List<int> startItem, bool loading = true, int boardSize = 0, int userCount = 0, int challengeIdx = -1, int aIMode = 0, long aIId = 0, int challengekindidx = -1)
    {
        MonoSingleton<GameClient>.Instance.ReplayMode = false;
        IngameCanceled = false;

        RematchInfo = null;
        GameMode = gameMode;
        this.boardSize = boardSize;
        this.userCount = userCount;
        this.startItem = startItem;
        this.challengeIdx = challengeIdx;
        this.challengekindIdx = challengekindidx;
        ModeInfo = modeInfo;
        AIMode = aIMode;
        AIId = aIId;
        Rematch = 0;

        if(gameMode == GameController.GameMode.Pvp && !IsReconnect)
        {
            WebRequest.AbleStartItem(startItem, ResponseAbleStartItem);
        }
        else
        {
            RequestConnectLobby();
        }
    }

    /// <summary>
    /// A successful start-item check continues to the lobby connect. A failed one only fires the
    /// one-shot fail callback.
    /// </summary>
    void ResponseAbleStartItem(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            RequestConnectLobby();
        }
        else
        {
            if (OnResponseFailCallback != null)
            {
                OnResponseFailCallback();
            }

            this.OnResponseFailCallback = null;
        }
    }

    /// <summary>
    /// Backs out of matching and does nothing once the game is ready to go. It stops the timeout,
    /// drops the matching listeners and sets IngameCanceled. It then unwinds according to how far
    /// the attempt had got.
    /// </summary>
    public void OnClickConnectCancel()
    {
        if (MonoSingleton<GameClient>.Instance.ReadyToGo)
        {
            return;
        }

        if (GameMode == GameController.GameMode.Pvp && LobbyUI_AiRankingMenu.Instance != null)
        {
            LobbyUI_AiRankingMenu.Instance.SetActiveWaitPopup(false);
        }

        if (waitMatchingCoroutine != null)
        {
            StopCoroutine(waitMatchingCoroutine);
            waitMatchingCoroutine = null;
        }

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);

        IngameCanceled = true;

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PING, ReceivePing);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_USER_INFO, ReceiveGameUserInfo);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, ReceiveReadyToGo);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, OnGameRoomConfigInfo);

        // After a matching failure, the game socket is closed if it was entered, and the close
        // handler finishes the cancel. Otherwise the lobby side is wrapped up directly.
        if (MatchingCancled)
        {
            MonoSingleton<GameClient>.Instance.OnErrorEvent.RemoveAllListeners();

            if (MonoSingleton<GameClient>.Instance.IsEnterGame)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 674));
                MonoSingleton<GameClient>.Instance.OnCloseEvent.AddListener(OnGameServerClose);
                MonoSingleton<GameClient>.Instance.Close();
            }
            else
            {
                OnLobbyServerClose();
            }
        }
        else
        {
            // Still inside both lobby and game room: ask to leave the room first, and
            // ReceiveGameRoomOut closes the socket. Lobby only: send OUT_LOBBY. Neither: just
            // report the cancel.
            if (MonoSingleton<LobbyClient>.Instance.IsEnterJoin && MonoSingleton<GameClient>.Instance.IsEnterGame)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 675));
                MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
                PacketSend.GameRoomOut(this.GameMode.ToString().ToUpper());
            }
            else if (MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 635));
                MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.OUT_LOBBY, ReceiveOutLobby);
                UnityHelper.Network.PacketSend.OutLobby(MonoSingleton<LobbyClient>.Instance.SocketClient, RequestOutLobby.Create());
            }
            else
            {
                if (OnCancelCallback != null)
                {
                    OnCancelCallback();
                }

                this.OnCancelCallback = null;
            }
        }
    }

    /// <summary>
    /// Target of the error popups. A client still joined to the lobby leaves it through OUT_LOBBY.
    /// Otherwise the join flags are cleared and the waiting UI for the current mode is told the
    /// connection is gone.
    /// </summary>
    public void OnGameServerDissconnectFromLobby()
    {
        MonoSingleton<GameClient>.Instance.IsEnterGame = false;
        if (MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 635));
            MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.OUT_LOBBY, ReceiveOutLobby);
            UnityHelper.Network.PacketSend.OutLobby(MonoSingleton<LobbyClient>.Instance.SocketClient, RequestOutLobby.Create());
        }
        else
        {
            MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
            MonoSingleton<GameClient>.Instance.IsEnterGame = false;

            switch (GameMode)
            {
                case GameController.GameMode.Pvp:
                    {
                        if (LobbyUI_AiRankingMenu.Instance != null)
                        {
                            LobbyUI_AiRankingMenu.Instance.SetActiveWaitPopup(false);
                        }
                    }
                    break;

                case GameController.GameMode.Challenge:
                    {
                        if (LobbyUI_ChallengeStart.Instance != null)
                        {
                            LobbyUI_ChallengeStart.Instance.Disconnect();
                        }
                    }
                    break;

                case GameController.GameMode.Story:
                    {
                        MainUI_Story mainStoryUI = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(MainUI_Story)) as MainUI_Story;
                        if (mainStoryUI != null)
                        {
                            mainStoryUI.OnGameConnect(false);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Runs after the server confirms leaving the room. The error listeners are cleared so the
    /// coming close is not reported as an error, and OnGameServerClose finishes the cancel.
    /// </summary>
    void ReceiveGameRoomOut(PacketEvent packetEvent)
    {
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
        MonoSingleton<GameClient>.Instance.OnErrorEvent.RemoveAllListeners();

        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 674));
        MonoSingleton<GameClient>.Instance.OnCloseEvent.AddListener(OnGameServerClose);
        MonoSingleton<GameClient>.Instance.Close();
    }

    /// <summary>
    /// Result 1 means the lobby let the client leave. Any other value shows a popup and leaves the
    /// join flags as they were. On success, both branches end by firing the one-shot cancel
    /// callback.
    /// </summary>
    void ReceiveOutLobby(UnityHelper.Network.PacketEvent packetEvent)
    {
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.OUT_LOBBY, ReceiveOutLobby);
        ResponseOutLobby response = packetEvent.Create<ResponseOutLobby>();

        if (response.Result != 1)
        {
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 695), ok: () => {});
        }
        else
        {
            if (MonoSingleton<LobbyClient>.Instance.SocketClient.Connected)
            {
                OnLobbyServerClose();
            }
            else
            {
                MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
                MonoSingleton<GameClient>.Instance.IsEnterGame = false;

                if (OnCancelCallback != null)
                {
                    OnCancelCallback();
                }

                this.OnCancelCallback = null;
            }
        }
    }

    /// <summary>
    /// Final step of a cancel: clears both join flags, hides the request indicator and fires
    /// OnCancelCallback once.
    /// </summary>
    void OnLobbyServerClose()
    {
        MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
        MonoSingleton<GameClient>.Instance.IsEnterGame = false;
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

        if (OnCancelCallback != null)
        {
            OnCancelCallback();
        }

        this.OnCancelCallback = null;
    }


    /// <summary>
    /// Removes itself first, because it is added for each close. If the lobby is still joined,
    /// cleanup goes through OnLobbyServerClose, and both branches reach the cancel callback.
    /// </summary>
    void OnGameServerClose()
    {
        MonoSingleton<GameClient>.Instance.OnCloseEvent.RemoveListener(OnGameServerClose);

        if (MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
        {
            OnLobbyServerClose();
        }
        else
        {
            MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
            MonoSingleton<GameClient>.Instance.IsEnterGame = false;
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

            if (OnCancelCallback != null)
            {
                OnCancelCallback();
            }

            this.OnCancelCallback = null;
        }
    }

    /// <summary>
    /// A lobby socket error while joined hides the waiting popups for PvP or disconnects the
    /// challenge start UI. Without a lobby join it falls through to the general disconnect
    /// handling.
    /// </summary>
    void OnLobbyServerError(Exception exception)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

        if (MonoSingleton<LobbyClient>.Instance.IsEnterJoin)
        {
            MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
            MonoSingleton<GameClient>.Instance.IsEnterGame = false;

            switch (GameMode)
            {
                case GameController.GameMode.Pvp:
                    {
                        if (LobbyUI_PvpMenu.Instance != null)
                        {
                            LobbyUI_PvpMenu.Instance.SetActiveWaitPopup(false);
                        }
                        if (LobbyUI_AiRankingMenu.Instance != null)
                        {
                            LobbyUI_AiRankingMenu.Instance.SetActiveWaitPopup(false);
                        }
                    }
                    break;

                case GameController.GameMode.Challenge:
                    {
                        if (LobbyUI_ChallengeStart.Instance != null)
                        {
                            LobbyUI_ChallengeStart.Instance.Disconnect();
                        }
                    }
                    break;
            }
        }
		else
		{
			OnGameServerDissconnectFromLobby();

			MonoSingleton<LobbyClient>.Instance.IsEnterJoin = false;
			MonoSingleton<GameClient>.Instance.IsEnterGame = false;
		}
    }

    /// <summary>
    /// Inside a game room the error shows a message box with a 5000 argument. Before entering it
    /// shows a common popup. Both lead to OnGameServerDissconnectFromLobby on confirm.
    /// </summary>
    void OnGameServerError(Exception exception)
    {
        Debug.LogWarning(string.Format("<color=red>{0}</color>", exception.Message));

        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
        string str = string.Empty;

        if (MonoSingleton<GameClient>.Instance.IsEnterGame)
        {
            str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 680);
            SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(title, str, true, 5000, ok: () =>
            {
                OnGameServerDissconnectFromLobby();
            });
        }
        else
        {
            str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 691);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(title, str, ok: () =>
            {
                OnGameServerDissconnectFromLobby();
            });
        }
    }

    /// <summary>
    /// Polls once per frame from the frame after it starts. Unscaled time is used so a changed
    /// timeScale does not stretch the limit. At 30 s and 60 fps this is roughly 1800 checks before
    /// the one-shot failed callback fires, unless ReadyToGo turns true first.
    /// </summary>
    IEnumerator WaitMatching(float limitedTime)
    {
        float elapsedTime = 0;
        while (true)
        {
            yield return null;

            if (MonoSingleton<GameClient>.Instance.ReadyToGo)
            {
                break;
            }

            elapsedTime += Time.unscaledDeltaTime;
            if (elapsedTime >= limitedTime)
            {
                if (OnMatchingFailedCallback != null)
                {
                    OnMatchingFailedCallback();
                }

                this.OnMatchingFailedCallback = null;

                break;
            }
        }
    }

    /// <summary>
    /// Starts a fresh 30 s timeout and picks the server group from the mode: Story 2, Pvp 1,
    /// Challenge 3, Friendly 4, and -1 for any other mode. It resets the lobby client and waits for
    /// its socket to report connected.
    /// </summary>
    void RequestConnectLobby()
    {
        if (waitMatchingCoroutine != null)
        {
            StopCoroutine(waitMatchingCoroutine);
            waitMatchingCoroutine = null;
        }
        waitMatchingCoroutine = WaitMatching(30.0f);
        StartCoroutine(waitMatchingCoroutine);

        IngameCanceled = false;

        int serverType = -1;
        switch (GameMode)
        {
            case GameController.GameMode.Story:
                serverType = 2;
                break;
            case GameController.GameMode.Pvp:
                serverType = 1;
                MonoSingleton<IGAWorksManager>.Instance.ArenaTry(SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber, SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount);
                break;
            case GameController.GameMode.Challenge:
                serverType = 3;
                MonoSingleton<AnalyticsManager>.Instance.EnterChallengeTry();
                break;
            case GameController.GameMode.Friendly:
                serverType = 4;
                break;
        }

        NetworkMGR.ServerInfo serverInfo = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(serverType);
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 693));
        MonoSingleton<LobbyClient>.Instance.Reset();
        // Remove-then-add keeps a single error listener across repeated attempts.
        MonoSingleton<LobbyClient>.Instance.SocketClient.OnErrorCallback.RemoveListener(OnLobbyServerError);
        MonoSingleton<LobbyClient>.Instance.SocketClient.OnErrorCallback.AddListener(OnLobbyServerError);
        MonoSingleton<LobbyClient>.Instance.SocketClient.OnConnectCallback.AddListener((bool success) =>
        {
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
            // A failed connect stops WaitLobbyConnect, so RequestJoinLobby never runs for that
            // attempt.
            if (!success)
            {
                if(waitLobbyConnectCoroutine != null)
                {
                    StopCoroutine(waitLobbyConnectCoroutine);
                }
                waitLobbyConnectCoroutine = null;
            }
        });

        waitLobbyConnectCoroutine = StartCoroutine(WaitLobbyConnect());
    }

    UnityEngine.Coroutine waitLobbyConnectCoroutine;
    /// <summary>
    /// Polls the lobby socket's Connected flag every frame and joins the lobby the first frame it
    /// is true. RequestConnectLobby stops this coroutine when the connect fails.
    /// </summary>
    IEnumerator WaitLobbyConnect()
    {
        while(!MonoSingleton<LobbyClient>.Instance.SocketClient.Connected)
        {
            yield return null;
        }

        ReceiveConnectLobby();
    }

    /// <summary>
    /// Overload with no parameters that forwards the socket's last exception to the
    /// exception-taking handler.
    /// </summary>
    void OnLobbyServerError()
    {
        OnLobbyServerError((Exception)MonoSingleton<LobbyClient>.Instance.SocketClient.LastSocketException);
    }

    /// <summary>
    /// Connect-callback form. It removes itself and joins the lobby only on success.
    /// </summary>
    void ReceiveConnectLobby(bool success)
    {
        MonoSingleton<LobbyClient>.Instance.SocketClient.OnConnectCallback.RemoveListener(ReceiveConnectLobby);

        if (success)
        {
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
            RequestJoinLobby();
        }
    }

    /// <summary>
    /// Form used by WaitLobbyConnect once the socket is connected.
    /// </summary>
    void ReceiveConnectLobby()
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        RequestJoinLobby();
    }

    /// <summary>
    /// One-shot: it removes itself from the connect event before joining, so a later reconnect does
    /// not send a second join.
    /// </summary>
    void ReceiveConnectGame()
    {
        MonoSingleton<GameClient>.Instance.OnConnectEvent.RemoveListener(ReceiveConnectGame);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        RequestJoinGame();
    }

    /// <summary>
    /// Registers the connect-error and join-lobby handlers before sending, so the reply cannot
    /// arrive unhandled. In AI mode the AI id is sent in place of a user id, and otherwise 0 is
    /// sent.
    /// </summary>
    void RequestJoinLobby()
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 692));
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.JOIN_LOBBY, OnReceiveJoinLobby);

        long sendUserId = 0;
        if (AIMode != 0)
        {
            sendUserId = this.AIId;
        }

        UnityHelper.Network.RequestJoinLobby request = UnityHelper.Network.RequestJoinLobby.Create(AppSettings.Instance.GameServerKindName, GameMode.ToString(), challengeIdx, boardSize, userCount, "CHAPTER_WORLDHERO", -1, -1, AIMode, sendUserId, challengekindIdx);
        UnityHelper.Network.PacketSend.JoinLobby(MonoSingleton<LobbyClient>.Instance.SocketClient, request);
    }

    /// <summary>
    /// Lobby-side connect error. It is handled as a matching failure, the error listeners on both
    /// clients are removed, and a message box is shown with text chosen by the packet's error code.
    /// Confirming it runs the disconnect handling.
    /// </summary>
    void OnConnectServerError(UnityHelper.Network.PacketEvent packetEvent)
    {
        ResponseConnectError packet = packetEvent.Create<ResponseConnectError>();
        OnReceiveMatchingFail(packetEvent);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);

        string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
        string str = ErrorCodeMessage.GetMessage(packet.ErrCode);

        SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(title, str, true, 5000, ok: () =>
        {
            OnGameServerDissconnectFromLobby();
        });
    }

    /// <summary>
    /// Swaps the one-shot join handler for the match-found (FROM_LOBBY) and matching-fail handlers,
    /// and shows the cancel buttons for PvP and Challenge. Result 1 marks the client as joined, and
    /// any other result only shows a popup.
    /// </summary>
    void OnReceiveJoinLobby(UnityHelper.Network.PacketEvent packetEvent)
    {
        ResponseJoinLobby response = packetEvent.Create<ResponseJoinLobby>();

        MatchingCancled = false;
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.JOIN_LOBBY, OnReceiveJoinLobby);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

        if (GameMode == GameController.GameMode.Pvp && !IsReconnect)
        {
            LobbyUI_PvpMenu menu = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetComponent<LobbyUI_PvpMenu>();
            if (menu != null)
            {
                UICamera.ignoreAllEvents = false;
                menu.AllowBackKey = true;
                menu.m_CancelBtn.gameObject.SetActive(true);
            }
        }

        if (GameMode == GameController.GameMode.Challenge)
        {
            LobbyUI_ChallengeStart menu = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetComponent<LobbyUI_ChallengeStart>();
            if (menu != null && menu.m_CancelBtn != null)
            {
                menu.m_CancelBtn.SetActive(true);
            }
        }

        if (response.Result != 1)
        {
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 689), ok: () => {});
        }
        else
        {
            MonoSingleton<LobbyClient>.Instance.IsEnterJoin = true;
        }
    }

    /// <summary>
    /// Joins the game room with the stored start items, sizes, current character, stage id (0
    /// without ModeInfo), lobby map and room index, rematch flag and AI settings. The reply
    /// handlers are registered before the packet is sent.
    /// </summary>
    void RequestJoinGame()
    {
        MonoSingleton<GameClient>.Instance.GameMode = GameMode;
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 677));
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.PING, ReceivePing);
        PacketSend.JoinGame(2, 0, startItem.ToArray(), userCount, boardSize, 0, SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx, GameMode.ToString().ToUpper(), ModeInfo != null ? ModeInfo.StageIDX : 0, MonoSingleton<LobbyClient>.Instance.MapIdx, MonoSingleton<GameClient>.Instance.RoomIndex, challengeIdx, "CHAPTER_WORLDHERO", string.Empty, Rematch, AIMode, AIId, challengekindIdx);
    }

    /// <summary>
    /// Becomes 1 after an accepted rematch, and that value is sent with the next join-game.
    /// OnGameStart and OnReceiveMatchingFail set it back to 0.
    /// </summary>
    int Rematch = 0;
    public bool IsReadyToGo;
    /// <summary>
    /// Player list from the finished game. Index 1 is taken as the opponent in the rematch packets
    /// and the reject message.
    /// </summary>
    public CNetPlayerInfo[] RematchInfo;
    int AIMode;
    long AIId;
    WebResponsePlayList.BattlesData SpectorData;
    GameObject RematchButtonObj = null;
    UI_Rematch RematchWaitPopup = null;
    /// <summary>
    /// First step of a rematch: asks the lobby whether the opponent at RematchInfo[1] can be asked,
    /// and the reply goes to ResponseRematchCheck.
    /// </summary>
    public void RequestRematchCheck(long suserid, CNetPlayerInfo[] rematchinfo, GameObject rematchbuttonobj)
    {
        RematchButtonObj = rematchbuttonobj;
        RematchInfo = rematchinfo;

        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 253));
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH_CHECK, ResponseRematchCheck);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVP_REMATCH_CHECK, ResponseRematchCheck);
        RequestPvpGameRematchCheck pPacket = RequestPvpGameRematchCheck.Create(suserid, RematchInfo[1].UserId);
        UnityHelper.Network.PacketSend.IsRematchCheck(MonoSingleton<LobbyClient>.Instance.SocketClient, pPacket);
    }

    /// <summary>
    /// WAITING means the opponent can be asked, so the actual rematch request is sent with this
    /// player's name, character and level. Every other state drops RematchInfo and shows a toast
    /// chosen by the state.
    /// </summary>
    void ResponseRematchCheck(UnityHelper.Network.PacketEvent packetEvent)
    {
        ResponsePvpGameRematchCheck Response = packetEvent.Create<ResponsePvpGameRematchCheck>();

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH_CHECK, ResponseRematchCheck);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

        switch (Response.Result)
        {
            case ResponsePvpGameRematchCheck.State.WAITING:
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 254));
                    MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH, ResponseRematch);
                    MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVP_REMATCH, ResponseRematch);
                    RequestPvpGameRematch pPacket = RequestPvpGameRematch.Create(Response.sUserID, Response.rUserID,
                        SingletonGO<UserAccount>.Instance.UserInfo.NickName,
                        SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx,
                        SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level,
                        string.Empty);
                    UnityHelper.Network.PacketSend.IsRematch(MonoSingleton<LobbyClient>.Instance.SocketClient, pPacket);
                    break;
                }
            case ResponsePvpGameRematchCheck.State.NOTCONNECT:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 278), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematchCheck.State.REJECT:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 245), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematchCheck.State.GAMING:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 252), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematchCheck.State.MATCHING:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 285), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematchCheck.State.LACKBALLOON:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 249), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            default:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 245), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;
        }
    }

    /// <summary>
    /// WAITING means the request was delivered. The rematch button is hidden, a waiting popup is
    /// shown and the handler for the opponent's answer is registered. Other states drop RematchInfo
    /// and show a toast.
    /// </summary>
    void ResponseRematch(UnityHelper.Network.PacketEvent packetEvent)
    {
        ResponsePvpGameRematch Response = packetEvent.Create<ResponsePvpGameRematch>();

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH, ResponseRematch);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

        switch (Response.Result)
        {
            case ResponsePvpGameRematch.State.WAITING:
                {
                    MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH_SELECT, ResponseRematchSelect);
                    MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVP_REMATCH_SELECT, ResponseRematchSelect);

                    RematchButtonObj.SetActive(false);
                    RematchWaitPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(ClientGlobal.AssetBundlePathes.Ui_Prefab_Popup, "UI_RematchPopup", GameCommon.m_UiCenter) as UI_Rematch;
                    RematchWaitPopup.init(RematchInfo);
                    RematchWaitPopup.gameObject.SetLayer(17, true);

                }
                break;
            case ResponsePvpGameRematch.State.NOTCONNECT:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 278), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematch.State.REJECT:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 245), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematch.State.GAMING:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 252), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematch.State.MATCHING:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 285), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case ResponsePvpGameRematch.State.LACKBALLOON:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 249), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            default:
                {
                    RematchInfo = null;
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 245), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;
        }
    }

    /// <summary>
    /// Sends this player's answer to a rematch invitation and waits for the server's select result
    /// in ResponseRematchSelect.
    /// </summary>
    public void RequestRematchSelect(long suserid, long playerid, RequestPvpGameRematchSelect.State result)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 688));
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH_SELECT, ResponseRematchSelect);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVP_REMATCH_SELECT, ResponseRematchSelect);
        RequestPvpGameRematchSelect pPacket = RequestPvpGameRematchSelect.Create(suserid, playerid, result);
        UnityHelper.Network.PacketSend.IsRematchSelect(MonoSingleton<LobbyClient>.Instance.SocketClient, pPacket);
    }

    /// <summary>
    /// ACCEPT puts the client back into a joined lobby state, with Rematch set to 1, so the next
    /// FROM_LOBBY packet runs the normal game join. A matching timeout in this state exits the game
    /// unless the Lobby scene is active. Any other result shows a popup naming the opponent and
    /// exits on confirm.
    /// </summary>
    void ResponseRematchSelect(UnityHelper.Network.PacketEvent packetEvent)
    {
        ResponsePvpGameRematchSelect Response = packetEvent.Create<ResponsePvpGameRematchSelect>();

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVP_REMATCH_SELECT, ResponseRematchSelect);

        if (Response.Result == ResponsePvpGameRematchSelect.State.ACCEPT)
        {
            if (RematchWaitPopup != null)
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(RematchWaitPopup);
            }

            MatchingCancled = false;
            Rematch = 1;
            MonoSingleton<GameClient>.Instance.Reset();
            MonoSingleton<LobbyClient>.Instance.IsEnterJoin = true;
            MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
            MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
            MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
            MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
            OnMatchingFailedCallback = new UnityAction(() =>
            {
                if (!MonoSingleton<UnityHelper.SceneManager>.Instance.IsActiveScene(UnityHelper.SceneManager.eSceneType.Lobby))
                {
                    if (RematchWaitPopup != null)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(RematchWaitPopup);
                    }
                    ExitGame();
                }
            });

            if (waitMatchingCoroutine != null)
            {
                StopCoroutine(waitMatchingCoroutine);
                waitMatchingCoroutine = null;
            }
            waitMatchingCoroutine = WaitMatching(30.0f);
            StartCoroutine(waitMatchingCoroutine);
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

            if (!MonoSingleton<UnityHelper.SceneManager>.Instance.IsActiveScene(UnityHelper.SceneManager.eSceneType.Lobby))
            {
                if (RematchWaitPopup != null)
                {
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(RematchWaitPopup);

                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 248), RematchInfo[1].Nickname), ok: () =>
                    {
                        // The popup is pushed to z -400 after creation.
                        ExitGame();
                    }).transform.localPosition = new Vector3(0, 0, -400f);
                }
            }
            RematchInfo = null;
        }
    }

    Friend FriendInfo;
    dalmeTra.BlueMarbleM.Client.UI.UITeamInviteAlert WaitPop;
    /// <summary>
    /// Team invite flow: the current start items are checked by the web API first, and the invite
    /// is sent only if they pass.
    /// </summary>
    public void InviteFriendTeam(Friend friendinfo)
    {
        FriendInfo = friendinfo;
        startItem = SingletonGO<UserAccount>.Instance.StartItemList;
        WebRequest.AbleStartItem(startItem, ResponseAbleStartItemTeamMode);
    }

    /// <summary>
    /// On a passing check, the invite handler is registered and the invite is sent with the
    /// friend's id and name. A failing check fires the one-shot fail callback.
    /// </summary>
    void ResponseAbleStartItemTeamMode(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            MonoSingleton<LobbyClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITE, ResponsePvpTeamInvite);
            MonoSingleton<LobbyClient>.Instance.AddPacketEventListener(ResponsePacketDefine.PVPTEAMINVITE, ResponsePvpTeamInvite);
            RequestPvpTeamInvite pPacket = RequestPvpTeamInvite.Create(SingletonGO<UserAccount>.Instance.UserInfo.UserId, FriendInfo.uId, SingletonGO<UserAccount>.Instance.UserInfo.NickName
                , SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx, SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level, FriendInfo.nickname);
            UnityHelper.Network.PacketSend.Send(MonoSingleton<LobbyClient>.Instance.SocketClient, pPacket);
        }
        else
        {
            if (OnResponseFailCallback != null)
            {
                OnResponseFailCallback();
            }

            this.OnResponseFailCallback = null;
        }
    }

    /// <summary>
    /// WAITING shows the invite alert and waits for the friend's choice. Every other state only
    /// shows a toast chosen by the state.
    /// </summary>
    void ResponsePvpTeamInvite(UnityHelper.Network.PacketEvent packetEvent)
    {
        MonoSingleton<LobbyClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITE, ResponsePvpTeamInvite);
        UnityHelper.Network.ResponsePvpTeamInvite Response = packetEvent.Create<UnityHelper.Network.ResponsePvpTeamInvite>();

        switch (Response.Result)
        {
            case UnityHelper.Network.ResponsePvpTeamInvite.State.WAITING:
                {
                    MonoSingleton<LobbyClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);
                    MonoSingleton<LobbyClient>.Instance.AddPacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);

                    WaitPop = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(ClientGlobal.AssetBundlePathes.Ui_Prefab_Etc, "Alert_obj(TeamInvite)", LobbySceneController.Instance.LayerDepth10) as dalmeTra.BlueMarbleM.Client.UI.UITeamInviteAlert;
                    WaitPop.Init(FriendInfo);
                }
                break;

            case UnityHelper.Network.ResponsePvpTeamInvite.State.NOTCONNECT:
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 278), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case UnityHelper.Network.ResponsePvpTeamInvite.State.GAMING:
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 252), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case UnityHelper.Network.ResponsePvpTeamInvite.State.MATCHING:
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 285), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            case UnityHelper.Network.ResponsePvpTeamInvite.State.REJECT:
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 277), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;

            default:
                {
                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 279), 0, ClientGlobal.ToastType.toast_default, 1f);
                }
                break;
        }
    }

    /// <summary>
    /// Invitee side of a team invite. A rejection is sent at once. An acceptance first navigates
    /// with shortcut 6 and sends only once the PvP menu is on top.
    /// </summary>
    public void ResponsePvpTeamInviteSelectResult(long suserid, long playerid, RequestPvpTeamInviteSEL.State result)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 688));

        switch (result)
        {
            case RequestPvpTeamInviteSEL.State.REJECT:
                {
                    MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);
                    MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);
                    RequestPvpTeamInviteSEL pPacket = RequestPvpTeamInviteSEL.Create(suserid, playerid, result);
                    UnityHelper.Network.PacketSend.Send(MonoSingleton<LobbyClient>.Instance.SocketClient, pPacket);
                    SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
                }
                break;

            case RequestPvpTeamInviteSEL.State.ACCEPT:
                {
                    ComUtils.ShortCut.MoveShortCut(6);
                    StartCoroutine(WaitPopUP(suserid, playerid, result));
                }
                break;
        }
    }

    /// <summary>
    /// WaitUntil checks every frame until the top view controller is exactly a LobbyUI_PvpMenu,
    /// then sends the accept packet.
    /// </summary>
    IEnumerator WaitPopUP(long suserid, long playerid, RequestPvpTeamInviteSEL.State result)
    {
        yield return new WaitUntil(() =>
        {
            return SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() == typeof(LobbyUI_PvpMenu);
        });

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);
        RequestPvpTeamInviteSEL pPacket = RequestPvpTeamInviteSEL.Create(suserid, playerid, result);
        UnityHelper.Network.PacketSend.Send(MonoSingleton<LobbyClient>.Instance.SocketClient, pPacket);
    }

    /// <summary>
    /// Inviter side. A rejection acts only while the invite alert still exists. An acceptance
    /// switches to PvP, enters the joined waiting state and starts a fresh 30 s timeout.
    /// </summary>
    public void ResponsePvpTeamInviteSEL(UnityHelper.Network.PacketEvent packetEvent)
    {
        MonoSingleton<LobbyClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITESEL, ResponsePvpTeamInviteSEL);
        UnityHelper.Network.ResponsePvpTeamInviteSEL Response = packetEvent.Create<UnityHelper.Network.ResponsePvpTeamInviteSEL>();

        switch (Response.Result)
        {
            case UnityHelper.Network.ResponsePvpTeamInviteSEL.State.REJECT:
                {
                    if (WaitPop != null)
                    {
                        if (OnResponseFailCallback != null)
                        {
                            OnResponseFailCallback();
                        }

                        this.OnResponseFailCallback = null;

                        WaitPop.ProgressBar.value = 0;
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 282), FriendInfo.nickname), 0, ClientGlobal.ToastType.toast_default, 1f);
                    }
                }
                break;

            case UnityHelper.Network.ResponsePvpTeamInviteSEL.State.ACCEPT:
                {
                    SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.Pvp;
                    OnReceiveInviteTeamAccept();

                    if (waitMatchingCoroutine != null)
                    {
                        StopCoroutine(waitMatchingCoroutine);
                        waitMatchingCoroutine = null;
                    }
                    waitMatchingCoroutine = WaitMatching(30.0f);
                    StartCoroutine(waitMatchingCoroutine);
                }
                break;
        }
    }

    /// <summary>
    /// Puts the client into the same state a normal join-lobby would leave it in, so the FROM_LOBBY
    /// packet continues into the game. It also listens for the partner cancelling the team.
    /// </summary>
    void OnReceiveInviteTeamAccept()
    {
        IngameCanceled = false;
        MatchingCancled = false;
        MonoSingleton<LobbyClient>.Instance.IsEnterJoin = true;
        if (!IsReconnect)
        {
            LobbyUI_PvpMenu menu = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_PvpMenu)) as LobbyUI_PvpMenu;
            if (menu != null)
            {
                UICamera.ignoreAllEvents = false;
                menu.AllowBackKey = false;
                menu.SetWaitPopup();
                menu.SetActiveWaitPopup(true);
                menu.OnAddListenerFail();
            }

            if (WaitPop != null)
            {
                // The progress bar is set to 10 before the alert is removed.
                WaitPop.ProgressBar.value = 10;
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(WaitPop);
            }

        }
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITECANCEL, OnInviteTeamCancel);
        MonoSingleton<LobbyClient>.Instance.SocketClient.AddPacketEventListener(ResponsePacketDefine.PVPTEAMINVITECANCEL, OnInviteTeamCancel);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
    }

    /// <summary>
    /// Spectating skips the lobby and connects straight to the battle server named in the play-list
    /// data, and the usual 30 s timeout still applies. The game client is flagged as spectator
    /// before connecting.
    /// </summary>
    public void StartJoinGameAsSpector(GameController.GameMode gameMode, WebResponsePlayList.BattlesData data, int challengeidx = -1)
    {
        MonoSingleton<GameClient>.Instance.GameMode = GameMode;
        if (waitMatchingCoroutine != null)
        {
            StopCoroutine(waitMatchingCoroutine);
            waitMatchingCoroutine = null;
        }
        waitMatchingCoroutine = WaitMatching(30.0f);
        StartCoroutine(waitMatchingCoroutine);

        MonoSingleton<GameClient>.Instance.Reset();
        IngameCanceled = false;
        MatchingCancled = false;
        GameMode = gameMode;
        challengeIdx = challengeidx;
        ModeInfo = null;
        AIMode = 0;
        AIId = 0;
        SpectorData = data;

        MonoSingleton<GameClient>.Instance.SpectorMode = true;
        MonoSingleton<GameClient>.Instance.OnErrorEvent.AddListener(OnGameServerError);
        MonoSingleton<GameClient>.Instance.OnConnectEvent.AddListener(ReceiveConnectGameAsSpector);
        MonoSingleton<GameClient>.Instance.Connect(SpectorData.ServerIp, SpectorData.ServerPort);
    }

    /// <summary>
    /// One-shot connect handler for spectating, which removes itself before sending the observer
    /// join.
    /// </summary>
    void ReceiveConnectGameAsSpector()
    {
        MonoSingleton<GameClient>.Instance.OnConnectEvent.RemoveListener(ReceiveConnectGameAsSpector);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        RequestJoinGameAsSpector();
    }

    /// <summary>
    /// The challenge index is sent only for Challenge games, and -1 is sent for every other mode.
    /// </summary>
    void RequestJoinGameAsSpector()
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 677));
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.PING, ReceivePing);
        PacketSend.JoinObserver(SpectorData.Mode, GameMode == GameController.GameMode.Challenge ? challengeIdx : (-1), SpectorData.RoomIdx, SpectorData.RoomKey);
    }

    /// <summary>
    /// Only a failed result does anything, showing a popup that leads to the disconnect handling.
    /// On success the JOIN_GAME handler continues.
    /// </summary>
    void ReceiveJoinGameResult(PacketEvent packetEvent)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);

        if (!packetEvent.Success)
        {
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 691), ok: () =>
            {
                OnGameServerDissconnectFromLobby();
            });
        }
    }

    /// <summary>
    /// Lobby-packet matching failure. It marks matching as cancelled, so a late JOIN_GAME is
    /// dropped, stops the timeout, sets Rematch to 0 and fires the one-shot failed callback.
    /// </summary>
    void OnReceiveMatchingFail(UnityHelper.Network.PacketEvent packetEvent)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);

        MatchingCancled = true;
        if (waitMatchingCoroutine != null)
        {
            StopCoroutine(waitMatchingCoroutine);
            waitMatchingCoroutine = null;
        }
        Rematch = 0;

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);

        if (OnMatchingFailedCallback != null)
        {
            OnMatchingFailedCallback();
        }

        this.OnMatchingFailedCallback = null;
    }

    /// <summary>
    /// Same as OnReceiveMatchingFail but for game-client packets, and it leaves Rematch unchanged.
    /// Team cancel calls it with a null packet, which is never read here.
    /// </summary>
    void ReceiveMatchingFail(PacketEvent packetEvent)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);

        MatchingCancled = true;
        if (waitMatchingCoroutine != null)
        {
            StopCoroutine(waitMatchingCoroutine);
            waitMatchingCoroutine = null;
        }

        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);

        if (OnMatchingFailedCallback != null)
        {
            OnMatchingFailedCallback();
        }

        this.OnMatchingFailedCallback = null;
    }

    /// <summary>
    /// Drops the join when matching was already cancelled. Otherwise it hands the packet to the
    /// game client and listens for the three setup packets that lead to ReceiveReadyToGo.
    /// </summary>
    void ReceiveJoinGame(PacketEvent packetEvent)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME_RESULT, ReceiveJoinGameResult);

        if (!MatchingCancled)
        {
            MonoSingleton<GameClient>.Instance.ReceiveJoinGame(packetEvent);

            MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_USER_INFO, ReceiveGameUserInfo);
            MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, ReceiveReadyToGo);
            MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, OnGameRoomConfigInfo);
            if (GameMode == GameController.GameMode.Challenge)
            {
                LobbyUI_ChallengeStart.Instance.AllowBackKey = true;
            }
        }
    }

    /// <summary>
    /// Rebuilds playerList from the packet, one CNetPlayerInfo per user, in packet order.
    /// </summary>
    public void ReceiveGameUserInfo(PacketEvent packetEvent)
    {
        ResponseGameUserInfo Response = ResponseGame.Create<ResponseGameUserInfo>(packetEvent);

        Debug.LogWarning(string.Format("AppMGR.ReceiveGameUserInfo() : {0}명의 참가자가 있습니다.", Response.Users.Count));

        this.userCount = this.userCount > 1 && this.userCount <= 4 ? this.userCount : Response.Users.Count;

        this.playerList.Clear();

        for (int j = 0; j < Response.Users.Count; j++)
        {
            GameUserData gameuserdata = Response.Users[j];

            CNetPlayerInfo data = new CNetPlayerInfo();
            data.Index = gameuserdata.Num;
            data.UserId = gameuserdata.UserId;
            data.Nickname = gameuserdata.Nickname;
            data.ProfileImg = gameuserdata.ProfileImg;
            data.Team = gameuserdata.Team;
            data.Rank = gameuserdata.Rank;
            data.BattlePt = gameuserdata.BattlePt;
            data.CharacterId = gameuserdata.CharIdx;
            data.PlayerDice = gameuserdata.DiceIdx;
            data.DiceLevel = gameuserdata.DiceLevel;
            data.CharLevel = gameuserdata.CharLevel;
            data.CharType = gameuserdata.CharType;
            data.Level = gameuserdata.Level;
            data.WinCnt = gameuserdata.Win10;
            data.WinStreak = gameuserdata.ContWin10;
            data.Win_Bankrupt = gameuserdata.WinBank10;
            data.Win_Mono = gameuserdata.WinMomo10;
            // Decision wins are whatever wins are neither bankrupt nor monopoly wins. For example
            // 10 wins with 3 bankrupt and 2 monopoly give 5.
            data.Win_Decision = (data.WinCnt - (data.Win_Bankrupt + data.Win_Mono));
            data.LostCnt = gameuserdata.Lose10;

            data.WinS = gameuserdata.WinS;
            data.WinBankS = gameuserdata.WinBankS;
            data.WinMonoS = gameuserdata.WinMonoS;
            data.LoseS = gameuserdata.LoseS;
            data.ConstWinS = gameuserdata.ConstWinS;
            data.ConstWin = gameuserdata.ConstWin;
            data.WinDecisionS = (data.WinS - (data.WinBankS + data.WinMonoS));

            data.Nation = gameuserdata.Nation;
            data.CostumeIdx = gameuserdata.CostumeIdx;
            data.CostumeLevel = gameuserdata.CostumeLevel;
			data.CostumeActPRSkill = gameuserdata.CostumeActPRSkill;

			// Missing or empty part and hero lists become empty arrays, so readers can take Length
			// without a null check.
			if (gameuserdata.Oparts != null && gameuserdata.Oparts.Count > 0)
            {
                data.OoPartsIdx = new int[gameuserdata.Oparts.Count];
                data.OopartsLevel = new int[gameuserdata.Oparts.Count];

                for (int i = 0; i < gameuserdata.Oparts.Count; i++)
                {
                    data.OoPartsIdx[i] = gameuserdata.Oparts[i].Idx;
                    data.OopartsLevel[i] = gameuserdata.Oparts[i].Level;
                }
            }
            else
            {
                data.OoPartsIdx = new int[0];
            }

            if (gameuserdata.Heros != null && gameuserdata.Heros.Count > 0)
            {
                data.HeroIdx = new int[gameuserdata.Heros.Count];

                for (int i = 0; i < gameuserdata.Heros.Count; i++)
                {
                    data.HeroIdx[i] = gameuserdata.Heros[i].Idx;
                }
            }
            else
            {
                data.HeroIdx = new int[0];
            }
            if (gameuserdata.NpcHeros != null && gameuserdata.NpcHeros.Count > 0)
            {
                data.NpcHeroIdx = new int[gameuserdata.NpcHeros.Count];

                for (int i = 0; i < gameuserdata.NpcHeros.Count; i++)
                {
                    data.NpcHeroIdx[i] = gameuserdata.NpcHeros[i].Idx;
                }
            }
            else
            {
                data.NpcHeroIdx = new int[0];
            }
            // Marks whether this user is in either friend list, and the local player counts as a
            // friend.
            data.isMyFriend = CheckIsFriend(data.UserId);

            this.playerList.Add(data);
        }
    }

    /// <summary>
    /// The local user id counts as a friend. Otherwise both friend lists are searched by uId, and
    /// when both are empty it returns false without searching.
    /// </summary>
    private bool CheckIsFriend(long userId)
    {
        if (userId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            return true;
        }

        if (SingletonGO<UserAccount>.Instance.MarbleFriendList.Count == 0
            && SingletonGO<UserAccount>.Instance.SNSFriendList.Count == 0)
        {
            return false;
        }

        bool isFriend =
            SingletonGO<UserAccount>.Instance.MarbleFriendList.Exists(item => item.uId == userId) ||
            SingletonGO<UserAccount>.Instance.SNSFriendList.Exists(item => item.uId == userId);

        return isFriend;
    }

    /// <summary>
    /// Match found. The cancel buttons are hidden because the match can no longer be cancelled, the
    /// game client is reset and given the battle server address, and it is connected. A reconnect
    /// into a running game also waits for RECONNECT_COMPLETE.
    /// </summary>
    void OnReceiveFromLobby(UnityHelper.Network.PacketEvent packetEvent)
    {
        if (GameMode == GameController.GameMode.Pvp && !MonoSingleton<LobbyClient>.Instance.IsPlaying)
        {
            LobbyUI_PvpMenu menu = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetComponent<LobbyUI_PvpMenu>();
            if (menu != null)
            {
                menu.m_CancelBtn.gameObject.SetActive(false);
                menu.WaitCompleteGameStart();
            }
        }

        if (GameMode == GameController.GameMode.Challenge)
        {
            LobbyUI_ChallengeStart menu = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetComponent<LobbyUI_ChallengeStart>();
            if (menu != null && menu.m_CancelBtn != null)
            {
                menu.m_CancelBtn.SetActive(false);
            }
        }

        ResponseFromLobby response = packetEvent.Create<ResponseFromLobby>();
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 688));
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FROM_LOBBY, OnReceiveFromLobby);
        MonoSingleton<GameClient>.Instance.Reset();
        MonoSingleton<GameClient>.Instance.OnErrorEvent.AddListener(OnGameServerError);
        MonoSingleton<GameClient>.Instance.OnConnectEvent.AddListener(ReceiveConnectGame);
        MonoSingleton<GameClient>.Instance.ReceiveFromLobby(response);
        MonoSingleton<LobbyClient>.Instance.SetFromLobby(response);
        // IsReconnect records whether the lobby reports the player is already in a running game.
        // OnGameStart and OnReceiveJoinLobby read it later.
        IsReconnect = MonoSingleton<LobbyClient>.Instance.IsPlaying;

        if (MonoSingleton<LobbyClient>.Instance.IsPlaying)
        {
            MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.RECONNECT_COMPLETE, ReceiveReconnectComplete);
        }

        MonoSingleton<GameClient>.Instance.Connect(MonoSingleton<LobbyClient>.Instance.BattleIp, MonoSingleton<LobbyClient>.Instance.BattlePort);
    }

    /// <summary>
    /// On a reconnect the JOIN_GAME step is replaced: the setup packet listeners are registered
    /// directly once the server confirms the reconnect.
    /// </summary>
    void ReceiveReconnectComplete(PacketEvent packetEvent)
    {
        MonoSingleton<GameClient>.Instance.ReceiveReconnectComplete();
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.JOIN_GAME, ReceiveJoinGame);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.RECONNECT_COMPLETE, ReceiveReconnectComplete);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_USER_INFO, ReceiveGameUserInfo);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, ReceiveReadyToGo);
        MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, OnGameRoomConfigInfo);
    }

    public void OnGameRoomConfigInfo(PacketEvent packetEvent)
    {
        ResponseGameRoomInfo = ResponseGame.Create<ResponseGameRoomInfo>(packetEvent);
    }

    /// <summary>
    /// The server has everything needed to start. The timeout is stopped before the cancel check,
    /// so it cannot fire after this point even for a cancelled attempt.
    /// </summary>
    public void ReceiveReadyToGo(PacketEvent packetEvent)
    {
        if (waitMatchingCoroutine != null)
        {
            StopCoroutine(waitMatchingCoroutine);
            waitMatchingCoroutine = null;
        }

        if (IngameCanceled)
        {
            return;
        }

        SingletonGO<UserAccount>.Instance.ChannelName = string.Empty;
        if (MonoSingleton<CommunicationManager>.Instance.IsEnabled &&
            MonoSingleton<CommunicationManager>.Instance.CommunicationClient != null)
        {
            MonoSingleton<CommunicationManager>.Instance.CommunicationClient.LeaveChannel();
        }

        // From here the packet drives everything: settings, mode, team flag, hero preload and the
        // scene change.
        this.ResponseReadyToGo = ResponseGame.Create<ResponseReadyToGo>(packetEvent);

        SettingInfo = ResponseReadyToGo.GetSettingInfo();
        GameMode = ComUtils.ParseStringModeInfo(ResponseReadyToGo.GameMode);
        MonoSingleton<GameClient>.Instance.GameMode = GameMode;
        SingletonGO<UserAccount>.Instance.GameMode = GameMode;

        if (GameMode == GameController.GameMode.Challenge && LobbyUI_ChallengeStart.Instance != null)
        {
            LobbyUI_ChallengeStart.Instance.AllowBackKey = false;
        }
        if (GameMode == GameController.GameMode.Pvp)
        {
            MonoSingleton<AnalyticsManager>.Instance.StartVersus();
        }
        if (GameMode == GameController.GameMode.Friendly)
        {
            MonoSingleton<AnalyticsManager>.Instance.EnterSocialBattlePlay();
        }
        

        // Every matchmaking listener on both clients is removed here, so errors and packets after
        // the start do not reach the matching handlers.
        MonoSingleton<LobbyClient>.Instance.SocketClient.OnErrorCallback.RemoveListener(OnLobbyServerError);
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.MATCHING_FAIL, OnReceiveMatchingFail);
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITECANCEL, OnInviteTeamCancel);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.PING, ReceivePing);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_USER_INFO, ReceiveGameUserInfo);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_READY_TO_GO, ReceiveReadyToGo);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, OnGameRoomConfigInfo);        
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);
        MonoSingleton<GameClient>.Instance.OnErrorEvent.RemoveListener(OnGameServerError);
        MonoSingleton<GameClient>.Instance.ReceiveReadyToGo();

		// Must follow the SettingInfo assignment above, because the report reads its GameMode.
		SendBattleStartPacket(this.ResponseReadyToGo);

		SingletonGO<TeamMGR>.Instance.isTeamPVP = ResponseReadyToGo.PlayMode == 1 ? true : false; //TEAM PVP
        needSelect = ResponseReadyToGo.NeedSelectType > 0 ? true : false;


        this.PlayerInfos = this.playerList;
        // Challenge fields are filled from the packet only when they are still unset (0 or below,
        // or empty), so values chosen in the lobby are kept.
        if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeIndex <= 0)
        {
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeIndex = this.ResponseReadyToGo.ChallengeIdx;
        }
        if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex <= 0)
        {
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex = this.ResponseReadyToGo.ChallengeKind;
        }
        if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType))
        {
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType = this.ResponseReadyToGo.ChallengeType;
        }

        this.heroPreloadDict.Clear();
        if (this.ResponseReadyToGo.AddHeros != null)
        {
            for (int i = 0; i < this.ResponseReadyToGo.AddHeros.Count; i++)
            {
                int heroIdx = this.ResponseReadyToGo.AddHeros[i].HeroIdx;
                CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx, true);
                CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
                string heroModel = resCharHeroInfo.Model;
                int count;

                if (!this.heroPreloadDict.TryGetValue(heroModel, out count))
                {
                    this.heroPreloadDict.Add(heroModel, 1);
                }
                else
                {
                    this.heroPreloadDict[heroModel] = count + 1;
                }
            }
        }

        if (GameMode == GameController.GameMode.Pvp)
        {
            SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber = SettingInfo.StageNum;
            MonoSingleton<IGAWorksManager>.Instance.ArenaBegin(SettingInfo.StageNum, userCount);
            MonoSingleton<AnalyticsManager>.Instance.VersusBegin(SingletonGO<TeamMGR>.Instance.isTeamPVP, SettingInfo, playerList.Count, startItem);
            if (SingletonGO<UserAccount>.Instance.UserPvpInfo != null)
            {
                for (int i = 0; i < SingletonGO<UserAccount>.Instance.UserPvpInfo.Count; ++i)
                {
                    MonoSingleton<AnalyticsManager>.Instance.UserPropertyVersusTimes(SingletonGO<UserAccount>.Instance.UserPvpInfo[i].pvpCnt);

                    float winRate = 0;
                    if (SingletonGO<UserAccount>.Instance.UserPvpInfo[i].pvpCnt > 0)
                    {
                        // Win rate in percent. 7 wins in 20 games give 35, and with 0 games it
                        // stays 0 instead of dividing by zero.
                        winRate = ((float)SingletonGO<UserAccount>.Instance.UserPvpInfo[i].winCnt / (float)SingletonGO<UserAccount>.Instance.UserPvpInfo[i].pvpCnt) * 100;
                    }
                    MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("win", SingletonGO<UserAccount>.Instance.UserPvpInfo[i].winCnt);
                    MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("win2", SingletonGO<UserAccount>.Instance.UserPvpInfo[i].arcStreak);
                    MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("win3", (int)winRate);
                    MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("lose", SingletonGO<UserAccount>.Instance.UserPvpInfo[i].failCnt);
                    MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("lose2", SingletonGO<UserAccount>.Instance.UserPvpInfo[i].loseStreak);
                }
            }
        }

        if (GameMode == GameController.GameMode.Friendly)
        {
            SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber = SettingInfo.StageNum;
            MonoSingleton<AnalyticsManager>.Instance.SocialBegin(SingletonGO<TeamMGR>.Instance.isTeamPVP, SettingInfo.StageNum, SettingInfo.MapSize, playerList.Count);
        }
        if (GameMode == GameController.GameMode.Story)
        {
            MainUI_Story mainStoryUI = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(MainUI_Story)) as MainUI_Story;
            if (mainStoryUI != null)
            {
                mainStoryUI.OnGameConnect(true);
            }
        }

        // From the lobby the screen fades and ChangeScene loads the game. From inside a game, a
        // story restart does a full teardown and reload, and any other case tears down after a 0.5
        // s fade. With neither controller it loads at once.
        if (LobbySceneController.Instance != null)
        {
            LobbySceneController.Instance.FadeIn(1,
                () =>
                {
                    StartCoroutine(ChangeScene());
                });
        }
        else if (GameController.Instance != null)
        {
            if (this.isStoryRestart)
            {
                this.isStoryRestart = false;

                DOTween.KillAll();

                SingletonGO<ActionMGR>.Instance.OnExitGame();

                GameController.Instance.FadeIn(1, () =>
                {
                    BeforExitGameScene();

                    if (UseTodaysMapSystem && GameMode == GameController.GameMode.Pvp)
                    {
                        if (UISceneLoadingTodaysMap.Instance != null)
                        {
                            UISceneLoadingTodaysMap.Instance.Progress = 0;
                            UISceneLoadingTodaysMap.Instance.Open();
                        }
                    }
                    else
                    {
                        if (UISceneLoading.Instance != null)
                        {
                            UISceneLoading.Instance.Progress = 0;
                            UISceneLoading.Instance.Open();
                        }
                    }

                    StartCoroutine(ReLoadSceneIngame());
                });
            }
            else
            {
                GameController.Instance.FadeIn(0.5f, () =>
                {
                    BeforExitGameScene();
                    StartCoroutine(LoadSceneIngame(false));
                });
            }
        }
        else
        {
            StartCoroutine(LoadSceneIngame(false));
        }
    }

    /// <summary>
    /// Set by ResponseStoryStageStart and consumed by the next ReceiveReadyToGo, which then reloads
    /// the InGame scene from within the game.
    /// </summary>
    private bool isStoryRestart = false;

    /// <summary>
    /// The partner cancelled the team invite, which is handled like a matching failure.
    /// </summary>
    void OnInviteTeamCancel(UnityHelper.Network.PacketEvent packetEvent)
    {
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.PVPTEAMINVITECANCEL, OnInviteTeamCancel);
        ReceiveMatchingFail(null);
    }

	/// <summary>
	/// Reports the battle start to the web API with the settings' mode, event code, stage,
	/// challenge index, start items, reconnect flag and AI mode.
	/// </summary>
	private void SendBattleStartPacket(ResponseReadyToGo response)
	{
		string eventCode = response.Mode;
		int stageIndex = response.StageId;
		int challengeIndex = challengeIdx;

		WebRequest.BattleStart(SettingInfo.GameMode, eventCode, stageIndex, challengeIndex, startItem, IsReconnect, AIMode);
	}

	/// <summary>
	/// Waits until the matching loading screen exists, opens it at 0 progress, then fades the lobby
	/// out and starts the in-game load.
	/// </summary>
	IEnumerator ChangeScene()
    {
        if (UseTodaysMapSystem && GameMode == GameController.GameMode.Pvp)
        {
            while (UISceneLoadingTodaysMap.Instance == null)
            {
                yield return null;
            }
            UISceneLoadingTodaysMap.Instance.Stop();
            UISceneLoadingTodaysMap.Instance.Progress = 0;
            UISceneLoadingTodaysMap.Instance.Open();
        }
        else
        {
            while (UISceneLoading.Instance == null)
            {
                yield return null;
            }
            UISceneLoading.Instance.Play(string.Empty);
            UISceneLoading.Instance.Progress = 0;
            UISceneLoading.Instance.Open();
        }
        LobbySceneController.Instance.FadeOut(0.5f,
               () =>
               {
                   StartCoroutine(LoadSceneIngame(false));
               });
    }

    /// <summary>
    /// Only drives the loading bar from 0 to 1 over 0.5 s. Nothing is loaded here.
    /// </summary>
    IEnumerator PreloadData()
    {
        if (UISceneLoading.Instance != null)
        {
            string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 687);
            UISceneLoading.Instance.Play(str);
            UISceneLoading.Instance.Progress = 0;
        }
        yield return new WaitForSeconds(0.25f);

        if (UISceneLoading.Instance != null)
        {
            UISceneLoading.Instance.Progress = 1;
        }
        yield return new WaitForSeconds(0.25f);
    }

    /// <summary>
    /// Loads the map background from the bundle for the current mode: PvP and Friendly share one,
    /// and Story and Challenge each have their own. Other modes use an empty bundle name.
    /// </summary>
    IEnumerator PreloadMap()
    {
        if (UISceneLoading.Instance != null)
        {
            string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 686);
            UISceneLoading.Instance.Play(str);
            UISceneLoading.Instance.Progress = 0;
        }
        string assetName = SingletonGO<AppMGR>.Instance.SettingInfo.RES_MapBG;
        string assetBundleName = string.Empty;
        if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp || SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Friendly)
        {
            assetBundleName = ClientGlobal.AssetBundlePathes.Map_PvP;
        }
        else if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Story)
        {
            assetBundleName = ClientGlobal.AssetBundlePathes.Map_Story;
        }
        else if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Challenge)
        {
            assetBundleName = ClientGlobal.AssetBundlePathes.Map_Challenge;
        }
        AssetBundleManagerExtensions.LoadGameObject(Utility.CombinePath(assetBundleName, assetName), assetName);
        if (UISceneLoading.Instance != null)
        {
            UISceneLoading.Instance.Progress = 1;
        }    
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// A group path is a single bundle and is added as is. Otherwise every file in the directory
    /// becomes its own bundle named "directory/file", and the directory is looked for first under
    /// the bundle root and then under StreamingAssets/AssetBundles/&lt;platform&gt;.
    /// </summary>
    void MakePreloadAssetBundles(bool group, string directoryPath, ref List<string> assetBundleNames)
    {
        if (group)
        {
            string assetBundleName = directoryPath;

            assetBundleNames.Add(assetBundleName);

            Debug.Log(string.Format("<color=#FF0011>AppMGR.MakePreloadAssetBundles() Preload asset bundle : [IsGroup] = {0}    [assetBundleName] = {1}</color>", group, assetBundleName));
        }
        else
        {
            string path = Utility.CombinePath(MonoSingleton<AssetBundleManager>.Instance.AssetBundlesRootPath, directoryPath);
            if (false == Directory.Exists(path))
            {
                path = string.Format("{0}/{1}/{2}/{3}", Application.streamingAssetsPath, "AssetBundles", Utility.ActivePlatformName, directoryPath);
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("<color=#FF0011>AppMGR.MakePreloadAssetBundles() Preload asset bundles : [IsGroup] = {0}    [assetBundleName] = {1}</color>", group, path));

            var files = Directory.GetFiles(path);

            if (files != null)
            {
                foreach (var filePath in files)
                {
                    string fileName = Path.GetFileName(filePath);
                    string assetBundleName = Utility.CombinePath(directoryPath, fileName);

                    assetBundleNames.Add(assetBundleName);

                    sb.AppendLine(string.Format("[AssetBundleName] = {0}    [AssetName] = {1}", assetBundleName, fileName));
                }
            }
            Debug.Log(sb.ToString());
        }
    }
    /// <summary>
    /// Preloads the in-game atlas folder and two group bundles, but not in the editor. The index
    /// advances only when a bundle reports loaded, so an unfinished or failing bundle is retried on
    /// the next frame. With 4 bundles, progress reads 0.5 after the second one.
    /// </summary>
    IEnumerator PreloadAssetBundles()
    {
        yield return null;

        if (UISceneLoading.Instance != null)
        {
            string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 685);
            UISceneLoading.Instance.Play(str);
            UISceneLoading.Instance.Progress = 0;
        }

        if (!Application.isEditor)
        {
            List<string> assetBundleNames = new List<string>();

            MakePreloadAssetBundles(false, ClientGlobal.AssetBundlePathes.TextureAtlas_InGame, ref assetBundleNames);
            MakePreloadAssetBundles(true, ClientGlobal.AssetBundlePathes.Ui_Prefab_Game, ref assetBundleNames);
            MakePreloadAssetBundles(true, ClientGlobal.AssetBundlePathes.Ui_IconLandmark, ref assetBundleNames);

            for (int i = 0; i < assetBundleNames.Count; )
            {
                string assetBundleName = assetBundleNames[i];

                if (string.IsNullOrEmpty(assetBundleName))
                {
                    continue;
                }

                bool isLoadingComplete = false;
                try
                {
                    isLoadingComplete = AssetBundleManagerExtensions.PreloadAssetBundle(assetBundleName);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }

                if (isLoadingComplete)
                {
                    if (UISceneLoading.Instance != null)
                    {
                        float progresss = (float)(i + 1) / (float)assetBundleNames.Count;
                        UISceneLoading.Instance.Progress = progresss;
                    }

                    ++i;
                }

                yield return null;
            }
        }

        if (UISceneLoading.Instance != null)
        {
            UISceneLoading.Instance.Progress = 1;
        }
    }

    /// <summary>
    /// Fills object pools for the match before the scene loads: fixed effects, blocks and UI, the
    /// money prefab for the capital type, and one entry per hero model with its counted instances.
    /// Pools are created one after another with PoolMode.Once, and BeforExitGameScene deletes them.
    /// </summary>
    IEnumerator PreloadResource()
    {
        // Loads the number textures number_0 to number_9.
        for (int i = 0; i < 10; i++)
        {
            string id = string.Format("number_{0}", i);
            string imageFilePath = Utility.CombinePath("textures", id);
            ResourceManager.Load<Texture>(imageFilePath);
        }

        // Capital type 1 pools the 3D money prefab, and every other type pools the money_soldiers
        // prefab. These are the same prefabs coMoveMoneyToCenter spawns.
        string moneyPrfName = AppMGR.Instance.SettingInfo.CapitalType == 1 ? "ingame_money3d" : "money_soldiers";

        if (UISceneLoading.Instance != null)
        {
            string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 685);
            UISceneLoading.Instance.Play(str);
        }

        List<PreloadAssetInfo> preloadAssetList = new List<PreloadAssetInfo>();
 
#region Story Game Resource

        if (GameMode == GameController.GameMode.Story)
        {
            //스토리 모드 사용 리소스
            preloadAssetList.Add(PreloadAssetInfo.Create("fx_duel", Utility.CombinePath("effect", "fx_duel"), "fx_duel", 1));
            preloadAssetList.Add(PreloadAssetInfo.Create("fx_troops_down", Utility.CombinePath("effect", "fx_troops_down"), "fx_troops_down", 1));
            preloadAssetList.Add(PreloadAssetInfo.Create("fx_troops_up", Utility.CombinePath("effect", "fx_troops_up"), "fx_troops_up", 1));
        }
#endregion
        preloadAssetList.Add(PreloadAssetInfo.Create("board_effect_00", Utility.CombinePath("effect", "board_effect_00_Prefab"), "board_effect_00_Prefab", 28));
        preloadAssetList.Add(PreloadAssetInfo.Create("board_effect_01", Utility.CombinePath("effect", "board_effect_01_Prefab"), "board_effect_01_Prefab", 4));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_skill_area_nomal", Utility.CombinePath("effect", "fx_skill_area_nomal"), "fx_skill_area_nomal", 13));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_skill_area_corner", Utility.CombinePath("effect", "fx_skill_area_corner"), "fx_skill_area_corner", 2));
        preloadAssetList.Add(PreloadAssetInfo.Create(moneyPrfName, Utility.CombinePath("effect", moneyPrfName), moneyPrfName, 50));
        preloadAssetList.Add(PreloadAssetInfo.Create("BlockInfo", Utility.CombinePath("block", "BlockInfo"), "BlockInfo", 28));
        preloadAssetList.Add(PreloadAssetInfo.Create("BlockInfo_Corner", Utility.CombinePath("block", "BlockInfo_Corner"), "BlockInfo_Corner", 4));
        preloadAssetList.Add(PreloadAssetInfo.Create("ui_game_start", ClientGlobal.AssetBundlePathes.Ui_Prefab_Game, "ui_game_start", 1));

        preloadAssetList.Add(PreloadAssetInfo.Create("ui_stepcounter", ClientGlobal.AssetBundlePathes.Ui_Prefab_Game, "ui_stepcounter", 24));

        preloadAssetList.Add(PreloadAssetInfo.Create("Cursor_Corner", Utility.CombinePath("effect", "board_obj_cursor1_0_Prefab"), "board_obj_cursor1_0_Prefab", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("Cursor_Block", Utility.CombinePath("effect", "board_obj_cursor1_1_Prefab"), "board_obj_cursor1_1_Prefab", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("Fx_18_Support_money", Utility.CombinePath("effect", "Fx_18_Support_money"), "Fx_18_Support_money", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_island_effect", Utility.CombinePath("effect", "fx_island_effect"), "fx_island_effect", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_tourist_bless", Utility.CombinePath("effect", "fx_tourist_bless"), "fx_tourist_bless", 24));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_line_color_block", Utility.CombinePath("effect", "fx_line_color_block"), "fx_line_color_block", 24));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_landmark_finish", Utility.CombinePath("effect", "fx_landmark_finish"), "fx_landmark_finish", 8));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_tour_up", Utility.CombinePath("effect", "fx_tour_up"), "fx_tour_up", 4));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_tourist_gain", Utility.CombinePath("effect", "fx_tourist_gain"), "fx_tourist_gain", 4));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_team_skill1", Utility.CombinePath("effect", "fx_team_skill1"), "fx_team_skill1", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_hero_icon_get", Utility.CombinePath("effect", "fx_hero_icon_get"), "fx_hero_icon_get", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_oopats_activate", Utility.CombinePath("effect", "fx_oopats_activate"), "fx_oopats_activate", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_heroskill_activate", Utility.CombinePath("effect", "fx_heroskill_activate"), "fx_heroskill_activate", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("fx_siren_l", Utility.CombinePath("effect", "fx_siren_l"), "fx_siren_l", 5));
        preloadAssetList.Add(PreloadAssetInfo.Create("construction_zone", Utility.CombinePath("blockbuilding", "construction_zone"), "construction_zone", 10));
        preloadAssetList.Add(PreloadAssetInfo.Create("ani_corner", Utility.CombinePath("block", "ani_corner"), "ani_corner", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("ani_normal", Utility.CombinePath("block", "ani_normal"), "ani_normal", 1));
        preloadAssetList.Add(PreloadAssetInfo.Create("GameUI_OwnerCard", ClientGlobal.AssetBundlePathes.Ui_Prefab_Game, "GameUI_OwnerCard", 1));

        var e = this.heroPreloadDict.GetEnumerator();
        while (e.MoveNext())
        {
            string heroModel = e.Current.Key;
            preloadAssetList.Add(PreloadAssetInfo.Create(heroModel, Utility.CombinePath("character", heroModel), heroModel, e.Current.Value));
        }
        // Cleared after use, so the next game's counts start from zero.
        this.heroPreloadDict.Clear();

        for (int i = 0; i < preloadAssetList.Count; ++i)
        {
            PreloadAssetInfo info = preloadAssetList[i];

            yield return StartCoroutine(PoolManager.CreatePoolInstantiate(info.Key, info.AssetBundleName, info.AssetName, info.Count, PoolManager.PoolMode.Once));

            if (UISceneLoading.Instance != null)
            {
                // Progress is the share of pools finished before this one. With 26 entries the bar
                // shows 0 after the first pool and 25/26 after the last, and then it is set to 1.
                UISceneLoading.Instance.Progress = (float)i / preloadAssetList.Count;
            }
        }

        if (UISceneLoading.Instance != null)
        {
            UISceneLoading.Instance.Progress = 1;
        }

        //미리 다이스를 로드 해두자.
        if (this.PlayerInfos != null)
        {
            // Loads each player's dice model from the dice table, then from the resource table,
            // and then from its bundle.
            for (int i = 0; i < this.PlayerInfos.Count; ++i)
            {
                int iDiceInfoID = this.PlayerInfos[i].PlayerDice;
                CDiceInfo pDiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(iDiceInfoID);
                if (pDiceInfo == null)
                {
                    Debug.LogError("다이스 인덱스 안맞음!!  DiceIdx : " + iDiceInfoID);
                }
                 
                CResDIceInfo pResDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(pDiceInfo.ResIdx);
                if (pResDiceInfo == null)
                {
                    Debug.LogError("리소스 인덱스 안맞음!!  diceInfo.ResIdx : " + pDiceInfo.ResIdx);
                }

                string dicemodel = pResDiceInfo.DiceModelPrefab;
                AssetBundleManagerExtensions.LoadGameObject(Utility.CombinePath("dice3d", dicemodel), dicemodel);
            }
        }
    }

    /// <summary>
    /// Creates the in-game UI pools through InGamePoolManager, currently a single player info
    /// popup.
    /// </summary>
    IEnumerator PreloadInGameUI()
    {
        if (UISceneLoading.Instance != null)
        {
            string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 685);
            UISceneLoading.Instance.Play(str);
            UISceneLoading.Instance.Progress = 0;
        }
        List<PreloadAssetInfo> preloadAssetList = new List<PreloadAssetInfo>();

        preloadAssetList.Add(PreloadAssetInfo.Create("panel(main_ui_player_info_popup)", ClientGlobal.AssetBundlePathes.Ui_Prefab_Game, "panel(main_ui_player_info_popup)", 1));

        for (int i = 0; i < preloadAssetList.Count; ++i)
        {
            PreloadAssetInfo info = preloadAssetList[i];

            yield return StartCoroutine(InGamePoolManager.CreatePoolInstantiate(info.AssetBundleName, info.AssetName, info.Key, info.Count, InGamePoolManager.ObjType.UI));

            if (UISceneLoading.Instance != null)
            {
                UISceneLoading.Instance.Progress = (float)i / preloadAssetList.Count;
            }
        }

        if (UISceneLoading.Instance != null)
        {
            UISceneLoading.Instance.Progress = 1;
        }

    }

    /// <summary>
    /// Loads the InGame scene behind a loading screen. A replay uses the change-scene overlay. A
    /// live PvP match with today's map uses its own screen, and all others use the standard one.
    /// The three preload stages run in order before the scene load starts.
    /// </summary>
    IEnumerator LoadSceneIngame(bool replay = false)
    {
        SingletonGO<NetworkMGR>.Instance.DisconnectPolling();
        if (!replay)
        {
            if (UseTodaysMapSystem && GameMode == GameController.GameMode.Pvp)
            {
                while (UISceneLoadingTodaysMap.Instance == null)
                {
                    yield return null;
                }

                if (UISceneLoadingTodaysMap.Instance != null)
                {
                    UISceneLoadingTodaysMap.Instance.Progress = 0;
                    UISceneLoadingTodaysMap.Instance.Open();
                }
            }
            else
            {
                while (UISceneLoading.Instance == null)
                {
                    yield return null;
                }

                if (UISceneLoading.Instance != null)
                {
                    UISceneLoading.Instance.Progress = 0;
                    UISceneLoading.Instance.Open();
                }
            }
        }
        else if (UIChangeScene.Instance != null)
        {
            UIChangeScene.Instance.Progress = 0;
            UIChangeScene.Instance.Open();
        }

        yield return StartCoroutine(PreloadData());

        yield return StartCoroutine(PreloadAssetBundles());

        yield return StartCoroutine(PreloadResource());

        if (!replay)
        {
            if (UseTodaysMapSystem && GameMode == GameController.GameMode.Pvp)
            {
                if (UISceneLoadingTodaysMap.Instance != null)
                {
                    string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684);
                    UISceneLoadingTodaysMap.Instance.Play(str);
                    UISceneLoadingTodaysMap.Instance.Progress = 0;
                }
            }
            else
            {
                if (UISceneLoading.Instance != null)
                {
                    string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684);
                    UISceneLoading.Instance.Play(str);
                    UISceneLoading.Instance.Progress = 0;
                }
            }
        }

        // Scene activation is held back, so Unity's async progress stops at 0.9. The loop
        // therefore breaks at 0.9 instead of waiting for isDone.
        AsyncOperation operation = MonoSingleton<UnityHelper.SceneManager>.Instance.LoadSceneAsyncOperation(UnityHelper.SceneManager.eSceneType.InGame, UnityEngine.SceneManagement.LoadSceneMode.Single, false);

        while (!operation.isDone)
        {
            if (!replay)
            {
                if (UseTodaysMapSystem && GameMode == GameController.GameMode.Pvp)
                {
                    if (UISceneLoadingTodaysMap.Instance != null)
                    {
                        UISceneLoadingTodaysMap.Instance.Progress = operation.progress;
                    }
                }
                else
                {
                    if (UISceneLoading.Instance != null)
                    {
                        UISceneLoading.Instance.Progress = operation.progress;
                    }
                }
            }
            else if (UIChangeScene.Instance != null)
            {
                UIChangeScene.Instance.Progress = operation.progress;
            }

            if (operation.progress >= 0.9f)
            {
                break;
            }
            yield return null;
        }

        if (!replay)
        {
            if (UseTodaysMapSystem && GameMode == GameController.GameMode.Pvp)
            {
                if (UISceneLoadingTodaysMap.Instance != null)
                {
                    UISceneLoadingTodaysMap.Instance.Progress = 1;
                }
            }
            else
            {
                if (UISceneLoading.Instance != null)
                {
                    UISceneLoading.Instance.Progress = 1;
                }
            }
        }
        else if (UIChangeScene.Instance != null)
        {
            UIChangeScene.Instance.Progress = 1;
        }

        // The bar stays full for 0.5 s. When coming from the lobby, the scene is activated only
        // after the lobby's 0.25 s fade.
        yield return new WaitForSeconds(0.5f);

        if (replay && UIChangeScene.Instance != null)
        {
            UIChangeScene.Instance.Close();
        }

        if (LobbySceneController.Instance != null)
        {
            LobbySceneController.Instance.FadeIn(0.25f,
            () =>
            {
                operation.allowSceneActivation = true;
            });
        }
        else
        {
            operation.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// Story restart path from inside a game. It runs the same three preload stages behind the
    /// standard loading screen and then loads InGame synchronously, without the 0.9 hold.
    /// </summary>
    IEnumerator ReLoadSceneIngame()
    {
        SingletonGO<NetworkMGR>.Instance.DisconnectPolling();
        while (UISceneLoading.Instance == null)
        {
            yield return null;
        }

        UISceneLoading.Instance.Progress = 0;
        UISceneLoading.Instance.Open();

        yield return StartCoroutine(PreloadData());

        yield return StartCoroutine(PreloadAssetBundles());

        yield return StartCoroutine(PreloadResource());

        string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684);
        UISceneLoading.Instance.Play(str);
        UISceneLoading.Instance.Progress = 1;

        UnityEngine.SceneManagement.SceneManager.LoadScene("InGame", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    void ReceivePing(PacketEvent packetEvent)
    {
        MonoSingleton<GameClient>.Instance.OnReceivePing(packetEvent);
    }

    /// <summary>
    /// Keeps the better of the new and previous star counts: StarCount 2 against 3 keeps 3, and
    /// against -1 keeps 2. That value is stored at StageOrder - 1 because StageOrder counts from 1.
    /// A successful stage start continues in ResponseStoryStageStart.
    /// </summary>
    public void ReStartGame()
    {
        stageStar_lastTime = StarCount > stageStar_lastTime ? StarCount : stageStar_lastTime;
        chpterStarList[ModeInfo.StageOrder - 1] = stageStar_lastTime;

        WebRequest.StoryStageStart(ModeInfo.ChapterIDX, ModeInfo.StageIDX, SingletonGO<UserAccount>.Instance.LastStoryStarCount,
            (response) =>
            {
                if (response.Success)
                {                    
                    MonoSingleton<AnalyticsManager>.Instance.StoryReplay();
                }
                ResponseStoryStageStart(response);
            });
    }

    /// <summary>
    /// Does nothing when NextStageIDX is below 1. Otherwise it switches ModeInfo to the next stage,
    /// takes that stage's stored star count and requests the stage start with 0.
    /// </summary>
    public void StartNextStageGame()
    {
        if (ModeInfo.NextStageIDX < 1)
        {
            return;
        }
        CStoryModeInfo pStoryInfo = SingletonGO<TableMGR>.Instance.GetStoryModeInfoByStageId(ModeInfo.NextStageIDX);
        ModeInfo = pStoryInfo;
        stageStar_lastTime = chpterStarList[ModeInfo.StageOrder - 1];

        WebRequest.StoryStageStart(ModeInfo.ChapterIDX, ModeInfo.StageIDX, 0,
            (response) =>
            {
                if (response.Success)
                {                    
                    MonoSingleton<AnalyticsManager>.Instance.StoryNextPlay();
                }
                ResponseStoryStageStart(response);
            });
    }

    /// <summary>
    /// Flags the restart so the coming ReceiveReadyToGo reloads from inside the game. It then
    /// starts a Story match with no start items.
    /// </summary>
    void ResponseStoryStageStart(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            isStoryRestart = true;
            OnGameStart(GameController.GameMode.Story, ModeInfo, new List<int>());
        }
    }

    /// <summary>
    /// Game-client connect error. The error code is read from the event itself, not from a parsed
    /// packet, and it is handled like a lobby connect error, including the message box.
    /// </summary>
    void OnConnectServerError(PacketEvent packetEvent)
    {
        ReceiveMatchingFail(packetEvent);
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);

        int errCode = packetEvent.ErrorCode;

        string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
        string str = ErrorCodeMessage.GetMessage(errCode);

        SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(title, str, true, 5000, ok: () =>
        {
            OnGameServerDissconnectFromLobby();
        });
    }

    /// <summary>
    /// A reconnect error removes the connect-error handlers and shows the code's message in a
    /// popup. It does not run the matching-fail handling.
    /// </summary>
    void OnReconnectServerError(PacketEvent packetEvent)
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, OnConnectServerError);
        MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, OnReconnectServerError);

        int errCode = packetEvent.ErrorCode;

        string str = ErrorCodeMessage.GetMessage(errCode);

        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), str, ok: () =>
        {
            OnGameServerDissconnectFromLobby();
        });
    }

    /// <summary>
    /// Finds every playerList entry with the given UserId and overwrites its character index, level
    /// and type, together with its part and hero arrays, from the JSON dictionary. HeroLevel is
    /// filled only here, not in ReceiveGameUserInfo.
    /// </summary>
    public void UpdatePlayerInfo(IDictionary<string, JToken> userData)
    {
        long userId = (long)((JValue)userData["UserId"]);
        for (int i = 0; i < playerList.Count; i++)
        {
            CNetPlayerInfo playerInfo = playerList[i];

            if (playerInfo.UserId == userId)
            {
                int charIdx = Convert.ToInt32(((JValue)userData["CharIdx"]).Value);
                int charLevel = Convert.ToInt32(((JValue)userData["CharLevel"]));
                int charType = Convert.ToInt32(((JValue)userData["CharType"]));

                playerInfo.CharacterId = charIdx;
                playerInfo.CharLevel = charLevel;
                playerInfo.CharType = charType;

                // An empty part or hero array replaces the index array with an empty one.
                IList oPartArray = (JArray)userData["Oparts"];
                if (oPartArray.Count > 0)
                {
                    playerInfo.OoPartsIdx = new int[oPartArray.Count];
                    playerInfo.OopartsLevel = new int[oPartArray.Count];

                    for (int j = 0; j < oPartArray.Count; j++)
                    {
                        IDictionary<string, JToken> opart = (IDictionary<string, JToken>)oPartArray[j];

                        playerInfo.OoPartsIdx[j] = Convert.ToInt32(((JValue)opart["Idx"]));
                        playerInfo.OopartsLevel[j] = Convert.ToInt32(((JValue)opart["Level"]));
                    }
                }
                else
                {
                    playerInfo.OoPartsIdx = new int[0];
                }

                IList heroArray = (JArray)userData["Heros"];
                if (heroArray.Count > 0)
                {
                    playerInfo.HeroIdx = new int[heroArray.Count];
                    playerInfo.HeroLevel = new int[heroArray.Count];

                    for (int j = 0; j < heroArray.Count; j++)
                    {
                        IDictionary<string, JToken> hero = (IDictionary<string, JToken>)heroArray[j];
                        playerInfo.HeroIdx[j] = Convert.ToInt32(((JValue)hero["Idx"]));
                        playerInfo.HeroLevel[j] = Convert.ToInt32(((JValue)hero["Level"]));
                    }
                }
                else
                {
                    playerInfo.HeroIdx = new int[0];
                }
            }
        }
    }

    /// <summary>
    /// Starts true and is changed only through the property below.
    /// </summary>
    private bool isFirstActivateNaverCafePlug = true;
    public bool IsFirstActivateNaverCafePlug
    {
        get
        {
            return isFirstActivateNaverCafePlug;
        }

        set
        {
            isFirstActivateNaverCafePlug = value;
        }
    }
}
