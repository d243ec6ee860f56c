/*
 * Manages the 3D dice shown for each roll: it preloads dice models into a per-model pool, plays
 * the throw animation for the rolled values and turns the result into a board destination with
 * on-screen feedback. A roll starts when RequestToRollDiceForPhaseProgress or SetDiceValue creates
 * the pending DiceResult. ThrowDice then waits until that result is ready and starts LoadDice3D
 * and ProcRollDice together. LoadDice3D activates pooled dice and tweens them, while ProcRollDice
 * times its steps from the animation of the first active die and reads the pending result and
 * History. At the end the dice are deactivated, never destroyed, so the pool can hand them out
 * again on the next roll.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;
using UnityHelper.AssetBundles;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;

/// <summary>
/// One pooled dice model instance together with the components and effects attached to it during a
/// roll; DestroyDiceObj clears the two effect fields and deactivates Instance.
/// </summary>
public class CachingDice
{
    /// <summary>
    /// An inactive Instance marks the entry as free: CreateDice hands out the first entry whose
    /// Instance has activeSelf false.
    /// </summary>
    public GameObject Instance = null;
    public Animation Animation = null;
    public AudioSourceControl AudioSourceControl = null;
    /// <summary>
    /// Child transform named "dice", looked up the first time a dice effect is attached and reused
    /// on later rolls.
    /// </summary>
    public Transform DiceParent = null;

    public GameObject DiceEffect = null;
    public GameObject GroundEffect = null;
} 

public sealed class DiceMGR : SingletonGO<DiceMGR>
{
    private const string DiceAssetBundleName = "dice3d";
    /// <summary>
    /// Prefix of the Animation state that shows a face; a value of 4 plays "dice3d_4".
    /// </summary>
    private const string DiceAnimationStateName = "dice3d_";
    public const int GodDiceIndex = 99900;
    public const int DangerDiceIndex = 444;

    /// <summary>
    /// Sentinel for "no critical value", kept far outside the 1 to 6 face range.
    /// </summary>
    public const int DiceCriticalValueDefault = -1000;

    private GameObject DiceWall = null;
    private GameObject m_DiceWorldPaticleObj = null;

    private GameObject m_DiceBG = null;
    private GameObject GO_DiceCam = null;

    /// <summary>
    /// Rolls recorded by ProcRollDice in the order they were thrown;
    /// GetDiceDoubleCountForActivePlayer walks it backwards from the newest entry.
    /// </summary>
    private List<DiceResult> History { get; set; }

    /// <summary>
    /// Throw start points indexed by player index (with 2 and 3 swapped in team PVP), so the player
    /// index must fall in 0..3.
    /// </summary>
    public List<Vector3> DiceStartPos = new List<Vector3>
    {
        new Vector3 (-25f, 0f, -25f),
        new Vector3 (25f, 0f, 25f),
        new Vector3 (10f, -10f, -40f),
        new Vector3 (30f, -10f, -10f),
    };

    public List<Vector3> DiceEndPos = new List<Vector3>
    {
        new Vector3 (-3.5f, 0f, -3f),
        new Vector3 (3f, 0f, 3.5f),
        new Vector3 (2.3f, 0f, -8.7f),
        new Vector3 (8.7f, 0f, -2.3f),
    };

    /// <summary>
    /// Dice pool keyed by model prefab name; each list holds every instance created for that model,
    /// active or not.
    /// </summary>
    private Dictionary<string, List<CachingDice>> cacheDiceDict = new Dictionary<string, List<CachingDice>>();

    /// <summary>
    /// Dice action state compared against the H_SERVERPACKET.DICE_ACTION_STATE_* values; it picks
    /// the danger model and the critical, lucky or danger result UI.
    /// </summary>
    public int m_nState { get; set; }

    public GameUI_DiceButton diceBtnUI;

    public bool IsNextDiceDouble = false;
    public bool IsNextDiceControlled = false;
    UI_DiceNumber diceNumber;
    UI_DiceCriticalNumber diceCriticalNumber;
    private int[] nAniIdx;

    /// <summary>
    /// True while ProcRollDice runs, from its first step until the dice are put away.
    /// </summary>
    public bool IsBusyDice;

    /// <summary>
    /// Any nonzero value shows the stat sprite next to the double marker.
    /// </summary>
    public int UseStat { get; set; }
    public bool m_bDiceCritical { get; set; }

    /// <summary>
    /// Spawns the dice button hidden and preloads the critical button sound, when the sound table
    /// has it, so it can play without a load delay.
    /// </summary>
    void Start()
    {
        diceBtnUI =  InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_DiceButton", false) as GameUI_DiceButton;
        diceBtnUI.gameObject.SetActive(false);

        var diceCriticalSound = SingletonGO<TableMGR>.Instance.SoundInfoData.FindFromId("DICE_BTN_CRITICAL", SoundInfoData.SoundType.FX);
        if(diceCriticalSound != null)
        {
            MonoSingleton<SoundManager>.Instance.LoadAudioClip(diceCriticalSound, SoundInfoData.SoundType.FX);
        }
    }

    /// <summary>
    /// Replaces the pool and History, resets the dice state and removes any leftover world effect,
    /// then starts the three preload coroutines, which run side by side.
    /// </summary>
    public void Reset()
    {
        cacheDiceDict = new Dictionary<string, List<CachingDice>>();

        History = new List<DiceResult>();
        m_nState = 0;

        if (m_DiceWorldPaticleObj != null)
        {
            GameObject.Destroy(m_DiceWorldPaticleObj);
            m_DiceWorldPaticleObj = null;
        }

        StartCoroutine(PreloadDice());
        StartCoroutine(PreloadDestinyDice());
        StartCoroutine(PreloadDangerDIce());
    }

    /// <summary>
    /// Warms the pool with the model used in the danger state, so LoadDice3D finds it already
    /// created when m_nState switches to that model.
    /// </summary>
    IEnumerator PreloadDangerDIce()
    {
        CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(DangerDiceIndex);
        if (resDiceInfo != null)
        {
            var assetName = resDiceInfo.DiceModelPrefab;
            CachingDice cachingDice = null;
            StartCoroutine(CreateDice(DiceAssetBundleName, assetName, (instance) =>
            {
                cachingDice = instance;
            }));

            // This wait ends only when CreateDice hands back an instance. If none is free,
            // CreateDice adds one, so the wait always finishes.
            yield return new WaitWhile(() => cachingDice == null);
        }
    }

    /// <summary>
    /// Preloads the model for GodDiceIndex, the index LoadDice3D uses when the rolling player is an
    /// NPC event player.
    /// </summary>
    IEnumerator PreloadDestinyDice()
    {
        // The index is first resolved through the dice table and then mapped to a resource entry
        // through ResIdx, just as LoadDice3D does.
        CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(GodDiceIndex);
        if (diceInfo != null)
        {
            CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
            if (resDiceInfo != null)
            {
                var assetName = resDiceInfo.DiceModelPrefab;
                CachingDice cachingDice = null;
                StartCoroutine(CreateDice(DiceAssetBundleName, assetName, (instance) =>
                {
                    cachingDice = instance;
                }));

                yield return new WaitWhile(() => cachingDice == null);
            }
        }
        yield return null;
    }

    /// <summary>
    /// Preloads the dice model of every player in turn, waiting for each one before the next; two
    /// players with the same model share one pool list, so the second request only reuses a free
    /// instance.
    /// </summary>
    IEnumerator PreloadDice()
    {
        var playerInfos = SingletonGO<AppMGR>.Instance.PlayerInfos;
        if (playerInfos != null)
        {
            for (int i = 0; i < playerInfos.Count; i++)
            {
                var playerInfo = playerInfos[i];
                // Null player slots are skipped, so only filled slots get a model.
                if (playerInfo == null)
                {
                    continue;
                }
                var diceIndex = playerInfo.PlayerDice;
                
                CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
                if (diceInfo != null)
                {
                    CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
                    if (resDiceInfo != null)
                    {
                        var assetName = resDiceInfo.DiceModelPrefab;
                        CachingDice cachingDice = null;
                        StartCoroutine(CreateDice(DiceAssetBundleName, assetName, (instance) =>
                        {
                            cachingDice = instance;
                        }));

                        yield return new WaitWhile(() => cachingDice == null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The background is optional, and a missing object is ignored.
    /// </summary>
    void SetActiveDiceBG(bool _bActive)
    {
        if(m_DiceBG != null)
        {
            m_DiceBG.SetActive(_bActive);
        }
    }

    /// <summary>
    /// Sets the dice camera's depth to 1 when that camera exists; Camera depth decides the order in
    /// which cameras draw.
    /// </summary>
    public void SetDiceCamDepth()
    {
        if (!GO_DiceCam)
            return;

        Camera diceCam = GO_DiceCam.GetComponent<Camera>();
        diceCam.depth = 1;
    }

    public void ReleaseDiceCam()
    {
        if (!GO_DiceCam)
            return;

        GameObject.Destroy(GO_DiceCam);
    }

    /// <summary>
    /// Deactivates the pooled dice and removes the world effect and dice camera; the pool itself is
    /// kept for reuse.
    /// </summary>
    public void Release()
    {
        DestroyDiceObj();
        if (m_DiceWorldPaticleObj != null)
            GameObject.Destroy(m_DiceWorldPaticleObj);

        if (GO_DiceCam)
            GameObject.Destroy(GO_DiceCam);
    }

    /// <summary>
    /// Turn and phase of the roll being played out; -1 means no move is locked, and
    /// UnlockPlayerMove restores that value.
    /// </summary>
    public int CurrentProgressTurnCount = -1;
    public int CurrentProgressPhaseCount = -1;

    /// <summary>
    /// Pending roll for the current phase; it is non-null between a roll request and
    /// ReleaseDiceValue, and ProcDiceThrowMotion waits on it.
    /// </summary>
    DiceResult DiceToBeOnProgress = null;

    public bool IsDiceToBeOnProgress()
    {
        return (DiceToBeOnProgress != null);
    }

    public void UnlockPlayerMove()
    {
        CurrentProgressPhaseCount = -1;
        CurrentProgressTurnCount = -1;
    }

    public void ReleaseDiceValue()
    {
        DiceToBeOnProgress = null;
    }

    /// <summary>
    /// Starts a new pending roll and records its turn and phase. When needStartTurn is true it
    /// passes diceState, diceType and diceEventState, in that order, to the player's start-of-turn
    /// decision.
    /// </summary>
    public void RequestToRollDiceForPhaseProgress(CPlayer player, int turnCount, int phaseCount, int diceStepType = -1, bool needStartTurn = true,
        int diceState = 0, int diceType = 1,int diceEventState = 0)
    {
        // Creating the result here replaces any earlier pending roll, so a second request before
        // the throw discards the first one's values.
        DiceToBeOnProgress = new DiceResult(player, turnCount, phaseCount, diceStepType);
        CurrentProgressTurnCount = turnCount;
        CurrentProgressPhaseCount = phaseCount;
        object[] param = new object[3] { diceState, diceType, diceEventState };
        if (needStartTurn)
        {
            player.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_TO_START_TURN, param);
        }
    }

    public bool IsReadyToSetValue
    {
        get
        {
            return (DiceToBeOnProgress != null) ? true : false;
        }
    }

    /// <summary>
    /// Stores server dice values into the pending roll. When none exists yet it first creates one
    /// for the current player, turn and phase without starting the turn, so values that arrive
    /// before the request are not lost.
    /// </summary>
    public void SetDiceValue(List<int> values,int DEState)
    {
        if (DiceToBeOnProgress == null)
        {           
            RequestToRollDiceForPhaseProgress(GameController.Instance.CurrentPlayer, GameController.Instance.TurnCurCount, GameController.Instance.PhaseCurCount, -1, false);
        }

        if (DiceToBeOnProgress != null)
        {
            // A null list leaves the pending roll without values, so its IsReady state is left as
            // it was by this call.
            if (values != null)
            {
                DiceToBeOnProgress.SetValues(values, DEState);
            }
        }
    }

    public List<int> DiceValues
    {
        get
        {
            return (DiceToBeOnProgress != null) ? DiceToBeOnProgress.Values : null;
        }
    }

    /// <summary>
    /// Hands the callback a free pooled instance of the named model and creates instances when none
    /// is free. Unity runs a started coroutine up to its first yield, so the callback fires inside
    /// StartCoroutine before the caller's next statement.
    /// </summary>
    private IEnumerator CreateDice(string assetBundleName, string assetName, UnityAction<CachingDice> callback)
    {
        CachingDice cachingDice = null;

        List<CachingDice> diceList = null;

        if (!cacheDiceDict.TryGetValue(assetName, out diceList))
        {
            diceList = new List<CachingDice>();

            cacheDiceDict.Add(assetName, diceList);

            // Each model name is cached once, starting with two instances, enough for a two-dice
            // roll. A roll that needs a third die of the same model finds no inactive entry and
            // adds a further instance below.
            var go = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(assetBundleName, assetName), assetName, null, true);

            CachingDice newDice = new CachingDice();
            newDice.Instance = go;
            newDice.Animation = newDice.Instance.GetComponentInChildren<Animation>(true);
            newDice.AudioSourceControl = newDice.Instance.GetComponentInChildren<AudioSourceControl>();
            newDice.Instance.SetActive(false);

            diceList.Add(newDice);

            var go2 = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(assetBundleName, assetName), assetName, null, true);

            CachingDice newDice2 = new CachingDice();
            newDice2.Instance = go2;
            newDice2.Animation = newDice2.Instance.GetComponentInChildren<Animation>(true);
            newDice2.AudioSourceControl = newDice2.Instance.GetComponentInChildren<AudioSourceControl>();
            newDice2.Instance.SetActive(false);

            diceList.Add(newDice2);
        }

        // The first inactive entry wins; activity is the only thing that marks an instance as in
        // use.
        for (int i = 0; i < diceList.Count; i++)
        {
            if (diceList[i].Instance.activeSelf == false)
            {
                cachingDice = diceList[i];
                break;
            }
        }

        if (cachingDice == null)
        {
            var extraGo = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(assetBundleName, assetName), assetName, null, true);

            cachingDice = new CachingDice();
            cachingDice.Instance = extraGo;
            cachingDice.Animation = cachingDice.Instance.GetComponentInChildren<Animation>(true);
            cachingDice.AudioSourceControl = cachingDice.Instance.GetComponentInChildren<AudioSourceControl>();
            cachingDice.Instance.SetActive(false);

            diceList.Add(cachingDice);
        }

        // The callback runs synchronously inside this coroutine's first step, so callers see their
        // variable set before the next frame.
        if (callback != null)
        {
            callback(cachingDice);
        }

        yield return null;
    }

    /// <summary>
    /// Hides every pooled die and the previous world effect, picks the model for this roll, then
    /// throws one die per value from 1 to 6, 0.1 s apart. Each die gets its effects, its face
    /// animation and its tweens, and the model's sound plays at the end.
    /// </summary>
    IEnumerator LoadDice3D(int _diceIdx, CPlayer _p, List<int> diceValue)
    {
        foreach (var dict in cacheDiceDict)
        {
            for (int i = 0; i < dict.Value.Count; i++)
            {
                var go = dict.Value[i].Instance;
                if (go.activeSelf == true)
                {
                    go.SetActive(false);
                }
            }
        }

        if (m_DiceWorldPaticleObj != null)
        {
            GameObject.Destroy(m_DiceWorldPaticleObj);
            m_DiceWorldPaticleObj = null;
        }

        // An NPC event player always throws the GodDiceIndex model, whatever dice index was passed
        // in.
        int nDiceIdx = ((CNetPlayer)_p).IsNPCEvent ? GodDiceIndex : _diceIdx;

        // 위기
        if(m_nState == H_SERVERPACKET.DICE_ACTION_STATE_DANGER)
        {
            // The danger state overrides both the player's dice and the NPC dice.
            nDiceIdx = DangerDiceIndex;
        }

        CResDIceInfo resDiceInfo = null;
        CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(nDiceIdx);
        // When the index has no dice table entry, it is looked up directly as a resource index.
        if (diceInfo != null)
        {
            resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
        }
        else
        {
            resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(nDiceIdx);
        }
        if (resDiceInfo == null)
        {
            yield return null;
            yield break;
        }

        Vector3 startPoint = Vector3.zero;
        Vector3 endPoint = Vector3.zero;
        string[] diceEffectList = resDiceInfo.DiceEffect;
        string diceEff = string.Empty;
        string groundEff = string.Empty;
        string imageEffect = string.Empty;


        // Slot 0 of the effect list names the effect attached to the die and slot 1 the ground
        // effect; an empty name or "NONE" means no effect.
        if (!string.IsNullOrEmpty(diceEffectList[0]) && diceEffectList[0] != "NONE")
        {
            diceEff = diceEffectList[0];
        }
        if (!string.IsNullOrEmpty(diceEffectList[1]) && diceEffectList[1] != "NONE")
        {
            groundEff = diceEffectList[1];
        }

        if (!string.IsNullOrEmpty(resDiceInfo.DiceEffectImage) && resDiceInfo.DiceEffectImage != "NONE")
        {
            imageEffect = resDiceInfo.DiceEffectImage;
        }

        for (int i = 0; i < diceValue.Count; i++)
        {
            // Values outside 1..6 have no face animation and are skipped; for values {3, 0, 5}
            // only two dice appear, but their order numbers i are 0 and 2.
            if ((diceValue[i] > 6) || (diceValue[i] < 1))
                continue;

            CachingDice cachingDice = null;

            StartCoroutine(CreateDice(DiceAssetBundleName, resDiceInfo.DiceModelPrefab, (instance) =>
            {
                cachingDice = instance;
            }));

            // CreateDice adds an instance when none is free, so this loop ends once the callback
            // has run.
            while (cachingDice == null)
                yield return null;

            cachingDice.Instance.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            cachingDice.Instance.SetActive(true);

            if (!string.IsNullOrEmpty(diceEff))
            {
                var itemName = diceEff;
                var itemPath = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, itemName);
                // The pool is created with two entries in Once mode and keyed by the effect name,
                // and Spawn looks the effect up by that same key.
                PoolManager.CreatePool(itemPath, itemName, diceEffectList[0], 2, PoolManager.PoolMode.Once);
                var diceEffectObj = PoolManager.Spawn(diceEffectList[0]);

                if (cachingDice.DiceParent == null)
                {
                    cachingDice.DiceParent = ComUtils.GetGameObjectInChildren(cachingDice.Instance, "dice").transform;
                }

                diceEffectObj.SetParent(cachingDice.DiceParent);
                diceEffectObj.SetLocalPosition(Vector3.zero);
                diceEffectObj.SetLocalRotation(Vector3.zero);
                diceEffectObj.SetLocalScale(Vector3.one);

                cachingDice.DiceEffect = diceEffectObj;
            }

            if (!string.IsNullOrEmpty(groundEff))
            {
                var itemName = groundEff;
                var itemPath = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, itemName);
                PoolManager.CreatePool(itemPath, itemName, diceEffectList[1], 2, PoolManager.PoolMode.Once);
                var groundObj = PoolManager.Spawn(diceEffectList[1]);

                groundObj.SetParent(cachingDice.Instance.transform);
                groundObj.SetLocalPosition(Vector3.zero);
                groundObj.SetLocalRotation(Vector3.zero);
                groundObj.SetLocalScale(Vector3.one);

                cachingDice.GroundEffect = groundObj;
            }

            // The world image effect is created once per roll, for the first die only, and is kept
            // in m_DiceWorldPaticleObj so ProcRollDice and the next roll can remove it.
            if (!string.IsNullOrEmpty(imageEffect) && i == 0)
            {
                var itemName = imageEffect;
                var itemPath = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, itemName);
                var diceObj = AssetBundleManagerExtensions.LoadAndInstantiate(itemPath, itemName, null, true);
                m_DiceWorldPaticleObj = diceObj;
            }

            int idx = _p.Index;

            cachingDice.Instance.transform.localRotation = Quaternion.identity;

            // In team PVP, players 2 and 3 swap start points, so player 2 throws from
            // DiceStartPos[3] and player 3 from DiceStartPos[2].
            if (TeamMGR.Instance.isTeamPVP)
            {
                if (idx == 2)
                {
                    idx = 3;
                }
                else if (idx == 3)
                {
                    idx = 2;
                }
            }

            cachingDice.Instance.transform.position = DiceStartPos[idx];

            //주사위 개수에 따른 도착 위치 및 애니메이션 설정          
            if (diceValue.Count > 1)
            {
                if (i == 0)
                {
                    endPoint = new Vector3(UnityEngine.Random.Range(-2.5f, -1), 0, UnityEngine.Random.Range(-2.5f, -1));
                }
                else if (i == 1)
                {
                    endPoint = new Vector3(UnityEngine.Random.Range(1, 2.5f), 0, UnityEngine.Random.Range(1, 2.5f));
                }
                else
                {
                    endPoint = new Vector3(UnityEngine.Random.Range(-diceValue[i], diceValue[i]), 0, UnityEngine.Random.Range(-diceValue[i], diceValue[i]));
                }
            }
            else
            {
                endPoint = new Vector3(0, 0, 0);
            }


            if (cachingDice.Animation != null)
            {
                // Stopping first restarts the face animation from its start when a reused die is
                // still playing.
                if (cachingDice.Animation.isPlaying)
                    cachingDice.Animation.Stop();

                cachingDice.Animation.Play(DiceAnimationStateName + diceValue[i].ToString());
            }

            /*미리 위치해둠*/
            if (diceValue.Count > 1)
            {
                if (i == 0)
                    cachingDice.Instance.transform.DOMove(new Vector3(-2.5f, 0, -2.5f), 0.25f).SetDelay(1.2f);
                else if (i == 1)
                    cachingDice.Instance.transform.DOMove(new Vector3(2.5f, 0, 2.5f), 0.25f).SetDelay(1.2f);
            }

            // The throw takes 1 s with a cubic ease-out, and after it the die tilts to (0,45,-35)
            // over 0.25 s following a 0.2 s delay.
            cachingDice.Instance.transform.DOMove(endPoint, 1).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                cachingDice.Instance.transform.DORotate(new Vector3(0, 45, -35), 0.25f).SetDelay(0.2f);
            });

            // Staggers the throws by 0.1 s per die.
            yield return new WaitForSeconds(0.1f);
        }

        //주사위 소리 할당
        MonoSingleton<SoundManager>.Instance.PlaySound(resDiceInfo.Sound, SoundInfoData.SoundType.FX);

        yield return null;
    }


    /// <summary>
    /// 이동 이력을 초기화합니다.
    /// </summary>
    public void ResetHistory()
    {
        History.Clear();
        History = new List<DiceResult>();
    }

    /// <summary>
    /// Counts the consecutive doubles that end History: it walks back from the newest entry while
    /// each roll belongs to the current player, is a normal roll (DiceStepType -1), shares the
    /// newest entry's turn and is a double. It returns 0 for an empty History or when the double
    /// rule setting is -1.
    /// </summary>
    public int GetDiceDoubleCountForActivePlayer()
    {
        if (History == null || History.Count == 0)
        {
            return 0;
        }
        if (SingletonGO<AppMGR>.Instance.SettingInfo.UseDouble == -1)
        {
            return 0;
        }

        CPlayer check = GameController.Instance.CurrentPlayer;

        // Example: entries A turn 4 double, A turn 5 double, A turn 5 double give 2, because the
        // turn 4 entry stops the walk; a newest entry that is not a double gives 0.
        DiceResult last = History[History.Count - 1];
        int BaseTurnCount = last.TurnCount;
        int nDoubleCnt = 0;
        for (int i = History.Count - 1; i >= 0; i--)
        {
            if (History[i].Player != check)
            {
                break;
            }
            if (History[i].DiceStepType != -1)
            {
                break;
            }
            if (History[i].TurnCount != BaseTurnCount)
            {
                break;
            }
            if (History[i].IsDouble == false)
            {
                break;
            }
            nDoubleCnt++;
        }
        return nDoubleCnt;
    }

    /// <summary>
    /// Plays out the roll that ThrowDice started: it records the result, waits out the dice
    /// animation, shows the destination and the number UI with any double, lucky, danger or
    /// critical marks, and plays voices. Finally it puts the dice away and restores the NPC.
    /// </summary>
    IEnumerator ProcRollDice()
    {
        IsBusyDice = true;

        CPlayer currentPlayer = GameController.Instance.CurrentPlayer;
        CBlock startLandBlock = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(currentPlayer);
        SetActiveDiceBG(true);

        // The player is switched to ShowUp before any waiting, so it is visible while the dice
        // fly.
        currentPlayer.ChangeStateEvent(CPlayer.States.ShowUp);

        if (History == null)
        {
            History = new List<DiceResult>();
        }
        int diceEventState = 0;
        int totalScore = 0;
        int nDoubleCnt = 0;
        string _soundId = string.Empty;
        float _SoundDelay = 0;
        if (DiceToBeOnProgress != null)
        {
            // The roll is added to History before counting, so the current double is included in
            // nDoubleCnt.
            History.Add(DiceToBeOnProgress);
            nDoubleCnt = GetDiceDoubleCountForActivePlayer();
            diceEventState = DiceToBeOnProgress.DiceEventState;
            // One to three doubles in a row pick a voice line; any other count, including 0, plays
            // none.
            switch (nDoubleCnt)
            {
                case 1:
                    _soundId = "Double";
                    break;
                case 2:
                    _soundId = "Double_2";
                    break;
                case 3:
                    _soundId = "Double_3";
                    break;
                default: break;
            }
            List<int> diceList = DiceToBeOnProgress.Values;
            for (int i = 0; i < diceList.Count; i++)
            {
                totalScore += diceList[i];		// 다이스 총합
            }           
        }

        float diceAniTime = 0f;
        // Only the first active die found is used, so the wait is one length of its Animation
        // default clip, minus 0.5 s so the result appears just before the dice settle.
        if (cacheDiceDict.Count > 0)
        {
            foreach (var kv in cacheDiceDict)
            {
                bool isBreak = false;
                for (int i = 0; i < kv.Value.Count; i++)
                {
                    var dice = kv.Value[i];
                    var go = dice.Instance;
                    if (go.activeSelf)
                    {
                        Animation ani = dice.Animation;

                        if (ani != null)
                        {
                            diceAniTime += ani.clip.length;
                        }

                        isBreak = true;
                        break;
                    }
                }

                if (isBreak)
                    break;
            }

            yield return new WaitForSeconds(diceAniTime - 0.5f);
        }

        // The destination is found from the tile the player stood on when this coroutine began,
        // with the event bits applied to the sum.
        CBlock destinationLandBlock = GetDestBlock(startLandBlock, totalScore, diceEventState); 

        if (destinationLandBlock != null)
        {
            SingletonGO<LandMGR>.Instance.ShowCursor(destinationLandBlock);
        }

        SingletonGO<LandMGR>.Instance.HideUI();
        /// 이동 시작시 턴 진행 잠금 상태를 해제하도록 합니다.
        UnlockPlayerMove();

        // 주사위 수
        if (DiceToBeOnProgress != null && DiceToBeOnProgress.DiceStepType == -1 && _soundId != string.Empty)
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(_soundId, SoundInfoData.SoundType.VOICE);
            _SoundDelay = MonoSingleton<SoundManager>.Instance.GetPlayTime(_soundId, SoundInfoData.SoundType.VOICE) + 0.5f;
        }

        if (DiceToBeOnProgress != null)
        {
            // 이펙트
            UISprite sptDouble = null;
            UISprite stat = null;
            UILabel tripleText = null;

            // The critical state uses its own number prefab, chosen by service target, and the
            // sprite and label references are taken from whichever prefab is shown.
            if (m_nState == H_SERVERPACKET.DICE_ACTION_STATE_CRITICAL)
            {
                if (diceCriticalNumber == null)
                {
                    string refabName = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea ? "ui_dice_control_num" : "ui_dice_critical_num";
                    
                    string path = Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab, refabName);

                    GameObject obj = InGamePoolManager.SpawnUI(path, refabName, refabName);
                    diceCriticalNumber = obj.GetComponent<UI_DiceCriticalNumber>();
                }

                if (diceCriticalNumber != null)
                {
                    diceCriticalNumber.gameObject.SetActive(true);
                    diceCriticalNumber.Number = totalScore;
                    sptDouble = diceCriticalNumber.sptDouble;
                    stat = diceCriticalNumber.stat;
                    tripleText = diceCriticalNumber.tripleTxt;

                    if (GameController.Instance.CurrentPlayer.IsUserPlayer)
                        Config.GetVibrate();
                }
            }
            else
            {
                if (diceNumber == null)
                {
                    string name = "ui_dice_num";
                    GameObject obj = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, name, name);
                    diceNumber = obj.GetComponent<UI_DiceNumber>();
                }

                // The lucky and danger marks are first hidden and then only the one matching
                // m_nState is shown, so a mark from the previous roll never stays visible.
                if (diceNumber != null)
                {
                    diceNumber.gameObject.SetActive(true);
                    diceNumber.Number = totalScore;
                    diceNumber.SetDelay(1.5f);
                    sptDouble = diceNumber.sptDouble;
                    stat = diceNumber.stat;
                    
                    UISprite luckySpt = diceNumber.lucky;
                    UISprite dangerSpt = diceNumber.danger;

                    luckySpt.gameObject.SetActive(false);
                    dangerSpt.gameObject.SetActive(false);

                    tripleText = diceNumber.tripleTxt;

                    switch (m_nState)
                    {
                        case H_SERVERPACKET.DICE_ACTION_STATE_NONE:
                            luckySpt.gameObject.SetActive(false);
                            dangerSpt.gameObject.SetActive(false);
                            break;

                        case H_SERVERPACKET.DICE_ACTION_STATE_LUCKY:
                            if (luckySpt != null)
                            {
                                luckySpt.spriteName = "lucky";
                                luckySpt.MakePixelPerfect();
                                luckySpt.gameObject.SetActive(true);

                                MonoSingleton<SoundManager>.Instance.PlaySound("DICE_LUCKY", SoundInfoData.SoundType.FX);

                                if (GameController.Instance.CurrentPlayer.IsUserPlayer)
                                    Config.GetVibrate();
                            }                           
                            break;

                        case H_SERVERPACKET.DICE_ACTION_STATE_DANGER:
                            if (dangerSpt != null)
                                dangerSpt.gameObject.SetActive(true);
                            break;
                    }
                }
            }

            if (tripleText != null)
            {
                // The triple text appears only for exactly three doubles in a row.
                tripleText.gameObject.SetActive((nDoubleCnt == 3));
            }
            if (nDoubleCnt > 0)
            {
                if (sptDouble != null)
                {
                    sptDouble.gameObject.SetActive(true);
                    if (sptDouble != null)
                    {
                        // The count is read again from History, so a third double or more switches
                        // the sprite from double to triple.
                        sptDouble.spriteName = ((GetDiceDoubleCountForActivePlayer() < 3) ? "DiceNumber_Double" : "DiceNumber_Triple");
                        sptDouble.MakePixelPerfect();
                    }
                }

                if (stat != null)
                {
                    stat.gameObject.SetActive((UseStat == 0) ? false : true);
                }

                // Every double counts toward the player's double clear condition.
                currentPlayer.AddClearConditionProperty(H_CLEARCONDITIONS.WHAT_COUNT_DOUBLE);
            }
            else
            {
                sptDouble.gameObject.SetActive(false);
            }

            /// 최종 이동 대상지 목표 해제
            ReleaseDiceValue();

            yield return new WaitForSeconds(_SoundDelay + 0.5f);

            MonoSingleton<SoundManager>.Instance.PlaySound(GetDiceValueSound(totalScore), SoundInfoData.SoundType.VOICE);

            // 주사위 효과 제거
            if (m_DiceWorldPaticleObj != null)
            {
                GameObject.Destroy(m_DiceWorldPaticleObj);
                m_DiceWorldPaticleObj = null;
            }
        }

        // Gives the UI 0.5 s more before the dice are put away; the pending roll is cleared again
        // for the case where no roll was pending at the start.
        yield return new WaitForSeconds(0.5f);

        //other release
        DestroyDiceObj();

        SetActiveDiceBG(false);
        ReleaseDiceValue();
        SetNPCEventActive(true);

        IsBusyDice = false;
    }

    /// <summary>
    /// Converts the dice sum into a destination tile: bit 0 of diceEventState halves the distance,
    /// bit 1 doubles it and bit 2 reverses it. Example: a sum of 7 with bits 0 and 2 set gives
    /// -3.5, cast to -3, so the player moves three tiles back; with bits 0 and 1 set it stays 7.
    /// </summary>
    CBlock GetDestBlock(CBlock startBlock, int totalScore,int diceEventState)
    {
        CBlock block = null;

        float value = (float)totalScore;
        if (ComUtils.GetABit(diceEventState, 0) == 1)
        {
            value *= 0.5f;
        }
        if (ComUtils.GetABit(diceEventState, 1) == 1)
        {
            value *= 2;
        }
        if (ComUtils.GetABit(diceEventState, 2) == 1)
        {
            value = -value;
        }

        block = SingletonGO<LandMGR>.Instance.GetLandByDistanceFromLand(startBlock, (int)value);

        return block;
    }

    /// <summary>
    /// Shows or hides the event NPC when one exists, and also turns off its speech text when hiding
    /// it; ThrowDice hides it and ProcRollDice shows it again.
    /// </summary>
    public void SetNPCEventActive(bool value)
    {
        if (null == GameController.Instance.NPC)
        {
            return;
        }

        GameController.Instance.NPC.Visible = value;

        if (value == false)
        {
            GameController.Instance.NPC.TurnOffSayText();
        }
    }

    /// <summary>
    /// Sets the layer on the object and every child; GetComponentsInChildren without its
    /// includeInactive argument skips inactive children.
    /// </summary>
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        Transform[] childTransforms = obj.GetComponentsInChildren<Transform>();

        if (childTransforms.Length > 0)
        {
            for (int i = 0; i < childTransforms.Length; ++i)
            {
                childTransforms[i].gameObject.layer = newLayer;
            }
        }
    }

    /// <summary>
    /// Returns the number voice for a dice sum; with the default -1 it sums the pending roll's
    /// values and returns an empty string when there is no pending roll or it has no values.
    /// </summary>
    string GetDiceValueSound(int _value = -1)
    {
        int diceValue = 0;

        if(_value == -1)
        {
            if (this.DiceToBeOnProgress == null)
                return string.Empty;

            List<int> diceList = this.DiceToBeOnProgress.Values;
            if (diceList == null || diceList.Count == 0)
            {
                return string.Empty;
            }

            for (int i = 0; i < diceList.Count; i++)
            {
                diceValue += diceList[i];
            }
        }
        else
        {
            diceValue = _value;
        }

        return MonoSingleton<SoundManager>.Instance.GetDiceNumberSound(diceValue);
    }

    public void TurnPass()
    {
    }

    public bool IsDiceBtnActive()
    {
        return diceBtnUI != null ? diceBtnUI.IsBtnActive : false;
    }

    /// <summary>
    /// Draws a gauge value from 0 to 99, since the integer form of Random.Range excludes its
    /// maximum.
    /// </summary>
    public void StartDiceProcess()
    {
        int gaugeValue = Random.Range(0, 100);

        StartDiceProcess(gaugeValue);
    }

    /// <summary>
    /// Asks the action manager to run CActionGetDiceValue with the gauge value; the dice values
    /// come back through SetDiceValue.
    /// </summary>
    public void StartDiceProcess(int gaugeValue)
    {
        /// 주사위 던지기 진행
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionGetDiceValue), new object[] { gaugeValue });
    }

    public void ThrowDice()
    {
        StartCoroutine(ProcDiceThrowMotion());
    }

    /// <summary>
    /// Waits until a pending roll exists and reports ready, then throws the current player's dice.
    /// A dice index of 0 falls back to the white dice.
    /// </summary>
    IEnumerator ProcDiceThrowMotion()
    {
        while (DiceToBeOnProgress == null)
        {
            yield return null;
        }

        while (DiceToBeOnProgress.IsReady == false)
        {
            yield return null;
        }

        List<int> values = DiceToBeOnProgress.Values;
        CPlayer p = GameController.Instance.CurrentPlayer;
        int playerIndex = GameController.Instance.GetPlayerIndex(p);
        var playerInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[playerIndex];
        int diceIdx = playerInfo.PlayerDice;

        diceIdx = (diceIdx == 0) ? H_DICE_LIST.DICE_WHITE : diceIdx;
        SetNPCEventActive(false);

        // LoadDice3D is started first so that its dice are active when ProcRollDice measures the
        // animation time.
        StartCoroutine(LoadDice3D(diceIdx, p, values));
        StartCoroutine(ProcRollDice());
    }

    /// <summary>
    /// 생성 되있는 주사위 객체 삭제
    /// </summary>
    public void DestroyDiceObj()
    {
        foreach (var kv in cacheDiceDict)
        {
            for (int i = 0; i < kv.Value.Count; i++)
            {
                var dice = kv.Value[i];

                var go = dice.Instance;
                if (go.activeSelf)
                {
                    go.SetActive(false);
                }

                if (dice.DiceEffect != null)
                {
                    dice.DiceEffect.Recycle();
                    dice.DiceEffect = null;
                }

                if (dice.GroundEffect != null)
                {
                    dice.GroundEffect.Recycle();
                    dice.GroundEffect = null;
                }
            }
        }
    }

    /// <summary>
    /// Stops this component's running coroutines, such as preloads and rolls, when the manager is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
