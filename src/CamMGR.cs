/*
 * Drives the game camera through a four-state machine and caches UI transforms found under the GUI
 * root. Awake builds the state machine. Reset selects Camera.main, looks up the 2D UI camera, its
 * layers and the player bars once, and returns to Start. GameStartEvent runs the intro: it sets
 * the lens, shows the start banner for the game mode, tweens the camera to its overview position
 * and enters Ready. FollowEvent puts a target in m_goFollow and enters Follow. In Follow, each
 * LateUpdate eases the camera toward an offset of that target until the m_NextUnFollowTime
 * deadline passes while m_isZoomOut is true. The state machine calls handlers by name, such as
 * Ready_Enter or Follow_LateUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MonsterLove.StateMachine;
using DG.Tweening;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

public sealed partial class CamMGR : SingletonGO<CamMGR>
{
    /// <summary>
    /// Start is set by Awake and Reset. GameEnd is not a state; GameStart comes only from
    /// GameStartEvent. Ready follows the intro and any end of following. Follow lasts while a
    /// target is tracked.
    /// </summary>
    public enum States
    {
        Start,
        GameStart,
        Ready,
        Follow,
    }

    public const float MAX_HORIZONTAL = 9.5f;
    public const float MAX_VERTICAL = 4f;

    /// <summary>
    /// Created in Awake. Every transition goes through ChangeState so the inspector field
    /// currentState stays in step.
    /// </summary>
    StateMachine<States> m_Fsm = null;

    /// <summary>
    /// Time.time deadline after which Follow_LateUpdate may drop the target. Both FollowEvent paths
    /// set it as the current time plus the follow duration.
    /// </summary>
    float m_NextUnFollowTime = 0;

    /// <summary>
    /// Assigned only by SetDefaultMainCam. GameStart_Enter and Follow_LateUpdate use it without a
    /// null check, so Reset or SetDefaultMainCam must run before GameStartEvent or FollowEvent.
    /// </summary>
    Camera m_cam = null;
    public CamMGR.States GetState()
    {
        return m_Fsm.State;
    }
    public Camera GetCurrentCam()
    {
        return m_cam;
    }

    /// <summary>
    /// With more than three players, slots 2 and 3 are swapped before the test, the same swap
    /// GetPlayerBarRoot uses. With four players, index 2 becomes 3 and returns true, while index 3
    /// becomes 2 and returns false. With three or fewer players, only index 3 returns true.
    /// </summary>
    public bool IsPlayer4(int index)
    {
        if (GameController.Instance.PlayerCount > 3)
        {
            switch (index)
            {
                case 2:
                    index = 3;
                    break;
                case 3:
                    index = 2;
                    break;
            }
        }

        return (index == 3);
    }

    /// <summary>
    /// Filled by Reset in the order 1p, 2p, 3p, 4p. An entry is null when its child path is not
    /// found.
    /// </summary>
    Transform[] m_PlayerBarRoots = null;
    public Transform GetPlayerBarRoot(int index)
    {
        // The bounds check runs on the index before the swap. The swap only exchanges 2 and 3, so
        // it cannot leave the array's range.
        if(m_PlayerBarRoots == null || index < 0 || index >= m_PlayerBarRoots.Length)
        {
            return null;
        }

        int playerCount = GameController.Instance.PlayerCount;
        // With four players, slot 2 is served by the 4p bar and slot 3 by the 3p bar.
        if (playerCount > 3)
        {
            switch (index)
            {
                case 2:
                    index = 3;
                    break;
                case 3:
                    index = 2;
                    break;
            }
        }

        Debug.LogFormat("GetPlayerBarRoot ==> {0}", m_PlayerBarRoots[index]);
        return m_PlayerBarRoots[index];


    }

    /// <summary>
    /// Shared with Reset, which sets the same field. Whichever runs first caches the LayerOnLand
    /// transform.
    /// </summary>
    Transform _trCamLayerOnLand = null;
    public Transform GetLayerOnLand()
    {
        // A failed lookup leaves the field null, so the search is repeated on the next call.
        if(_trCamLayerOnLand == null)
        {
            UIRoot root = GuiMGR.Instance.GetRoot();
            if (root != null)
            {
                Transform camera2DTransform = root.transform.Find("Camera2D");
                if (camera2DTransform != null)
                {
                    _trCamLayerOnLand = camera2DTransform.Find("LayerOnLand");
                }
            }
        }
        return _trCamLayerOnLand;
    }

    /// <summary>
    /// Camera component on the Camera2D child of the GUI root. It is assigned only inside Reset.
    /// </summary>
    Camera m_UiCam = null;

    /// <summary>
    /// Current follow target. Null means nothing is tracked, and Follow_LateUpdate falls back to
    /// Ready when it finds null.
    /// </summary>
    [SerializeField] GameObject m_goFollow = null;

    public float m_fZoomInTime = 0.4f;
    /// <summary>
    /// Duration of the tween that Ready_Enter plays back to the overview position.
    /// </summary>
    public float m_fZoomOutTime = 0.7f;

    /// <summary>
    /// Scale applied to the overview offset while following. At 0.7 the camera sits at 70% of that
    /// offset from the target, so it is closer than in Ready.
    /// </summary>
    public float m_fZoomValue = 0.7f;

    /// <summary>
    /// Inspector mirror of the state machine, written only by ChangeState.
    /// </summary>
    [SerializeField]
    CamMGR.States currentState;

    Transform m_TopCenterPanel = null;

    /// <summary>
    /// LayerPopup under Camera2D. m_trUiDepth100 is LayerDepth10 under IndicateCamera2D. Both stay
    /// null until Reset finds them.
    /// </summary>
    Transform m_trUiDepth50 = null;
    Transform m_trUiDepth100 = null;

    public Camera GetCurrentUiCam()
    {
        return m_UiCam;
    }
    public Transform GetDepth50()
    {
        return m_trUiDepth50;

    }
    public Transform GetTopCenterPanel()
    {
        return m_TopCenterPanel;
    }

    public Transform GetDepth100()
    {
        return m_trUiDepth100;
    }

    /// <summary>
    /// The state machine must exist before any ChangeState call, so it is built here rather than in
    /// Reset.
    /// </summary>
    public void Awake()
    {
        m_Fsm = StateMachine<CamMGR.States>.Initialize(this);
        ChangeState(CamMGR.States.Start);
    }

    public void SetDefaultMainCam()
    {
        m_cam = Camera.main;
    }

    /// <summary>
    /// Each call refreshes the camera, the zoom-out flag and the state. The GUI lookups run only
    /// while root is still null, so once root is cached, a child that was missing on that first
    /// pass is not searched for again.
    /// </summary>
    public void Reset()
    {
        m_isZoomOut = true;

        SetDefaultMainCam();

        if (root == null)
        {
            root = SingletonGO<GuiMGR>.Instance.GetRoot();

            if (root != null)
            {
                if (camera2D == null)
                {
                    camera2D = root.transform.Find("Camera2D");

                    if (camera2D != null)
                    {
                        m_UiCam = camera2D.GetComponent<Camera>();
                        // Paths are relative to Camera2D. Find returns null for a missing path and
                        // the field keeps that null.
                        m_TopCenterPanel = camera2D.Find("UI_Layer/Top_Center/Top_Center_Panel");

                        m_trUiDepth50 = camera2D.Find("LayerPopup");
                        _trCamLayerOnLand = camera2D.Find("LayerOnLand");

                        Transform playerbar_1 = null;
                        Transform playerbar_2 = null;
                        Transform playerbar_3 = null;
                        Transform playerbar_4 = null;

                        playerbar_1 = camera2D.Find("UI_Layer/PlayerBar/1p");
                        playerbar_2 = camera2D.Find("UI_Layer/PlayerBar/2p");
                        playerbar_3 = camera2D.Find("UI_Layer/PlayerBar/3p");
                        playerbar_4 = camera2D.Find("UI_Layer/PlayerBar/4p");

                        // Array position 0 to 3 matches 1p to 4p; GetPlayerBarRoot applies the
                        // four-player swap on top of this order.
                        m_PlayerBarRoots = new Transform[]{
                            playerbar_1,
                            playerbar_2,
                            playerbar_3,
                            playerbar_4
                        };
                    }
                }

                if (Indicatecamera2D == null)
                {
                    Indicatecamera2D = root.transform.Find("IndicateCamera2D");

                    if (Indicatecamera2D != null)
                    {
                        m_trUiDepth100 = Indicatecamera2D.Find("LayerDepth10");
                    }
                }

                if (fade == null)
                {
                    fade = root.transform.Find("fade");

                    if (fade != null)
                    {
                        // The fade overlay starts hidden once it is found.
                        fade.gameObject.SetActive(false);
                    }
                }
            }
        }

        // Returns to Start even from Follow. m_goFollow is left as it is until GameStart_Enter
        // clears it.
        ChangeState(CamMGR.States.Start);
    }

    /// <summary>
    /// Cached children of the GUI root. Each is assigned at most once, through Reset's null guards.
    /// </summary>
    private Transform camera2D = null;
    private Transform Indicatecamera2D = null;
    private Transform fade = null;
    private UIRoot root = null;

    /// <summary>
    /// Wraps a single move into a list so both overloads share ProcMove.
    /// </summary>
    void RequestToMove(CameraMoveInfo _info, bool _isZoomIn = true)
    {
        List<CameraMoveInfo> requestMoveList = new List<CameraMoveInfo>() { _info };
        RequestToMove(requestMoveList, _isZoomIn);
    }

    /// <summary>
    /// The coroutine is started but not awaited. Two requests in a row run side by side and tween
    /// the same transform.
    /// </summary>
    void RequestToMove(List<CameraMoveInfo> _infos, bool _isZoomIn = true)
    {
        StartCoroutine(ProcMove(_infos, _isZoomIn));
    }

    /// <summary>
    /// Runs the moves one after another: the camera tweens to each position over its time with its
    /// ease (turning toward its look point over LookTime, when one is given) and the next move
    /// starts when it is done. The zoom flag only says which way the camera goes.
    /// </summary>
    IEnumerator ProcMove(List<CameraMoveInfo> _infos, bool _isZoomIn)
    {
        // Without a list or a camera, nothing moves and the coroutine ends at once.
        if (_infos == null || m_cam == null)
            yield break;

        for (int i = 0; i < _infos.Count; ++i)
        {
            CameraMoveInfo info = _infos[i];
            // Snapping is off, so the tween passes through fractional positions.
            m_cam.transform.DOMove(info.Pos, info.Time, false).SetEase(info.EaseType);
            if (info.LookTime > 0f)
            {
                m_cam.transform.DOLookAt(info.Look, info.LookTime, AxisConstraint.None);
            }
            // The next move waits only for Time. A LookTime longer than Time keeps rotating while
            // the next position tween runs.
            yield return new WaitForSeconds(info.Time);
        }
    }

    public bool IsFollowing(GameObject _g)
    {
        // A null argument never counts as followed, even when no target is set.
        if (_g == null) return false;
        return m_goFollow == _g;
    }

    /// <summary>
    /// Lens values copied onto the camera at the start of GameStart_Enter.
    /// </summary>
    [SerializeField] float nearClipPlane = 10f;
    [SerializeField] float farClipPlane = 500f;
    [SerializeField] float fieldOfView = 8f;

    /// <summary>
    /// Fallbacks used when LandMGR has no camera transform for the map size. Size 7 uses the 7x7
    /// values and any other size the 9x9 ones. For 7x7, start and destination are the same point.
    /// </summary>
    static readonly Vector3 StartPosition9x9 = new Vector3(222.5f, 200.6f, -135.4f);
    static readonly Vector3 DestinationPosition9x9 = new Vector3(135.3f, 120.8f, -135.4f);
    static readonly Quaternion DestinationRotation9x9 = Quaternion.Euler(new Vector3(32f, -45f, 0f));

    static readonly Vector3 StartPosition7x7 = new Vector3(113, 101.2f, -113);
    static readonly Vector3 DestinationPosition7x7 = new Vector3(113, 101.2f, -113);
    static readonly Quaternion DestinationRotation7x7 = Quaternion.Euler(new Vector3(32f, -45f, 0f));

    /// <summary>
    /// Prefers the local position of the map's start camera transform, falling back to the
    /// constants.
    /// </summary>
    Vector3 StartPosition
    {
        get
        {
            int mapSize = SingletonGO<AppMGR>.Instance.SettingInfo.MapSize;
            Transform mapCameraTransform = SingletonGO<LandMGR>.Instance.GetCameraTransformStart(mapSize);
            if(mapCameraTransform != null)
            {
                return mapCameraTransform.localPosition;
            }

            return (mapSize == 7) ? StartPosition7x7 : StartPosition9x9;
        }
    }

    /// <summary>
    /// Read as an offset by GetDestinationCameraPosition. It is an absolute position only when the
    /// target is the origin and the zoom is 1.
    /// </summary>
    Vector3 EndPosition
    {
        get
        {
            int mapSize = SingletonGO<AppMGR>.Instance.SettingInfo.MapSize;
            Transform mapCameraTransform = SingletonGO<LandMGR>.Instance.GetCameraTransformEnd(mapSize);
            if (mapCameraTransform != null)
            {
                return mapCameraTransform.localPosition;
            }

            return (mapSize == 7) ? DestinationPosition7x7 : DestinationPosition9x9;
        }
    }

    /// <summary>
    /// Uses the transform from GetCameraTransformStart, the same one StartPosition uses, and falls
    /// back to the 7x7 or 9x9 rotation.
    /// </summary>
    Quaternion EndRotation
    {
        get
        {
            int mapSize = SingletonGO<AppMGR>.Instance.SettingInfo.MapSize;
            Transform mapCameraTransform = SingletonGO<LandMGR>.Instance.GetCameraTransformStart(mapSize);
            if (mapCameraTransform != null)
            {
                return mapCameraTransform.localRotation;
            }

            return (SingletonGO<AppMGR>.Instance.SettingInfo.MapSize == 7) ? DestinationRotation7x7 : DestinationRotation9x9;
        }
    }

    /// <summary>
    /// The intro runs in order. It sets the lens and camera pose, then shows the start banner and
    /// holds for 1.5 s. Next it jumps to the start position and tweens to the destination, then
    /// recycles the banner and enters Ready.
    /// </summary>
    IEnumerator GameStart_Enter()
    {
        m_cam.nearClipPlane = nearClipPlane;
        m_cam.farClipPlane = farClipPlane;
        m_cam.fieldOfView = fieldOfView;

        CameraScaleByNGUI cameraScale = m_cam.GetComponent<CameraScaleByNGUI>();
        if(cameraScale != null)
        {
            // A Config.ratio of 0 selects scale mode value 1 and any other ratio selects 0.
            cameraScale.UpdateScaleMode((AppMGR.UIScaleMode)(Config.ratio == 0 ? 1 : 0));
        }

        // The destination is EndPosition, because the target is the origin and the zoom is 1.
        Vector3 startPosition = StartPosition;
        Vector3 destinationPosition = GetDestinationCameraPosition(Vector3.zero, 1f);
        Transform mapCameraTransform = SingletonGO<LandMGR>.Instance.GetCameraTransformStart(SingletonGO<AppMGR>.Instance.SettingInfo.MapSize);
        
        // With a map camera transform, the camera waits at that pose. Otherwise it waits at the
        // destination facing the origin, then jumps to the constant start at the hold's end. For a
        // 9x9 map that jump is to (222.5, 200.6, -135.4), followed by a tween back to (135.3,
        // 120.8, -135.4).
        if (mapCameraTransform != null)
        {
            startPosition = mapCameraTransform.localPosition;
            m_cam.transform.position = startPosition;
            m_cam.transform.eulerAngles = mapCameraTransform.eulerAngles;
        }
        else
        {
            m_cam.transform.position = GetDestinationCameraPosition(Vector3.zero, 1f);
            m_cam.transform.LookAt(Vector3.zero);
        }
        // Clears any old target so a later Follow does not resume it.
        m_goFollow = null;

        // UI를 먼저 설정한다.
        var uiGameStart = UnityHelper.PoolManager.Spawn<UI_GameStart>("ui_game_start", false);
        // The banner comes from a pool, so it is reset and re-parented before each use.
        uiGameStart.Reset();
        uiGameStart.Parent = GameCommon.Anchor_Center;
        uiGameStart.CachedTransform.ResetLocalTransform();
        uiGameStart.SetActive(true);

        // Only replay Story and the Challenge and default modes call Play here. Pvp and non-replay
        // Story only set their texts.
        switch (GameController.Instance.Mode)
        {
            case GameController.GameMode.Story:
                if (SingletonGO<AppMGR>.Instance.ModeInfo != null)
                {
                    uiGameStart.SetStory(
                        SingletonGO<StrMGR>.Instance.GetString(SingletonGO<AppMGR>.Instance.ModeInfo.StageNameStrIdx),
                        SingletonGO<AppMGR>.Instance.ModeInfo.StageOrder);
                }

                if (GameClient.Instance.ReplayMode)
                {
                    uiGameStart.Play();
                }

                break;

            case GameController.GameMode.Pvp:
                var chapter = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
                string mapName = string.Empty;

                // The Thailand target resolves the map name through chapter and stage-level
                // tables. Table results are used without null checks, so a missing row throws and
                // ends the coroutine before the camera moves.
                if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
                {
                    var StageData = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterIdAndStageLevel(chapter.ChapterID, SingletonGO<AppMGR>.Instance.SettingInfo.StageNum);
                    var StageResInfo = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(StageData.StageIDX);
                    mapName = StageResInfo.TxtStgName;
                }
                else
                {
                    // Other service targets look the map up directly by StageNum.
                    var mapData = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromIdx(SingletonGO<AppMGR>.Instance.SettingInfo.StageNum);
                    var mapResInfo = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(mapData.MapIdx);
                    mapName = mapResInfo.TxtStgName;
                }

                uiGameStart.SetArena(
                    SingletonGO<AppMGR>.Instance.SettingInfo.StageNum,
                    mapName);

                break;

            case GameController.GameMode.Challenge:
                uiGameStart.Play();
                break;

            default:
                uiGameStart.Play();
                break;
        }

        // Gives the banner 1.5 s before the camera starts moving.
        yield return new WaitForSeconds(1.5f);
        m_cam.transform.position = startPosition;
		Tweener tween = m_cam.transform.DOMove(destinationPosition, gameStartMovingDuration, false);
		// The tween is not independent of Time.timeScale, matching the scaled WaitForSeconds that
		// follows.
		tween.SetUpdate (false);
		tween.SetEase(Ease.InOutQuad);
		yield return new WaitForSeconds(gameStartMovingDuration);

        if (uiGameStart != null)
        {
            uiGameStart.Recycle();
        }

        // Ready then tweens to the destination again, where the camera already is.
        ChangeState(CamMGR.States.Ready);
    }

    public float gameStartMovingDuration = 1.5f;
    public void GameStartEvent()
    {
        ChangeState(CamMGR.States.GameStart);
    }

    /// <summary>
    /// True lets Follow end on its own, through the deadline check in Follow_LateUpdate or through
    /// UnFollowEvent. FollowEventRoutine holds it false while stepping through its targets.
    /// </summary>
    bool m_isZoomOut = true;
    /// <summary>
    /// Eases back to the overview position over m_fZoomOutTime with OutExpo, and finishes when
    /// ProcMove's wait ends.
    /// </summary>
    IEnumerator Ready_Enter()
    {
        CameraMoveInfo zoomInfo = new CameraMoveInfo(GetDestinationCameraPosition(Vector3.zero, 1f), Vector3.zero, m_fZoomOutTime, Ease.OutExpo);
        yield return StartCoroutine(ProcMove(new List<CameraMoveInfo>() { zoomInfo }, false));
    }

    /// <summary>
    /// Only logs in the editor. All camera motion in Follow comes from Follow_LateUpdate.
    /// </summary>
    IEnumerator Follow_Enter()
    {
        if (UnityEngine.Application.isEditor)
        {
            UnityEngine.Debug.LogWarningFormat("<color=red>Follow Enter ==> {0}</color>", m_goFollow);
        }

        yield return null;
    }

    /// <summary>
    /// Single entry point for transitions, keeping currentState equal to the machine's state.
    /// </summary>
    void ChangeState(CamMGR.States state)
    {
        m_Fsm.ChangeState(state);
        currentState = state;
    }
    /// <summary>
    /// Runs after the frame's Update calls, so it reads the target's position for this frame.
    /// </summary>
    void Follow_LateUpdate()
    {
        // A destroyed or cleared target ends following at once.
        if (m_goFollow == null)
        {
            ChangeState(CamMGR.States.Ready);
            return;
        }

        Vector3 targetPosition = m_goFollow.transform.position;

        // Example with the 9x9 fallback offset, a target at (10, 0, 5) and zoom 0.7. The result is
        // (10 + 94.71, 84.56, 5 - 94.78) = (104.71, 84.56, -89.78).
        Vector3 newPos = GetDestinationCameraPosition(targetPosition, m_fZoomValue);
        Vector3 curPos = m_cam.transform.position;
        // The velocity starts at zero every frame. With a 0.05 s smooth time, each frame covers
        // only part of the remaining distance.
        Vector3 vel = Vector3.zero;

        m_cam.transform.position = Vector3.SmoothDamp(m_cam.transform.position, newPos, ref vel, 0.05f);

        // While m_isZoomOut is false, the deadline is ignored and the camera keeps following.
        if (m_Fsm.State != CamMGR.States.Ready && Time.time > m_NextUnFollowTime && m_isZoomOut)
        {
            m_goFollow = null;
            ChangeState(CamMGR.States.Ready);
        }
    }

    /// <summary>
    /// Follows for 1.5 s by default.
    /// </summary>
    public void FollowEvent(GameObject target, bool isZoomOutAfterDone = true)
    {
        FollowEvent(target, 1.5f, isZoomOutAfterDone);
    }

    /// <summary>
    /// The target is only taken in Ready or Follow. In Start or GameStart, the deadline and zoom
    /// flag are still updated but no target is set.
    /// </summary>
    public void FollowEvent(GameObject target, float followTime, bool isZoomOutAfterDone = true)
    {
        if(UnityEngine.Application.isEditor)
        {
            UnityEngine.Debug.LogWarningFormat("<color=red>FollowEvent Single ==> State : {0}</color>", m_Fsm.State);
        }

        // With zoom disabled in Config, nothing changes, not even the deadline.
        if(!Config.GetIsZoom())
        {
            return;
        }

        // From Ready this starts following. From Follow it only retargets, so the camera slides to
        // the new target without re-entering the state.
        if (m_Fsm.State == CamMGR.States.Ready)
        {
            m_goFollow = target;
            ChangeState(CamMGR.States.Follow);
        }
        else if (m_Fsm.State == CamMGR.States.Follow)
        {
            m_goFollow = target;
        }

        m_isZoomOut = isZoomOutAfterDone;
        m_NextUnFollowTime = Time.time + followTime;
    }

    /// <summary>
    /// Returns the summed wait so the caller can time its own steps. Example: one target whose
    /// BlockEventObject has m_AllAniTime 1.2 and one with none gives [1.2, 2] and returns 3.2.
    /// </summary>
    public float FollowEvent(List<GameObject> targetList, bool possess = true)
    {
        if (UnityEngine.Application.isEditor)
        {
            UnityEngine.Debug.LogWarningFormat("<color=red>FollowEvent Multi</color>");
        }

        float totalTime = 0f;
        List<float> timeList = GetCamWaitingTime(targetList, out totalTime);

        // The sequence runs only when zoom is enabled and possess is true. The deadline below is
        // set either way.
        if (Config.GetIsZoom() && possess)
        {
            StartCoroutine(FollowEventRoutine(targetList, timeList));
        }
        m_NextUnFollowTime = Time.time + totalTime;

        return totalTime;
    }

    /// <summary>
    /// Visits each target for its time with zoom-out blocked. It then re-selects the last target
    /// and re-allows zoom-out, so Follow ends at the next LateUpdate once the deadline is past.
    /// </summary>
    IEnumerator FollowEventRoutine(List<GameObject> targetList, List<float> timeList)
    {
        // A null or empty list only re-allows zoom-out. This is the path taken when
        // GetCamWaitingTime returned null.
        if (targetList == null || targetList.Count == 0)
        {
            m_isZoomOut = true;
            yield break;
        }

        if (UnityEngine.Application.isEditor)
        {
            UnityEngine.Debug.LogWarningFormat("<color=red>FollowEventRoutine ==> {0}</color>", timeList.Count);
            for (int i = 0; i < targetList.Count; i++)
            {
                UnityEngine.Debug.LogWarningFormat("<color=cyan>Target ==> {0}, Time: {1}</color>", targetList[i], timeList[i]);
            }

            UnityEngine.Debug.LogWarningFormat("<color=green>Current State: {0}</color>", m_Fsm.State);
        }

        m_isZoomOut = false;
        for (int index = 0; index < timeList.Count; ++index)
        {
            m_goFollow = targetList[index];

            // Enters Follow only from Ready. In Start or GameStart, the target is set but the
            // camera does not track it.
            if (m_Fsm.State == CamMGR.States.Ready)
            {
                ChangeState(CamMGR.States.Follow);
            }
            
            yield return new WaitForSeconds(timeList[index]);
        }
        
        // Re-selects the last target in case something cleared m_goFollow during the final wait.
        m_goFollow = targetList[targetList.Count - 1];
        m_isZoomOut = true;
    }

    /// <summary>
    /// Each entry is dereferenced for GetComponent. A null or empty list gives a null result and a
    /// total of 0.
    /// </summary>
    List<float> GetCamWaitingTime(List<GameObject> targetList, out float totalTime)
    {
        totalTime = 0f;
        if (targetList == null || targetList.Count == 0)
        {
            return null;
        }

        List<float> timeList = new List<float>();
        for (int i = 0; i < targetList.Count; ++i)
        {
            BlockEventObject beo = targetList[i].GetComponent<BlockEventObject>();
            if (beo != null)
            {
                timeList.Add(beo.m_AllAniTime);
                totalTime += beo.m_AllAniTime;
            }
            else
            {
                // Targets without a BlockEventObject get a fixed 2 s.
                timeList.Add(2f);
                totalTime += 2f;
            }
        }
        return timeList;
    }

    /// <summary>
    /// Ignored while a multi-target sequence holds m_isZoomOut false.
    /// </summary>
    public void UnFollowEvent()
    {
        if (UnityEngine.Application.isEditor)
        {
            UnityEngine.Debug.LogWarningFormat("<color=red>UnFollowEvent ==> State : {0}, IsZoomOut : {1}</color>", m_Fsm.State, m_isZoomOut);
        }

        if (m_Fsm.State == CamMGR.States.Follow && m_isZoomOut)
        {
            ChangeState(CamMGR.States.Ready);
        }
    }

    /// <summary>
    /// Ends following regardless of m_isZoomOut. It does not clear m_goFollow or stop
    /// FollowEventRoutine, which re-enters Follow at its next target because it switches from
    /// Ready.
    /// </summary>
    public void UnFollowiImmediate()
    {
        if (m_Fsm.State == CamMGR.States.Follow)
        {
            ChangeState(CamMGR.States.Ready);
        }
    }

    /// <summary>
    /// Scales the overview offset and adds it to the target. At the origin with zoom 1 this is
    /// EndPosition itself.
    /// </summary>
    Vector3 GetDestinationCameraPosition(Vector3 targetPosition, float zoom)
    {
        return targetPosition + EndPosition * zoom;
    }
}
