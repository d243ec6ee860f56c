/*
 * Represents one board square: CreateByBlockInfo builds it from table data by loading the model,
 * filling the UI record m_BlockInfoData and caching named child objects, and SnapIntoWorld must
 * then run to place it and index its build and character pivots. Physics triggers feed players
 * into SteppedByPlayer and UnsteppedByPlayer, and UpdateBlock, called from outside each frame,
 * turns finished visitor moves into land actions through NotifyToVisited.
 * RequestToOccupiedByPlayer and RequestToBuy change owner and level and then refresh the owner tag
 * and construction. The tag and toll helpers keep m_BlockInfoData and the rate label in step with
 * m_nCurRate and m_lCurToll. Per-player dictionaries count visits, steps and captured turns, and
 * story helpers switch a lock prop between three states.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

/// <summary>
/// Derives from CTurnObject, whose Waypoints and CurrentAction are cleared in PassTurn; one
/// instance sits on each block GameObject.
/// </summary>
public class CBlock : CTurnObject
{
    /// <summary>
    /// Building levels. CurBuildLevel LEVEL0 means no land has been bought, and level N reads cost
    /// and toll index N-1, as in GetSalePrice and GetTollFee.
    /// </summary>
    public enum eBuildLevel
    {
        LEVEL0 = 0,
        LEVEL1,
        LEVEL2,
        LEVEL3,
        LEVEL4,
    }

    /// <summary>
    /// Story-mode state; IsConstructureble refuses any block whose state is above NONE.
    /// </summary>
    public enum eStoryState
    {
        NONE = 0,
        LOCK,
        OPEN,
        DESTROY,
    }

    /// <summary>
    /// Duration in seconds of the DOTween move SetPlayersSlot uses to slide each character onto its
    /// pivot.
    /// </summary>
    public const float TweenSecondsCharacterModelGoToLocationInLandBlock = 0.5f;


    //
    // Data for UI
    //
    private GameObject uiStepCounter;
    /// <summary>
    /// Anchor for the step counter, found by name in the factory and moved to one of three local
    /// offsets chosen from the board side.
    /// </summary>
    public Transform m_TrStepCounter { get; private set; }
    private Renderer[] renderers;  //hero dim


    public bool m_IsUp = false;
    public bool m_IsAtCorner = false;
    /// <summary>
    /// Board side computed in the factory as SlotIndex / (countInALine - 1); SnapIntoWorld turns
    /// non-corner blocks on sides 1 and 2 by 180 degrees.
    /// </summary>
    public int m_CornerIndex = -1;
    /// <summary>
    /// Set whenever buildings are destroyed through RequestToDestroyAllBuildings or
    /// RequestToDestoryBuildings; nothing in this class resets it.
    /// </summary>
    public bool m_IsDestroyedForClear = false;
    public GameObject m_GoIcon;
    public GameObject m_GoPan;
    //
    public static int ACTION_VISIT = -1;
    public static int ACTION_EVENT = 0;
    //
    public UISprite m_UiBg;
    /// <summary>
    /// Multiplier label such as x2; hidden in Init and shown by ShowHideFeedOrRate when the rate is
    /// above 1 and the toll is not forced visible.
    /// </summary>
    public UILabel m_UiRate;
    /// <summary>
    /// Looping scale tween on the rate label; CreateTourBuffEffect creates it only when it is null,
    /// and DeleteTourBuffEffect kills it.
    /// </summary>
    Tween uiRateScaleTween;
    public UILabel m_UiTollfee;
    public Transform m_TrTollFee { get; set; }

    // In GameWorld.prefab
    // - LandMarkRate
    //   L Level(1)
    //   L Level(2)
    //   L Level(3)
    public GameObject m_UiLandMarkRate;

    //
    // Data for game logic
    //
    private long m_nMoneyCollentRadio = 1;
    /// <summary>
    /// Record for an effect attached to the block; SteppedByPlayer activates each inactive one and
    /// then drops it from attachEffectList, and IsAttachBlock scans eventType.
    /// </summary>
    public sealed class AttachEffectInfo
    {
        public GameObject obj;
        public string soundId;
        public SoundInfoData.SoundType soundType;
        public int id;
        public int eventType;
    }
    /// <summary>
    /// Created fresh in Init, so it is not null after Awake.
    /// </summary>
    public List<AttachEffectInfo> attachEffectList;
    private int m_nCounter = -1;
    private string m_sNameColor = string.Empty;
    public int PriceForPVP;
    private int m_CurrentID = 0;
    /// <summary>
    /// Holds one component per type; Dictionary.Add in RegisterLandBlockComponent throws when a
    /// second component of the same type is added.
    /// </summary>
    private Dictionary<LandBlockComponent.eType, ILandBlockComponent> components = new Dictionary<LandBlockComponent.eType, ILandBlockComponent>();
    /// <summary>
    /// Default props such as the island sign, space trip and balloon objects; the animation
    /// coroutines read the last entry, so the list must be non-empty when they run.
    /// </summary>
    private List<CBoardObjInfo> m_GoIsLand = new List<CBoardObjInfo>();
    /// <summary>
    /// Raised by each NotifyToVisited call and lowered to the current player count by UpdateBlock
    /// once players have left, which starts the leave animation.
    /// </summary>
    private int m_nBeforePlayerOnCnt = 0;
    /// <summary>
    /// Players standing on the block in arrival order; SetPlayersSlot assigns pivots by this order.
    /// </summary>
    private List<CPlayer> m_playersOnThis = new List<CPlayer>();
    /// <summary>
    /// Scratch list reused by UpdateBlock so Visitor is not changed while it is being iterated.
    /// </summary>
    private List<CPlayer> m_removePlayers = new List<CPlayer>();
    private CPlayer OwnerPlayer { get; set; }
    /// <summary>
    /// Set in NotifyToVisited for block type 18 to the visiting player.
    /// </summary>
    private CPlayer ChaosOwnerPlayer { get; set; }
    /// <summary>
    /// Data for the block info panel; its arrays are sized from MaxBuildLevel in the factory and
    /// later patched by SetTagByBuffRate, SetTollfeeToCityBlock and SetGrowCost.
    /// </summary>
    public UI_BlockInfo.stRecData m_BlockInfoData = new UI_BlockInfo.stRecData();
    private CStageSlotInfo SlotInfo { get; set; }
    /// <summary>
    /// Table row the block was built from; most getters return 0, false or N/A when it is null.
    /// </summary>
    private BlockInfo BaseInfo { get; set; }
    /// <summary>
    /// 현재 건설된 레벨
    /// </summary>
    public eBuildLevel CurBuildLevel { get; set; }
    /// <summary>
    /// 최대 건설할 수 있는 레벨
    /// </summary>
    public eBuildLevel MaxBuildLevel { get; set; }
    /// <summary>
    /// 이전 건설된 레벨
    /// </summary>
    public eBuildLevel PreBuildLevel { get; set; }
    /// <summary>
    /// 건물주의 방문 카운트
    /// </summary>
    public int CountForOwnerVisit { get; set; }
    /// <summary>
    /// Root GameObject of the model; when built by CreateByBlockInfo it is the same object this
    /// component sits on, so Release destroys that object twice over.
    /// </summary>
    public GameObject GOPrefab { get; set; }
    private int Property { get; set; }
    /// <summary>
    /// 착륙한 플레이어
    /// </summary>
    private List<CPlayer> Visitor { get; set; }
    /// <summary>
    /// 빌드 포지션 슬릇
    /// </summary>
    private Dictionary<int, Transform> TrPivots { get; set; }
    /// <summary>
    /// Character pivots keyed by the integer names of the children of character_position, filled in
    /// SnapIntoWorld.
    /// </summary>
    private Dictionary<int, Transform> TrPlayerPivots { get; set; }
    private bool m_bShowUI;
    /// <summary>
    /// When true the toll amount is shown instead of the multiplier; set from ShowTollfeeInBlock
    /// and cleared by the city buff and destroy paths.
    /// </summary>
    private bool isTollFeeOn;
    public eStoryState StoryBlockState;
    /// <summary>
    /// Toll multiplier: raised by SetBuffUp, lowered by SetBuffDown, replaced by
    /// SetBuffRateToCityBlock when owned, and applied by GetTollFee only when above 0.
    /// </summary>
    private int m_nCurRate;
    /// <summary>
    /// City toll from SetTollfeeToCityBlock; ShowHideFeedOrRate does nothing while it is 0 or less.
    /// </summary>
    private long m_lCurToll;
    /// <summary>
    /// Growth percentages that GetToll and GetCost add on top of table values.
    /// </summary>
    private int m_GrowToll;
    private int m_GrowCost;
    /// <summary>
    /// Owner or transport tag instance; destroyed before each replacement.
    /// </summary>
    private GameObject m_GOOwnerTag;
    /// <summary>
    /// Balloon reused across ShowBalloon calls until HideBalloon recycles it and sets the field to
    /// null.
    /// </summary>
    private UI_LandBalloonMessage m_Balloon;
    private Dictionary<CPlayer, int> m_DictCountForPlayerVisit { get; set; }
    private Dictionary<CPlayer, int> m_DictCountForPlayerStep { get; set; }
    /// <summary>
    /// Turns a player has stayed captured: reset to 0 in visit phase 1, raised by
    /// IsCaptureCountBiggerThanLimitForPlayer and removed when the player leaves.
    /// </summary>
    private Dictionary<CPlayer, int> m_DictCountForCapturedTurnCount { get; set; }

    public long CurToll
    {
        get { return m_lCurToll; }
    }

    public GameObject blockBalloon
    {
        // Null when no balloon is shown.
        get { return (m_Balloon != null) ? m_Balloon.gameObject : null; }
    }

    //
    public static CBlock CreateByBlockInfo(CStageSlotInfo slotInfo, BlockInfo blockInfo, bool bIsAtCorner, int countInALine, int newCityIndex = -1)
    {
        // Null inputs give a null block, so callers must check the result.
        if (slotInfo == null || blockInfo == null)
        {
            return null;
        }

        string blockModel = string.Empty;
        string sNameColor = string.Empty;

        // A slot colour index of -1 means model and name colour come from the block model table by
        // block index; otherwise the slot colour table supplies them.
        if (slotInfo.ColorIdx != -1)
        {
            CResSlotColorInfo resSlotColor = SingletonGO<TableMGR>.Instance.GetResSlotColorbyIdx(slotInfo.ColorIdx);
            if (resSlotColor != null)
            {
                blockModel = resSlotColor.BlockModel;
                sNameColor = resSlotColor.LandNameColor;
            }
        }
        else
        {
            CResBlockModelInfo resBlockModelInfo = SingletonGO<TableMGR>.Instance.GetResBlockModelbyBlockIdx(blockInfo.Idx);
            if (resBlockModelInfo != null)
            {
                blockModel = resBlockModelInfo.BlockModel;
                sNameColor = resBlockModelInfo.LandNameColor;
            }
        }

        GameObject goBlock;

        var assetBundleName = blockModel;
        var blockAssetPath = Utility.CombinePath("block", assetBundleName);
        // Instantiates the model from the bundle named after it in the block folder with no
        // parent; it stays at the root until SnapIntoWorld reparents it.
        goBlock = AssetBundleManagerExtensions.LoadAndInstantiate(blockAssetPath, assetBundleName, null, true);

        // The info overlay, corner or regular, is parented before CBlock is added, so Init, run
        // from Awake, can find its named UI children such as Sprite(TollBG) and Label(Rate).
        if (bIsAtCorner)
        {
            var goBlockInfo = PoolManager.Spawn("BlockInfo_Corner", false);
            goBlockInfo.SetParent(goBlock.transform);
            goBlockInfo.SetLayer(LayerMask.NameToLayer("Land"), true);
            goBlockInfo.SetActive(true);
            goBlockInfo.ResetLocalTransform();
        }
        else
        {
            var goBlockInfo = PoolManager.Spawn("BlockInfo", false);
            goBlockInfo.SetParent(goBlock.transform);
            goBlockInfo.SetLayer(LayerMask.NameToLayer("Land"), true);
            goBlockInfo.SetActive(true);
            goBlockInfo.ResetLocalTransform();
        }

        // On an active object Unity runs Awake, and so Init, inside AddComponent, before any field
        // below is assigned.
        CBlock newBlock = goBlock.gameObject.AddComponent<CBlock>();
        goBlock.layer = LayerMask.NameToLayer("Land");
        newBlock.GOPrefab = goBlock;

        newBlock.m_IsAtCorner = bIsAtCorner;
        // Preset to true; RemoveOnPlayer later sets it from whether the leaving player is the
        // current player.
        newBlock.IsUnsteppedBySelf = true;
       
        newBlock.BlockBuild = CBlockBuild.CreateByBlockInfo(blockInfo);
        newBlock.CurBuildLevel = eBuildLevel.LEVEL0;
        // MaxBuildLevel ends at the highest index whose cost is above -1: index 0 alone gives
        // LEVEL0 and any later index i gives level i+1. Example: CapaCost {100, 200, -1, -1} gives
        // LEVEL2; all four set gives LEVEL4.
        for (int i = 0; i < blockInfo.CapaCost.Length; ++i)
        {
            if (blockInfo.CapaCost[i] > -1)
            {
                if (i == 0)
                {
                    newBlock.MaxBuildLevel = eBuildLevel.LEVEL0;
                }
                else
                {
                    newBlock.MaxBuildLevel = (eBuildLevel)(i + 1);
                }
            }
        }

        // City Data
        newBlock.slotId = slotInfo.SlotIndex;
        newBlock.m_BlockInfoData.SlotId = slotInfo.SlotIndex;

        // Land Name Color
        newBlock.m_sNameColor = sNameColor;

        // newCityIndex, when given, replaces the table block index in the UI record and as the
        // current transport index.
        newBlock.m_BlockInfoData.BlockId = (newCityIndex == -1) ? slotInfo.BlockIdx : newCityIndex;
        newBlock.m_BlockInfoData.BlockType = blockInfo.Type;
        if (blockInfo.Type == H_BLOCK.TYPE_MULTITRANSPORT)
        {   
            newBlock.m_BlockInfoData.TransportCurrent = (newCityIndex == -1) ? slotInfo.BlockIdx : newCityIndex;
            // Copies the transport order from settings element by element into an array owned by
            // this block's record.
            newBlock.m_BlockInfoData.TransportOrder = new int[AppMGR.Instance.SettingInfo.MultiTransport_Order.Length];
            for (int i = 0; i < AppMGR.Instance.SettingInfo.MultiTransport_Order.Length; ++i)
            {
                newBlock.m_BlockInfoData.TransportOrder[i] = AppMGR.Instance.SettingInfo.MultiTransport_Order[i];
            }
        }

        // One cost entry per buildable level. Example: maximum LEVEL2 gives CostLevel {1, 2} and
        // CostValue CapaCost[0] and CapaCost[1]; maximum LEVEL0 gives empty arrays.
        newBlock.m_BlockInfoData.CostLevel = new int[(int)newBlock.MaxBuildLevel];
        newBlock.m_BlockInfoData.CostValue = new int[(int)newBlock.MaxBuildLevel];
        for (int i = 0; i < newBlock.m_BlockInfoData.CostLevel.Length; ++i)
        {
            newBlock.m_BlockInfoData.CostValue[i] = blockInfo.CapaCost[i];
            newBlock.m_BlockInfoData.CostLevel[i] = i + 1;
        }

        // Toll arrays use the same length, but for city blocks the first pass swaps TollLevel for
        // the one-element array {1}; the loop bound then reads 1, so only TollValue[0] is copied.
        // Transport blocks get TollLevel 1, 2 and so on; other types keep zeros.
        newBlock.m_BlockInfoData.TollLevel = new int[(int)newBlock.MaxBuildLevel];
        newBlock.m_BlockInfoData.TollValue = new int[(int)newBlock.MaxBuildLevel];
        for (int i = 0; i < newBlock.m_BlockInfoData.TollLevel.Length; ++i)
        {
            newBlock.m_BlockInfoData.TollValue[i] = blockInfo.Toll[i];

            if (blockInfo.Type == H_BLOCK.TYPE_CITY)
            {
                if (i == 0)
                {
                    newBlock.m_BlockInfoData.TollLevel = new int[1];
                    newBlock.m_BlockInfoData.TollLevel[0] = 1;
                }
            }
            else if (blockInfo.Type == H_BLOCK.TYPE_MULTITRANSPORT)
            {
                newBlock.m_BlockInfoData.TollLevel[i] = i + 1;
            }
        }

        // The record starts unsold: no takeover price, build level 0 and no event (-1).
        newBlock.m_BlockInfoData.TakeoverPrice = 0;

        newBlock.m_BlockInfoData.BuildLevel = 0;
        newBlock.m_BlockInfoData.EventType = -1;
        newBlock.m_BlockInfoData.EventId = -1;


        // The island idle prop is not added to m_GoIsLand; SetPlayersSlot spawns the island sign
        // effect into that list on the first arrival.
        if (blockInfo.Type == H_BLOCK.TYPE_ISLAND)
        {
            GameObject objEffect;

            var objBundleName = "Board_Object_Island";
            var objAssetPath = Utility.CombinePath("blockobject", objBundleName);
            objEffect = AssetBundleManagerExtensions.LoadAndInstantiate(objAssetPath, objBundleName, goBlock.transform, true);

            var ani = objEffect.GetComponent<CBoardObjInfo>().ani;
            if (ani != null)
            {
                ani.PlayQueued("island_idle");
            }
        }


        // Space trip and hot-air balloon props go into m_GoIsLand, where SetPlayersSlot and the
        // leave coroutines read the last entry.
        if (blockInfo.Type == H_BLOCK.TYPE_SPACETRIP)
        {
            GameObject objEffect;

            var objBundleName = "board_obj_columbiast_fbx";
            var objAssetPath = Utility.CombinePath("blockobject", objBundleName);
            objEffect = AssetBundleManagerExtensions.LoadAndInstantiate(objAssetPath, objBundleName, goBlock.transform, true);

            CBoardObjInfo objInfo = objEffect.GetComponent<CBoardObjInfo>();

            if (objInfo != null)
            {
            }

            newBlock.m_GoIsLand.Add(objInfo);
        }

        if (blockInfo.Type == H_BLOCK.TYPE_HOTAIRBALLOON)
        {
            GameObject objEffect;

            var objBundleName = "board_obj_Ballooning_fbx";
            var objAssetPath = Utility.CombinePath("blockobject", objBundleName);
            objEffect = AssetBundleManagerExtensions.LoadAndInstantiate(objAssetPath, objBundleName, goBlock.transform, true);

            // The balloon prop is searched among children and queues its respawn clip followed by
            // idle.
            CBoardObjInfo objInfo = objEffect.GetComponentInChildren<CBoardObjInfo>();

            if (objInfo != null)
            {
                objInfo.PlayQueued("board_obj_Ballooning_respawn");
                objInfo.PlayQueued("board_obj_Ballooning_idle");
            }

            newBlock.m_GoIsLand.Add(objInfo);
        }

        // Block type 12 spawns a one-shot pooled sign effect and hands it, hidden, to LandMGR as
        // fx_LastDestSign.
        if (blockInfo.Type == 12)
        {
            GameObject objEffect;

            var fxBundleName = "fx_target_block_sign";
            var assetPath = Utility.CombinePath("effect", fxBundleName);
            objEffect = PoolManager.Spawn(assetPath, fxBundleName, goBlock.transform, true, 1, PoolManager.PoolMode.Once);

            if (objEffect != null)
            {
                SingletonGO<LandMGR>.Instance.fx_LastDestSign = objEffect;
                SingletonGO<LandMGR>.Instance.fx_LastDestSign.SetActive(false);
            }
        }

        // Includes inactive children so the named pan, icon, anchors and labels below are found
        // even while hidden.
        Transform[] aTrs = goBlock.GetComponentsInChildren<Transform>(true);

        int mIndex = slotInfo.ColorIdx;

        CResBlockInfo resBlockInfo = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(blockInfo.Idx);

        string iconTexturePath = string.Empty;

        if (resBlockInfo != null)
        {
            iconTexturePath = resBlockInfo.IconMaterial;
        }

        Texture originalBack = null;
        Texture originalIcon = null;

        // The pan's original texture is captured only for blocks with no slot colour; others keep
        // null, which ChangeOriginalTexture later writes back.
        if (slotInfo.ColorIdx == -1)
        {
            GameObject goPan = ComUtils.FindGameObject(aTrs, "board_pan");

            if (goPan != null)
            {
                Renderer RendBack = goPan.GetComponent<Renderer>();

                if (RendBack != null && RendBack.sharedMaterial != null)
                {
                    if (RendBack.sharedMaterial.HasProperty(ComUtils.Material.MainTextureProperty))
                    {
                        originalBack = RendBack.sharedMaterial.mainTexture;
                    }
                }
            }
        }

        GameObject goIcon = ComUtils.FindGameObject(aTrs, "board_icon");

        if (goIcon != null)
        {
            Renderer RendIcon = goIcon.GetComponent<Renderer>();

            if (RendIcon != null)
            {
                // The icon renderer stays enabled only when a texture path exists and its texture
                // loads.
                if (!string.IsNullOrEmpty(iconTexturePath))
                {
                    originalIcon = AssetBundleManagerExtensions.LoadTexture("blocktexture", iconTexturePath);
                    if (originalIcon != null)
                    {
                        // Assigning through material rather than sharedMaterial gives this
                        // renderer its own material instance in Unity.
                        RendIcon.material.mainTexture = originalIcon;
                    }
                }

                RendIcon.enabled = originalIcon != null ? true : false;
            }
        }

        // These textures are what ChangeOriginalTexture restores after ChangeTexture.
        newBlock.SetOriginalTexutre(originalBack, originalIcon);

        newBlock.m_TrStepCounter = ComUtils.FindTransform(aTrs, "TrStepCounter");

        // countInALine must be above 1. Example: with 9 blocks per line the divisor is 8, so slots
        // 0 to 7 give side 0 and 8 to 15 side 1, slot 8 being the corner that opens side 1.
        newBlock.m_CornerIndex = slotInfo.SlotIndex / (countInALine - 1);

        // Step counter offsets by side: side 0 uses right-bottom at its corner and left-top
        // elsewhere, side 1 always left-top, side 2 always right-top, side 3 right-bottom at its
        // corner and left-top elsewhere; any other side keeps the prefab position.
        Vector3 vLefTopOffset = new Vector3(0, 0.2f, -3);
        Vector3 vRighTopOffset = new Vector3(0, 0.2f, 3);
        Vector3 vRighBottomOffset = new Vector3(3, 0.2f, 0);

        if (newBlock.m_TrStepCounter != null)
        {
            if (newBlock.m_CornerIndex == 0)
            {
                if (bIsAtCorner)
                {
                    newBlock.m_TrStepCounter.localPosition = vRighBottomOffset;
                }
                else
                {
                    newBlock.m_TrStepCounter.localPosition = vLefTopOffset;
                }
            }
            else if (newBlock.m_CornerIndex == 1)
            {
                if (bIsAtCorner)
                {
                    newBlock.m_TrStepCounter.localPosition = vLefTopOffset;
                }
                else
                {
                    newBlock.m_TrStepCounter.localPosition = vLefTopOffset;
                }
            }
            else if (newBlock.m_CornerIndex == 2)
            {
                if (bIsAtCorner)
                {
                    newBlock.m_TrStepCounter.localPosition = vRighTopOffset;
                }
                else
                {
                    newBlock.m_TrStepCounter.localPosition = vRighTopOffset;
                }
            }
            else if (newBlock.m_CornerIndex == 3)
            {
                if (bIsAtCorner)
                {
                    newBlock.m_TrStepCounter.localPosition = vRighBottomOffset;
                }
                else
                {
                    newBlock.m_TrStepCounter.localPosition = vLefTopOffset;
                }
            }
        }

        newBlock.m_TrTollFee = ComUtils.FindTransform(aTrs, "TrTollInfo");

        //
        // Set Base Data
        //
        newBlock.BaseInfo = blockInfo;
        newBlock.Property = blockInfo.Type;
        newBlock.SlotInfo = slotInfo;

        if (blockInfo != null)
        {
            // The GameObject name becomes the localized block name, the same string the Name
            // getter returns.
            newBlock.name = (SingletonGO<StrMGR>.Instance.GetString(blockInfo.NameStrIdx));
        }

        // Binds the build helper created above back to this block after its base data is set.
        newBlock.BlockBuild.AssignedByBlock(newBlock);
        //
        UILabel labelName = ComUtils.FindComponent<UILabel>(aTrs, "label_name");
        if (labelName != null)
        {
            Debug.Log("ColorUtils sNameColor:" + sNameColor);

            // A non-empty colour wraps the name in NGUI colour markup, [colour]name[-]; otherwise
            // the plain name is shown.
            if (!string.IsNullOrEmpty(sNameColor))
            {
                labelName.text = "[" + sNameColor + "]" + SingletonGO<StrMGR>.Instance.GetString(blockInfo.NameStrIdx) + "[-]";
            }
            else
            {
                labelName.text = SingletonGO<StrMGR>.Instance.GetString(blockInfo.NameStrIdx);
            }
        }

        // Corner blocks of type 6 or space trip also fill NameLabel with the localized name.
        if (newBlock.m_IsAtCorner)
        {
            UILabel labelNameHelp = ComUtils.FindComponent<UILabel>(aTrs, "NameLabel");

            if (labelNameHelp != null)
            {
                switch (newBlock.m_BlockInfoData.BlockType)
                {
                    case 6:
                    case H_BLOCK.TYPE_SPACETRIP:
                        labelNameHelp.text = newBlock.Name;
                        break;
                }
            }
        }

        // Load SubObj
        GameObject goSub = ComUtils.GetGameObjectInChildren(newBlock.gameObject, "subobj");
        if (goSub != null)
        {
            // Random.Range with ints excludes the upper bound, so exactly one child of subobj
            // stays active; a subobj with no children activates none.
            int iRandomObjIndex = Random.Range(0, goSub.transform.childCount);
            for (int i = 0; i < goSub.transform.childCount; ++i)
            {
                goSub.transform.GetChild(i).gameObject.SetActive(iRandomObjIndex == i ? true : false);
            }
        }

        return newBlock;
    }

    /// <summary>
    /// Null and Invalid-typed components are ignored; any other is stored under its type, and since
    /// Dictionary.Add throws on an existing key, a component must be removed before another of the
    /// same type is registered.
    /// </summary>
    public void RegisterLandBlockComponent(ILandBlockComponent component)
    {
        if (component == null)
        {
            return;
        }

        // Components of type Invalid are never stored.
        if (component.ComponentType == LandBlockComponent.eType.Invalid)
        {
            return;
        }

        components.Add(component.ComponentType, component);
    }

    /// <summary>
    /// Builds the component for this block through LandBlockComponent.Create; a null result is
    /// dropped without error.
    /// </summary>
    public void AddLandBlockComponent(LandBlockComponent.eType type)
    {
        ILandBlockComponent component = LandBlockComponent.Create(type, this);
        if (component == null)
        {
            return;
        }

        RegisterLandBlockComponent(component);
    }

    /// <summary>
    /// Returns false when no component of that type was registered.
    /// </summary>
    public bool RemoveLandBlockComponent(LandBlockComponent.eType type)
    {
        return components.Remove(type);
    }

    public void ClearLandBlockComponents()
    {
        components.Clear();
    }

    /// <summary>
    /// Returns null for an unregistered type instead of throwing.
    /// </summary>
    public ILandBlockComponent GetLandBlockComponent(LandBlockComponent.eType type)
    {
        ILandBlockComponent component;

        return components.TryGetValue(type, out component) ? component : null;
    }

    /// <summary>
    /// Exposes the live list, so changes by callers reach the animation code that reads its last
    /// entry.
    /// </summary>
    public List<CBoardObjInfo> DefaultObjects
    {
        get
        {
            return m_GoIsLand;
        }
    }

    /// <summary>
    /// True when any attached effect has eventType 102; false for a null or empty list.
    /// </summary>
    public bool IsAttachBlock
    {
        get
        {
            if (attachEffectList == null || attachEffectList.Count == 0)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < attachEffectList.Count; ++i)
                {
                    AttachEffectInfo info = attachEffectList[i];
                    if (info.eventType == 102)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Runs Init, which caches named children and resets the effect lists.
    /// </summary>
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Registers the NoticeFx component; until Start has run, ShowNoticeFx finds no component and
    /// does nothing.
    /// </summary>
    void Start()
    {
        AddLandBlockComponent(LandBlockComponent.eType.NoticeFx);
    }

    /// <summary>
    /// In replay mode a click always opens the block info. Otherwise clicks over UI or during land
    /// selection are ignored, and when BlockSelectEnd is set the click only clears that flag, so
    /// the click that ends a selection does not also open the panel.
    /// </summary>
    void OnMouseUp()
    {
        if (MonoSingleton<GameClient>.Instance.ReplayMode)
        {
            SingletonGO<LandMGR>.Instance.ShowBlockInfo(this);
        }
        else
        {
            if (!UICamera.isOverUI && !SingletonGO<LandMGR>.Instance.bLandSelect)
            {
                if (SingletonGO<LandMGR>.Instance.BlockSelectEnd)
                {
                    SingletonGO<LandMGR>.Instance.BlockSelectEnd = false;
                }
                else
                {
                    SingletonGO<LandMGR>.Instance.ShowBlockInfo(this);
                }
            }
        }
    }

    /// <summary>
    /// 클릭시 나타나는 캔버스 초기화
    /// </summary>
    private void Init()
    {
        // Walks every child once and keeps the first match for each name; the toll background,
        // landmark rate and rate label start hidden while the icon is shown.
        string uiBase = "Sprite(TollBG)";
        string uiToll = "Label(Toll)";
        string goIcon = "board_icon";
        string goPan = "board_pan";
        string goLevel = "LandMarkRate";
        string goRate = "Label(Rate)";
        Transform[] subTrs = gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < subTrs.Length; i++)
        {
            if (m_UiBg == null)
            {
                if (subTrs[i].name.Equals(uiBase))
                {
                    m_UiBg = subTrs[i].GetComponent<UISprite>();
                    if (m_UiBg != null)
                    {
                        m_UiBg.gameObject.SetActive(false);
                        // Label(Toll) is looked up only among direct children of the toll
                        // background.
                        for (int j = 0; j < m_UiBg.cachedTransform.childCount; j++)
                        {

                            if (m_UiBg.cachedTransform.GetChild(j).name.Equals(uiToll))
                            {
                                m_UiTollfee = m_UiBg.cachedTransform.GetChild(j).GetComponent<UILabel>();
                                break;
                            }
                        }
                    }
                }
            }

            if (m_GoIcon == null)
            {
                if (subTrs[i].name.Equals(goIcon))
                {
                    m_GoIcon = subTrs[i].gameObject;
                    if (m_GoIcon != null)
                    {
                        m_GoIcon.SetActive(true);
                    }
                }
            }

            if (m_GoPan == null)
            {
                if (subTrs[i].name.Equals(goPan))
                {
                    m_GoPan = subTrs[i].gameObject;
                }
            }


            if (m_UiLandMarkRate == null)
            {
                if (subTrs[i].name.Equals(goLevel))
                {
                    m_UiLandMarkRate = subTrs[i].gameObject;
                    if (m_UiLandMarkRate != null)
                    {
                        m_UiLandMarkRate.SetActive(false);
                    }
                }
            }

            if (m_UiRate == null)
            {
                if (subTrs[i].name.Equals(goRate))
                {
                    m_UiRate = subTrs[i].GetComponent<UILabel>();
                    if (m_UiRate != null)
                    {
                        m_UiRate.gameObject.SetActive(false);
                    }
                }
            }

        }

        // Fetches this object's Animation and caches the board_ani_0 clip that SteppedByPlayer
        // replays on arrival.
        if (animation == null)
        {
            animation = gameObject.GetComponent<Animation>();
        }

        if (animation != null)
        {
            clip = animation.GetClip("board_ani_0");
        }

        // Replaces m_GoIsLand with a new list, dropping anything added before Awake.
        m_GoIsLand = new List<CBoardObjInfo>();
        attachEffectList = new List<AttachEffectInfo>();

        lineColorEffect = null;
        tourBuffEffect = null;
    }

    /// <summary>
    /// 몇번째 인덱스 칸에 있는지 가져옴
    /// </summary>
    /// <returns></returns>
    public int GetSlotId()
    {
        // Returns 0 when BaseInfo is null; otherwise the slot index from SlotInfo.
        if (BaseInfo == null)
        {
            return 0;
        }
        return SlotInfo.SlotIndex;
    }

    /// <summary>
    /// 처음에 정해진 색상 가져옴
    /// </summary>
    /// <returns></returns>
    public int GetSlotColor()
    {
        // -1 when no slot info is set.
        if (SlotInfo == null)
        {
            return -1;
        }
        return SlotInfo.ColorIdx;
    }

    /// <summary>
    /// 블록 기본 정보 가져옴
    /// </summary>
    /// <returns></returns>
    public BlockInfo GetBaseInfo()
    {
        return BaseInfo;
    }

    /// <summary>
    /// Island escape cost from settings times the collection ratio, which stays 1 in this class; 0
    /// without base info.
    /// </summary>
    public long MoneyCollect()
    {
        if (BaseInfo == null)
        {
            return 0;
        }

        return (AppMGR.Instance.SettingInfo.Island_EscapeCost * m_nMoneyCollentRadio);
    }

    /// <summary>
    /// 건설 가능한 곳을 찾아줌
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public Transform GetConstructSlot(int location)
    {
        // Null until SnapIntoWorld finds a ConstructSlot child; unknown locations also give null.
        if (TrPivots == null)
        {
            return null;
        }

        if (!TrPivots.ContainsKey(location))
        {
            return null;
        }

        return TrPivots[location];
    }

    /// <summary>
    /// 진입/행위 가능한 위치 찾아줌
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public Vector3 GetPlayerSlotPos(int location)
    {
        // Returns the pivot's world position, or Vector3.zero when pivots were never indexed or
        // the location is missing, so a missing pivot sends a character to the world origin.
        Transform tr;
        if (TrPlayerPivots != null && TrPlayerPivots.TryGetValue(location, out tr))
        {
            return tr.position;
        }

        return Vector3.zero;
    }

    public int BoardCoord
    {
        // -1 when there is no slot info.
        get { return this.SlotInfo != null ? this.SlotInfo.SlotIndex : -1; }
    }

    /// <summary>
    /// 해당 인덱스 칸인지 확인해줌
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsOnBoardCoord(int id)
    {
        // A block matches a coordinate only with base data and an active model, so hidden or
        // swapped-out blocks never match.
        if (BaseInfo == null || this.GOPrefab == null || !this.GOPrefab.activeSelf)
        {
            return false;
        }

        return (this.BoardCoord == id) ? true : false;
    }

    /// <summary>
    /// 소유자 가져옴
    /// </summary>
    /// <returns></returns>
    public CPlayer Owner
    {
        get { return this.OwnerPlayer; }
    }

    /// <summary>
    /// Reference comparison; false when either side is null.
    /// </summary>
    public bool IsOwnedBy(CPlayer player)
    {
        if (player == null || this.OwnerPlayer == null)
        {
            return false;
        }

        return (this.OwnerPlayer == player);
    }

    /// <summary>
    /// 땅 비어있는지 확인
    /// </summary>
    /// <returns></returns>
    public bool IsEmpty
    {
        get { return (this.OwnerPlayer == null) ? true : false; }
    }

    /// <summary>
    /// Same result as IsOwnedBy, with an explicit empty check first.
    /// </summary>
    public bool IsRevisitedByOwner(CPlayer p)
    {
        if (p == null)
        {
            return false;
        }

        if (this.IsEmpty)
        {
            return false;
        }

        return (this.OwnerPlayer == p);
    }

    /// <summary>
    /// 해당 블록인지 확인
    /// </summary>
    /// <param name="checkType"></param>
    /// <returns></returns>
    public bool BlockType(int checkType)
    {
        // Without base data no type matches.
        if (BaseInfo == null)
        {
            return false;
        }

        return BaseInfo.Type == checkType ? true : false;
    }

    /// <summary>
    /// 내가 소유할 수 있는 블록인지 확인
    /// </summary>
    /// <returns></returns>
    public bool IsOwnable
    {
        // Ownable means the grown-free table cost of the first level is above -1, so a cost of -1
        // marks a block that cannot be bought.
        get { return (BaseInfo != null && BaseInfo.GetCost(0) > -1) ? true : false; }
    }

    /// <summary>
    /// 인수로 넘어온 player는 번수로 넘어온 블록에 얼마든 건설할 수 있는 여건이 되는지 확인
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    public bool IsConstructureble(CPlayer player)
    {
        // Block type 11 and any story block that is locked, open or destroyed can never be built
        // on.
        if (BlockType(11) || (int)this.StoryBlockState > 0)
        {
            return false;
        }

        if (BlockType(H_BLOCK.TYPE_CITY) || BlockType(H_BLOCK.TYPE_TOUR))
        {
            int curConstLevel = (int)this.CurBuildLevel;

            // The price check uses the cost of the next level, indexed by the current one: at
            // LEVEL1 it compares GetCost(1), the LEVEL2 price, with the player's money. At LEVEL4
            // the check is skipped.
            if (((int)this.CurBuildLevel < 4) && GetCost(curConstLevel) > player.CurrentMoney)
            {
                return false;
            }

            // An owner may keep building up to MaxBuildLevel and anyone may start on an empty
            // block; other owners' blocks, and types other than city and tour, give false.
            if ((this.Owner == player) && ((int)this.CurBuildLevel < (int)this.MaxBuildLevel))
            {
                return true;
            }

            if (IsEmpty)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sums the grown cost of every level already built, then applies ratio as a percentage in
    /// float and truncates. Example: costs 100, 200, 300 at LEVEL2 give 300, and ratio 90 gives
    /// 270.
    /// </summary>
    public int GetAllBuildingCost(int ratio = 100)
    {
        int val = 0;
        for (int i = 0; i < BaseInfo.CapaCost.Length; ++i)
        {
            if (BaseInfo.CapaCost[i] > -1 && (int)CurBuildLevel > i)
            {
                val += GetCost(i);
            }
        }

        return (int)(val * (ratio / 100.0f));
    }

    /// <summary>
    /// Reparents the model to the board anchor with zero local position and unit scale; non-corner
    /// blocks on sides 1 and 2 turn 180 degrees about Y and all others keep identity rotation.
    /// </summary>
    public void SnapIntoWorld(Transform _parent)
    {
        if (GOPrefab != null)
        {
            GOPrefab.transform.parent = _parent;
            GOPrefab.transform.localPosition = Vector3.zero;
            GOPrefab.transform.localScale = Vector3.one;

            if (!m_IsAtCorner)
            {
                if (m_CornerIndex == 1 || m_CornerIndex == 2)
                {
                    GOPrefab.transform.localEulerAngles = Vector3.up * 180;
                }
                else
                {
                    GOPrefab.transform.localRotation = Quaternion.identity;
                }
            }
            else
            {
                GOPrefab.transform.localRotation = Quaternion.identity;
            }
        }

        // Stops scanning once both ConstructSlot and character_position have been found.
        Transform[] gos = GetComponentsInChildren<Transform>(true);
        Transform trConstructSlot = null;
        Transform trCharacterPos = null;
        for (int i = 0; i < gos.Length; ++i)
        {
            if (trConstructSlot != null && trCharacterPos != null)
            {
                break;
            }
            else
            {
                Transform tr = gos[i];
                if (tr.name.Equals("ConstructSlot"))
                {
                    trConstructSlot = tr;
                }
                else if (tr.name.Equals("character_position"))
                {
                    trCharacterPos = tr;
                }
                else
                {
                    continue;
                }
            }
        }

        if (trConstructSlot != null)
        {
            // Only children with integer names become pivots, keyed by that integer, and a
            // repeated number keeps the first child; without a ConstructSlot child TrPivots stays
            // null and GetConstructSlot returns null.
            TrPivots = new Dictionary<int, Transform>();

            for (int i = 0; i < trConstructSlot.childCount; ++i)
            {
                Transform tr = trConstructSlot.GetChild(i);
                int index = 0;
                if (int.TryParse(tr.name, out index))
                {
                    if (!TrPivots.ContainsKey(index))
                    {
                        TrPivots.Add(index, tr);
                    }
                }
            }
        }

        if (trCharacterPos != null)
        {
            // Character pivots follow the same rule, so names such as 0 to 4 are needed for
            // SetPlayersSlot.
            TrPlayerPivots = new Dictionary<int, Transform>();

            for (int i = 0; i < trCharacterPos.childCount; ++i)
            {
                Transform tr = trCharacterPos.GetChild(i);
                int index = 0;
                if (int.TryParse(tr.name, out index))
                {
                    if (!TrPlayerPivots.ContainsKey(index))
                    {
                        TrPlayerPivots.Add(index, tr);
                    }
                }
            }
        }
    }

    public override bool IsActionCompleted
    {
        get
        {
            return base.IsActionCompleted;
        }
    }

    /// <summary>
    /// Does nothing without the landmark rate object or for tour and types 101 to 103. Level 0 or
    /// above 3 hides it; otherwise every child sprite is hidden and Level(1) through
    /// Level(constLevel) are shown in the owner's colour. Example: constLevel 2 shows Level(1) and
    /// Level(2).
    /// </summary>
    public void SetBlockLevelUI(int constLevel)
    {
        if (this.m_UiLandMarkRate == null || BlockType(H_BLOCK.TYPE_TOUR)
            || BlockType(101) || BlockType(102) || BlockType(103))
        {
            return;
        }

        if (constLevel == 0 || constLevel > 3) {
            this.m_UiLandMarkRate.SetActive(false);
            return;
        }

        this.m_UiLandMarkRate.SetActive(true);

        UISprite[] uiSprs = this.m_UiLandMarkRate.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < uiSprs.Length; ++i)
        {
            UISprite spr = uiSprs[i];
            if (spr == null)
            {
                continue;
            }

            // Skips the root sprite so the container itself stays active.
            if (this.m_UiLandMarkRate == spr.gameObject)
            {
                continue;
            }

            spr.gameObject.SetActive(false);
        }

        for (int i = 1; i < 4; ++i)
        {
            if (constLevel < i)
            {
                continue;
            }

            string sName = string.Format("Level({0})", i);
            for (int j = 0; j < uiSprs.Length; ++j)
            {
                UISprite spr = uiSprs[j];
                if (spr == null)
                {
                    continue;
                }

                if (this.m_UiLandMarkRate == spr.gameObject)
                {
                    continue;
                }

                if (spr.name.Equals(sName))
                {
                    spr.gameObject.SetActive(true);
                    spr.color = ComUtils.GetLandMarkColorByPlayer(this.OwnerPlayer);
                    // Starts an endless yoyo scale tween to 1.3 over 0.3 seconds with InOutQuart
                    // easing.
                    spr.transform.DOScale(1.3f, 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuart);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hero buff tag; replaced by SetNoticeBlockHeroBuff and destroyed by
    /// DeleteBuffDeterministicDiceCriticalWhenUsingHero.
    /// </summary>
    LandOwnerTagController tagHeroBuff;

    /// <summary>
    /// Forwards to the NoticeFx component registered in Start; an empty name or a missing component
    /// is ignored.
    /// </summary>
    public void ShowNoticeFx(
        string fxName, 
        bool activeWhenGenerated = true,
        bool doRecycle = false, 
        float waitingSecondsForRecycling = 0
        )
    {
        if (string.IsNullOrEmpty(fxName))
        {
            return;
        }

        LandBlockComponentNoticeFx component = GetLandBlockComponent(LandBlockComponent.eType.NoticeFx) as LandBlockComponentNoticeFx;

        if (component == null)
        {
            return;
        }

        component.Register(fxName, activeWhenGenerated, doRecycle, waitingSecondsForRecycling);
    }

    /// <summary>
    /// Turns on the flag read through EnableDeterministicDiceCriticalWhenUsingHero, shows the dice
    /// critical notice effect and places a hero buff tag with rate 100.
    /// </summary>
    public void SetBuffDeterministicDiceCriticalWhenUsingHero()
    {
        Debug.Log(string.Format("<color=#23B1FE>CBlock.SetHeroBuff() : Hero buf to landblck - [LandBlock] = {0}    [Name] = {1}</color>?", this.SlotId, this.Name));
        enableDeterministicDiceCriticalWhenUsingHero = true;
        ShowNoticeFx("fx_landblock_dice_critical", true, false, 0);
        SetNoticeBlockHeroBuff(100);
    }

    /// <summary>
    /// Clears the flag and destroys the hero buff tag if one exists.
    /// </summary>
    public void DeleteBuffDeterministicDiceCriticalWhenUsingHero()
    {
        Debug.Log(string.Format("<color=#23B1FE>CBlock.DeleteHeroBuff() : Delete hero buf from landblck - [LandBlock] = {0}    [Name] = {1}</color>?", this.SlotId, this.Name));
        enableDeterministicDiceCriticalWhenUsingHero = false;
        if (tagHeroBuff != null) GameObject.Destroy(tagHeroBuff.gameObject);
    }

    /// <summary>
    /// Removes any existing tag, then only for transport blocks loads tag_transport under the model
    /// and fills its label from the in-game string table by destination index; indices not listed
    /// give an empty label.
    /// </summary>
    public void CreateMoveTag(int _newCityIdx)
    {
        if (m_GOOwnerTag != null) GameObject.Destroy(m_GOOwnerTag);
        if (BlockType(H_BLOCK.TYPE_MULTITRANSPORT))
        {
            var assetBundleName = "tag_transport";
            var assetUiMoveTag = Utility.CombinePath("block", assetBundleName);
            m_GOOwnerTag = AssetBundleManagerExtensions.LoadAndInstantiate(assetUiMoveTag, assetBundleName, GOPrefab.transform, true);

            m_GOOwnerTag.transform.localPosition = Vector3.zero;
            m_GOOwnerTag.transform.rotation = GOPrefab.transform.rotation;
            LandOwnerTagController tagController = m_GOOwnerTag.GetComponentInChildren<LandOwnerTagController>();
            if (tagController != null)
            {
                string tagContent = string.Empty;
                switch (_newCityIdx)
                {
                    case 22:
                        tagContent = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 56);
                        break;
                    case 23:
                        tagContent = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 28);
                        break;
                    case 24:
                        tagContent = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 24);
                        break;
                    case 1141:
                        tagContent = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 24);
                        break;
                    case 1140:
                        tagContent = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 28);
                        break;
                }
                tagController.Label = tagContent;
            }
        }
    }

    /// <summary>
    /// Transport blocks keep their move tag; other blocks drop the current tag and rebuild through
    /// SetTagByBuffRate.
    /// </summary>
    public void CreateOwnerTag(int rate)
    {
        if (BlockType(H_BLOCK.TYPE_MULTITRANSPORT))
        {
            return;
        }

        if (m_GOOwnerTag != null) GameObject.Destroy(m_GOOwnerTag);

        SetTagByBuffRate(rate);
    }

    /// <summary>
    /// Raises the multiplier by one and refreshes tag and UI. Example: rate 2 becomes 3.
    /// </summary>
    public void SetBuffUp()
    {
        { 
            m_nCurRate += 1;
        }
        SetTagByBuffRate(m_nCurRate);
    }

    /// <summary>
    /// Lowers the multiplier by rate; a result of 0 or below is not applied by GetTollFee.
    /// </summary>
    public void SetBuffDown(int rate)
    {
        { 
            m_nCurRate -= rate;
        }
        SetTagByBuffRate(m_nCurRate);
    }

    /// <summary>
    /// Tour blocks rebuild their colour tag and city blocks refresh the rate label; then the
    /// record's first toll level mirrors the rate, 0 written as 1. Example: rate 3 sets
    /// TollLevel[0] to 3.
    /// </summary>
    public void SetTagByBuffRate(int _rate)
    {
        if (BlockType(H_BLOCK.TYPE_TOUR))
        {
            SetTagBuffRateToTourBlock(_rate);
        }
        else if (BlockType(H_BLOCK.TYPE_CITY))
        {
            SetBuffRateToCityBlock(_rate);
        }

        if (m_BlockInfoData.TollLevel.Length > 0)
        {
            if (_rate == 0)
            {
                _rate = 1;
            }
            m_BlockInfoData.TollLevel[0] = _rate;
        }
    }

    /// <summary>
    /// Reads the old tag's rate before destroying it, so a rate of 0 or below reuses it. Example:
    /// old tag at 2 and rate 0 give a new tag at 2. Without an owner no new tag is made.
    /// </summary>
    private void SetTagBuffRateToTourBlock(int rate)
    {
        int beforeRate = 1;


        if (m_GOOwnerTag != null)
        {
            LandOwnerTagController tagTemp = m_GOOwnerTag.GetComponent<LandOwnerTagController>();
            beforeRate = tagTemp.Rate;

            Destroy(m_GOOwnerTag);
        }

        if (this.OwnerPlayer != null)
        {
            // The tag bundle is tag_ plus the owner's team colour key.
            var assetBundleName = "tag_" + this.OwnerPlayer.TeamColorKey;
            var assetTagPath = Utility.CombinePath("block", assetBundleName);
            m_GOOwnerTag = AssetBundleManagerExtensions.LoadAndInstantiate(assetTagPath, assetBundleName, GOPrefab.transform, true);

            m_GOOwnerTag.transform.localPosition = Vector3.zero;
            m_GOOwnerTag.transform.rotation = GOPrefab.transform.rotation;

            LandOwnerTagController tagController = ComUtils.AddComponent<LandOwnerTagController>(m_GOOwnerTag);
            if (rate > 0)
            {
                tagController.Init(rate);
            }
            else
            {
                tagController.Init(beforeRate);
            }
        }
    }

    /// <summary>
    /// Hides the toll background, turns off forced toll display, takes the rate only when the block
    /// is owned, and lets ShowHideFeedOrRate choose what to show.
    /// </summary>
    private void SetBuffRateToCityBlock(int rate)
    {
        if (m_UiBg == null)
        {
            return;
        }

        m_UiBg.gameObject.SetActive(false);

        this.isTollFeeOn = false;

        if (this.OwnerPlayer != null)
        {
            m_nCurRate = rate;
        }
        ShowHideFeedOrRate();
    }

    /// <summary>
    /// Replaces any existing hero buff tag with a new one from the block folder, aligned to the
    /// model's rotation.
    /// </summary>
    private void SetNoticeBlockHeroBuff(int rate)
    {
        if (tagHeroBuff != null) GameObject.Destroy(tagHeroBuff.gameObject);

        const string tagHeroBuffBundleName = "tag_landblock_hero_buff";
        string assetPath = Utility.CombinePath("block", tagHeroBuffBundleName);
        GameObject uiTag = AssetBundleManagerExtensions.LoadAndInstantiate(assetPath, tagHeroBuffBundleName, GOPrefab.transform, true);
        if (uiTag == null) return;
        tagHeroBuff = uiTag.GetComponent<LandOwnerTagController>();
        tagHeroBuff.transform.localPosition = Vector3.zero;
        tagHeroBuff.transform.rotation = GOPrefab.transform.rotation;
        tagHeroBuff.Init(rate);
    }

    /// <summary>
    /// Needs the background, rate and toll labels, and acts only on city blocks with a positive
    /// toll. Unowned: icon back, labels cleared and hidden. Owned: icon hidden and either the toll
    /// amount or the xN label shown. Example: rate 3 without forced toll shows x3.
    /// </summary>
    public void ShowHideFeedOrRate()
    {
        if (m_UiBg == null || m_UiRate == null || m_UiTollfee == null)
        {
            return;
        }

        if (!BlockType(H_BLOCK.TYPE_CITY) || m_lCurToll <= 0)
            return;

        if (OwnerPlayer == null)
        {
            if (m_GoIcon != null) m_GoIcon.SetActive(true);

            m_UiTollfee.text = string.Empty;
            m_UiRate.text = string.Empty;
            m_UiRate.gameObject.SetActive(false);
            m_UiBg.gameObject.SetActive(false);
        }
        else
        {
            if (m_GoIcon != null) m_GoIcon.SetActive(false);

            // A rate of 1 or below has no multiplier to show, so the toll amount is used.
            if (isTollFeeOn || m_nCurRate <= 1)
            {
                if (m_lCurToll > 0)
                {
                    m_UiTollfee.color = Color.white;
                    // Formats the toll with GuiMGR's spaced number format.
                    m_UiTollfee.text = SingletonGO<GuiMGR>.Instance.numberToStrSpace(m_lCurToll, false);
                }
                else
                {
                    m_UiTollfee.text = string.Empty;
                }

                m_UiRate.gameObject.SetActive(false);
                m_UiBg.gameObject.SetActive(true);
            }
            else
            {
                if (m_nCurRate > 1)
                {
                    m_UiRate.text = string.Format("x{0}", m_nCurRate);
                    m_UiRate.color = Color.white;
                }
                else
                {
                    m_UiRate.color = Color.white;
                    m_UiRate.text = string.Empty;
                }

                // Marks the multiplier label as shown, which CreateTourBuffEffect and
                // DeleteTourBuffEffect require.
                isTollRateOn = true;
                m_UiRate.gameObject.SetActive(true);
                m_UiBg.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores whether the toll should be forced visible and redraws.
    /// </summary>
    public void ShowTollfeeInBlock(bool bShow)
    {
        this.isTollFeeOn = bShow;
        ShowHideFeedOrRate();
    }

    /// <summary>
    /// Negative tolls and an empty TollValue array are ignored; the toll is copied into
    /// TollValue[0] as int, and LandMGR's always-show setting decides whether it is forced visible.
    /// </summary>
    public void SetTollfeeToCityBlock(long toll)
    {
        if (toll >= 0 && m_BlockInfoData.TollValue.Length > 0)
        {
            m_lCurToll = toll;
            m_BlockInfoData.TollValue[0] = (int)m_lCurToll;
            ShowTollfeeInBlock(SingletonGO<LandMGR>.Instance.bAlwaysShowTollfee);
        }
    }

    /// <summary>
    /// With an owner tag the tag's rate is the event multiplier; otherwise the result stays 1.
    /// </summary>
    public float GetTollRateByEvents()
    {
        float val = 1.0f;

        if (m_GOOwnerTag != null)
        {
            LandOwnerTagController tagTemp = ComUtils.AddComponent<LandOwnerTagController>(m_GOOwnerTag);
            return tagTemp.Rate;
        }
        else
        {
            Dictionary<int, int> evtDic = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> item in evtDic)
            {
                int v = item.Value;
                if (v < 2)
                {
                    continue;
                }

                val *= v;
            }
            return val;
        }
    }

    /// <summary>
    /// Instantiates the warning balloon UI under the block with its local rotation reset.
    /// </summary>
    public void ShowWarningBalloon()
    {
        GameObject uiBalloon = ComUtils.AssetBundles.InstantiateGameUI("Warning_balloon", transform);
        if (uiBalloon != null)
        {
            uiBalloon.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Reuses the current balloon or instantiates GameUI_LandBalloonMessage with no parent;
    /// m_CurrentID records which id HideBalloon may close.
    /// </summary>
    public void ShowBalloon(int id, string text, int type = -1, bool isShortDetail = false)
    {
        m_CurrentID = id;
        if (m_Balloon != null)
        {
            m_Balloon.Init(gameObject, id, type);
            m_Balloon.SetUI(text, isShortDetail);
        }
        else
        {
            var mb = ComUtils.AssetBundles.InstantiateGameUI("GameUI_LandBalloonMessage", null).GetComponent<UI_LandBalloonMessage>();
            m_Balloon = mb;
            mb.Init(gameObject, id, type);
            mb.SetUI(text, isShortDetail);
        }
    }

    IEnumerator coShowBalloonRoutine;

    /// <summary>
    /// Stops any earlier rotation coroutine so only one balloon loop runs, then starts one for this
    /// event id.
    /// </summary>
    public void ShowBalloon(int id, int type = -1)
    {
        m_CurrentID = id;
        if (coShowBalloonRoutine != null)
        {
            StopCoroutine(coShowBalloonRoutine);
            coShowBalloonRoutine = null;
        }

        coShowBalloonRoutine = coShowBalloon(id, type);
        StartCoroutine(coShowBalloonRoutine);
    }

    /// <summary>
    /// Looks up the event, shows its name, then after 5 seconds alternates short detail and name
    /// every 5 seconds until HideBalloon sets m_Balloon to null. Example: name at 0 s, detail at 5
    /// s, name at 10 s, detail at 15 s.
    /// </summary>
    private IEnumerator coShowBalloon(int id, int type = -1)
    {
        CBlockEventInfo eventInfo = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(id);
        string nameText = SingletonGO<StrMGR>.Instance.GetString(eventInfo.EventStrIdx);
        string detailText = SingletonGO<StrMGR>.Instance.GetString(eventInfo.EventShortStrIdx);
        bool isShortDetail = false;

        if (m_Balloon != null)
        {
            m_Balloon.Init(gameObject, id, type);
            m_Balloon.SetUI(nameText, isShortDetail);
        }
        else
        {
            var mb = ComUtils.AssetBundles.InstantiateGameUI("GameUI_LandBalloonMessage", null).GetComponent<UI_LandBalloonMessage>();
            m_Balloon = mb;
            mb.Init(gameObject, id, type);
            mb.SetUI(nameText, isShortDetail);
        }

        yield return new WaitForSeconds(5.0f);

        while (m_Balloon != null)
        {
            isShortDetail = true;
            if (m_Balloon != null)
            {
                m_Balloon.SetUI(detailText, isShortDetail);
            }

            yield return new WaitForSeconds(5.0f);

            isShortDetail = false;
            if (m_Balloon != null)
            {
                m_Balloon.SetUI(nameText, isShortDetail);
            }

            yield return new WaitForSeconds(5.0f);
        }

        yield return null;
    }

    /// <summary>
    /// Recycles the balloon only when id matches the one last shown or is 0, which closes whatever
    /// is shown; clearing m_Balloon also ends the coShowBalloon loop.
    /// </summary>
    public void HideBalloon(int id)
    {
        if (m_Balloon != null)
        {
            if (
                m_CurrentID == id ||
                id == 0
            )
            {
                m_Balloon.RecycleObject(id);
                m_Balloon = null;
            }
        }
    }

    /// <summary>
    /// 땅주인 변경 (누군가 방문하면 인수)
    /// </summary>
    /// <param name="player"></param>
    public void SetOwner(CPlayer player)
    {
        // Sets the owner without the clear-condition, buyer, tag or construction updates that
        // RequestToOccupiedByPlayer performs.
        this.OwnerPlayer = player;
    }

    /// <summary>
    /// 땅주인 변경 (누군가 방문하면 인수)
    /// </summary>
    /// <param name="owner"></param>
    public void RequestToOccupiedByPlayer(CPlayer owner, bool bTakeOver = false, int rate = 0)
    {
        // The previous owner first gives up clear-condition property 4 and, with a full landmark,
        // property 6.
        CPlayer oldOwner = null;

        if (this.OwnerPlayer != null)
        {
            oldOwner = this.OwnerPlayer;
            oldOwner.SubClearConditionProperty(4);
            if (this.BlockBuild.IsLandmarkFull())
            {
                oldOwner.SubClearConditionProperty(6);
            }
        }

        // A non-null new owner is registered with LandMGR as buyer; passing null clears ownership.
        if (owner != null)
        {
            SingletonGO<LandMGR>.Instance.AddBuyer(owner, this);
        }

        this.OwnerPlayer = owner;

        // On takeover the buildings are destroyed and rebought by force at the current level,
        // LEVEL0 taken as LEVEL1. OwnerPlayer is already the new owner, so the RequestToBuyLand
        // inside RequestToBuy finds the block not empty and does not come back here.
        if (bTakeOver && this.BlockBuild != null)
        {
            this.BlockBuild.DestroyBuildings(true);

            if (OwnerPlayer != null)
            {
                RequestToBuy(owner, 0, (this.CurBuildLevel == eBuildLevel.LEVEL0) ? eBuildLevel.LEVEL1 : this.CurBuildLevel, true);
            }

            this.BlockBuild.NotifyToOccupiedByPlayer(owner);
        }

        // Rebuilds the owner tag with the given rate and asks the build helper for LEVEL1 at
        // construct slot 1, passing the owner, which may be null.
        CreateOwnerTag(rate);
        this.BlockBuild.RequestToConstruct(eBuildLevel.LEVEL1, owner, GetConstructSlot(1));
    }

    private Texture m_OriginalBack;

    private Texture m_OriginalIcon;

    public void SetOriginalTexutre(Texture back, Texture icon)
    {
        this.m_OriginalBack = back;
        this.m_OriginalIcon = icon;
    }

    public CBlockBuild BlockBuild;


    /// <summary>
    /// Clears the waypoint path and current action inherited from CTurnObject.
    /// </summary>
    public override void PassTurn()
    {
        Waypoints = null;
        CurrentAction = null;
    }

    /// <summary>
    /// Cached in Init; clip is the arrival animation board_ani_0.
    /// </summary>
    Animation animation;
    AnimationClip clip;
    /// <summary>
    /// Slides up to four characters onto pivots by count: one goes to 0; two to 1 and 0; three to
    /// 1, 2 and 4; four to 1 through 4. Five or more move nobody. Returns at once when
    /// SnapIntoWorld found no character pivots.
    /// </summary>
    public void SetPlayersSlot()
    {
        if (TrPlayerPivots == null || m_playersOnThis == null)
        {
            return;
        }

        if (Application.isEditor)
        {
            Debug.LogWarningFormat("<color=magenta>{0} ==> Type : {1}</color>",this, this.BaseInfo.Type);
            Debug.LogWarningFormat("<color=cyan>Player Above Count: {0}</color>", this.m_playersOnThis.Count);
        }

        var ease = Ease.Linear;
        switch (this.m_playersOnThis.Count)
        {
            case 1:
                m_playersOnThis[0].transform.DOMove(GetPlayerSlotPos(0), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                break;

            case 2:
                m_playersOnThis[0].transform.DOMove(GetPlayerSlotPos(1), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                m_playersOnThis[1].transform.DOMove(GetPlayerSlotPos(0), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                break;

            case 3:
                m_playersOnThis[0].transform.DOMove(GetPlayerSlotPos(1), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                m_playersOnThis[1].transform.DOMove(GetPlayerSlotPos(2), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                m_playersOnThis[2].transform.DOMove(GetPlayerSlotPos(4), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                break;

            case 4:
                m_playersOnThis[0].transform.DOMove(GetPlayerSlotPos(1), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                m_playersOnThis[1].transform.DOMove(GetPlayerSlotPos(2), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                m_playersOnThis[2].transform.DOMove(GetPlayerSlotPos(3), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                m_playersOnThis[3].transform.DOMove(GetPlayerSlotPos(4), TweenSecondsCharacterModelGoToLocationInLandBlock).SetEase(ease);
                break;
        }

        // Island Block Animation
        if (BlockType(H_BLOCK.TYPE_ISLAND))
        {
            // Island blocks spawn the sign effect once, on the first arrival while m_GoIsLand is
            // empty, replay its idle while anyone is there, and start coIslandEnd once nobody is.
            if (m_playersOnThis.Count > 0 && m_GoIsLand.Count == 0)
            {
                GameObject objEffect;
                var assetBundleName = "fx_island_effect";
                var assetPath = Utility.CombinePath("effect", assetBundleName);

                objEffect = PoolManager.Spawn(assetPath, assetBundleName, transform, true, 1, PoolManager.PoolMode.Once);

                CBoardObjInfo objInfo = objEffect.GetComponent<CBoardObjInfo>();

                m_GoIsLand.Add(objInfo);
            }

            // 플레이어 있을때 동작
            if (m_playersOnThis.Count > 0 && m_GoIsLand.Count > 0)
            {
                CBoardObjInfo objInfo = m_GoIsLand[m_GoIsLand.Count - 1];

                objInfo.rootObj.SetActive(true);
                objInfo.transform.localPosition = Vector3.zero;
                objInfo.transform.localScale = Vector3.one;

                Animation anim = objInfo.ani;
                if (anim != null)
                {
                    anim.PlayQueued("board_object_sign_idle");
                }
            }
            else if (m_playersOnThis.Count == 0 && m_GoIsLand.Count > 0)
            {
                // 플레이어 없을때 동작
                StartCoroutine(this.coIslandEnd());
            }
        }
        // Columbia Block Animation
        if (BlockType(H_BLOCK.TYPE_SPACETRIP))
        {
            // 플레이어 있을때 동작
            if (m_GoIsLand.Count > 0 && m_playersOnThis.Count > 0)
            {
                // Space trip blocks reset the prop's transform and play its idle clip while
                // players are on it.
                CBoardObjInfo objInfo = m_GoIsLand[m_GoIsLand.Count - 1];

                objInfo.transform.localPosition = Vector3.zero;
                objInfo.transform.localScale = Vector3.one;

                Animation anim = objInfo.ani;
                if (anim != null)
                {
                    anim.Play("board_obj_columbiast_idle");
                }
            }
        }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<CPlayer> PlayersOnTheLandBlock
    {
        get
        {
            return m_playersOnThis;
        }
    }

    /// <summary>
    /// 땅블록에 올라와 있는 플레이어수
    /// </summary>
    public int PlayerCountOnTheLandBlock
    {
        get
        {
            return (this.PlayersOnTheLandBlock != null) ?
                this.PlayersOnTheLandBlock.Count : 0;
        }
    }

    public bool ExistPlayerOnTheLandBlock
    {
        get
        {
            return (this.PlayerCountOnTheLandBlock > 0) ? true : false;
        }
    }

    /// <summary>
    /// Creates the list when needed and ignores a player already in it.
    /// </summary>
    public void AddOnPlayer(CPlayer player)
    {
        if (m_playersOnThis == null)
        {
            m_playersOnThis = new List<CPlayer>();
        }

        if (!m_playersOnThis.Contains(player))
        {
            m_playersOnThis.Add(player);
        }
    }

    /// <summary>
    /// Records whether the leaving player is the current player before removing them;
    /// coChangeAnimation and coExitBalloon play exit animations only when this is true.
    /// </summary>
    public void RemoveOnPlayer(CPlayer player)
    {
        if (m_playersOnThis == null)
        {
            return;
        }

        if (m_playersOnThis.Contains(player))
        {
            this.IsUnsteppedBySelf = (player == GameController.Instance.CurrentPlayer) ? true : false;
            m_playersOnThis.Remove(player);
        }
    }

    public bool IsPlayerOn(CPlayer p)
    {
        if (m_playersOnThis == null)
        {
            return false;
        }
        return m_playersOnThis.Contains(p);
    }

    //포지션 정돈
    public Vector3 GetAdjustablePositionByPlayer(CPlayer player)
    {
        // Gives the model position passed through ComUtils.GetLevelPos, the same for every player;
        // Vector3.zero without a model or player.
        if (GOPrefab == null || player == null)
        {
            return Vector3.zero;
        }

        return ComUtils.GetLevelPos(GOPrefab.transform.position);
    }

    private bool IsUnsteppedBySelf { get; set; }

    /// <summary>
    /// Removes the player from pending visitors, forgets their captured-turn count, takes them off
    /// the block and, on an island with a sign effect, starts its fade once nobody is left.
    /// </summary>
    public void UnsteppedByPlayer(CPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (Visitor != null && Visitor.Count > 0)
        {
            Visitor.RemoveAll(delegate (CPlayer _item)
            {
                return (_item == player);
            });
        }

        if (this.m_DictCountForCapturedTurnCount != null && m_DictCountForCapturedTurnCount.ContainsKey(player))
        {
            m_DictCountForCapturedTurnCount.Remove(player);
        }

        RemoveOnPlayer(player);

        if (m_GoIsLand.Count > 0 && BlockType(H_BLOCK.TYPE_ISLAND))
        {
            if (m_playersOnThis.Count <= 0){
                StartCoroutine(this.coIslandEnd());
            }
        }
    }

    public Dictionary<CPlayer, int> CaptureTurnCountWithPlayers
    {
        get
        {
            return m_DictCountForCapturedTurnCount;
        }
    }

    /// <summary>
    /// A player already on the block is ignored. Outside an in-progress game the player is only
    /// added to the list; during play they are queued as a visitor, step actions run, the arrival
    /// effect and animation play, and attached effects are revealed.
    /// </summary>
    public void SteppedByPlayer(CPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (m_playersOnThis != null && m_playersOnThis.Contains(player))
        {
            return;
        }

        AddOnPlayer(player);

        if (AppMGR.Instance.IsInProgress)
        {
            if (Visitor == null)
            {
                Visitor = new List<CPlayer>();
            }

            Visitor.Add(player);

            DoStepActions(player);

            bool isCorner = LandMGR.Instance.IsOnTheCorner(this);
            // Tries the pooled effect by its short name, then falls back below to loading the
            // <name>_Prefab bundle from the effect folder as a one-shot pool.
            GameObject obj = PoolManager.Spawn((isCorner) ? ComUtils.BoardCornerEffectName : ComUtils.BoardNormalEffectName);
            // The arrival clip restarts from the beginning; the enter sound plays only while the
            // game is playing.
            if (clip != null)
            {
                animation.Stop();
                animation.Play(clip.name);


                if (GameController.Instance.IsGamePlaying)
                {
                    MonoSingleton<SoundManager>.Instance.PlaySound(ComUtils.BoardTriggeerEnterSound, SoundInfoData.SoundType.FX);
                }
            }

            if (obj == null)
            {
                string assetBundleName = string.Format("{0}_Prefab", ((isCorner) ? ComUtils.BoardCornerEffectName : ComUtils.BoardNormalEffectName));
                var assetPath = Utility.CombinePath("effect", assetBundleName);
                obj = PoolManager.Spawn(assetPath, assetBundleName, null, true, 1, PoolManager.PoolMode.Once);
            }

            if (obj != null)
            {
                obj.SetParent(transform);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = new Vector3(0, 0.1f, 0);
                obj.transform.localScale = Vector3.one;
            }

            // Inactive attached effects are activated and then removed in a second pass, so
            // attachEffectList is not changed while it is indexed.
            if (attachEffectList != null && attachEffectList.Count > 0)
            {
                List<AttachEffectInfo> removeList = new List<AttachEffectInfo>();
                for (int i = 0; i < attachEffectList.Count; ++i)
                {
                    if (!attachEffectList[i].obj.activeSelf)
                    {
                        if (Application.isEditor)
                        {
                            Debug.LogWarningFormat("<color=magenta>OnStep Remove Attach Data ==> Block: {0}, ID : {1}, Asset : {2}</color>", this, attachEffectList[i].id, attachEffectList[i].obj);
                        }

                        attachEffectList[i].obj.SetActive(true);
                        removeList.Add(attachEffectList[i]);
                    }
                }

                for (int i = 0; i < removeList.Count; ++i)
                {
                    attachEffectList.Remove(removeList[i]);
                }

            }


        }
    }

    /// <summary>
    /// Resolves the collider to a player through GameController first and then a CPlayer on the
    /// collider itself; other colliders are ignored.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider == null)
        {
            return;
        }

        CPlayer p = GameController.Instance.FindPlayer(collider.gameObject);

        if (p == null)
        {
            p = collider.gameObject.GetComponent<CPlayer>();
            if (p == null)
            {
                return;
            }
        }

        RegisterPlayer(p);
    }

    /// <summary>
    /// Removes a player already counted on the block as soon as CanPlayerOnTheLandBlock fails, for
    /// example after bankruptcy.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        if (collider == null)
        {
            return;
        }

        CPlayer p = GameController.Instance.FindPlayer(collider.gameObject);

        if (p == null)
        {
            p = collider.gameObject.GetComponent<CPlayer>();
            if (p == null)
            {
                return;
            }
        }

        if (m_playersOnThis.Contains(p))
        {
            if (!CanPlayerOnTheLandBlock(p))
            {
                UnsteppedByPlayer(p);
                return;
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider == null)
        {
            return;
        }

        CPlayer p = GameController.Instance.FindPlayer(collider.gameObject);

        if (p == null)
        {
            p = collider.gameObject.GetComponent<CPlayer>();
            if (p == null)
            {
                return;
            }
        }

        UnregisterPlayer(p);
    }

    /// <summary>
    /// Bankrupt players never count as on the block. A player who is not running and whose
    /// destination is set and differs from this slot is rejected with an error log; running players
    /// pass over any block.
    /// </summary>
    public bool CanPlayerOnTheLandBlock(CPlayer player)
    {
        if (player == null)
        {
            return false;
        }

        if (player.IsBankrupted)
        {
            return false;
        }

        if (player.CurrentFsmState != CPlayer.States.Run &&
            player.DestinationLandBlockIndex >= 0 &&
            player.DestinationLandBlockIndex != this.SlotId)
        {
            string logString = string.Format("CBlock.OnTriggerEnter() : Collideed land block is differ to destination land block\n[Player] = {0}\n[FSM State] = {1}\n[Current Land Block] = {2}\n[Destination Land Block] = {3}",
                player.name, player.CurrentFsmState.ToString(), this.SlotId, player.DestinationLandBlockIndex);
            Debug.LogError(logString);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Only players allowed by CanPlayerOnTheLandBlock are stepped on and announced to
    /// SoundManager.
    /// </summary>
    private void RegisterPlayer(CPlayer player)
    {
        if (player == null)
        {
            return;
        }

        if (!CanPlayerOnTheLandBlock(player))
        {
            return;
        }

        SteppedByPlayer(player);
        MonoSingleton<SoundManager>.Instance.OnBlockEnter(this, player);
    }

    /// <summary>
    /// After the exit bookkeeping and sound, asks LandMGR for a pending land change for this slot;
    /// -1 means none, any other index starts ChangeLand.
    /// </summary>
    private void UnregisterPlayer(CPlayer player)
    {
        UnsteppedByPlayer(player);
        MonoSingleton<SoundManager>.Instance.OnBlockExit(this, player);


        int selectIndex = SingletonGO<LandMGR>.Instance.PullOutLandChange(SlotId);


        if (selectIndex != -1)
            SingletonGO<LandMGR>.Instance.ChangeLand(SlotId, selectIndex, true, true, false);
    }

    /// <summary>
    /// Picks the leave animation: space trip plays event then queued respawn when the departure was
    /// self-caused, and the hot-air balloon hands off to coExitBalloon.
    /// </summary>
    IEnumerator coChangeAnimation()
    {
        if (BlockType(H_BLOCK.TYPE_SPACETRIP))
        {
            if (IsUnsteppedBySelf)
            {
                Animation anim = m_GoIsLand[m_GoIsLand.Count - 1].ani;

                if (anim != null)
                {

                    anim.Play("board_obj_columbiast_event");
                    anim.PlayQueued("board_obj_columbiast_respawn");
                }
            }
        }
        else if (BlockType(H_BLOCK.TYPE_HOTAIRBALLOON))
        {
            // Started on CoroutineManager, so the sequence is owned by that object rather than by
            // this block.
            MonoSingleton<CoroutineManager>.Instance.StartCoroutine(this.coExitBalloon());
        }

        yield return null;
    }

    /// <summary>
    /// Plays event, then respawn, then idle, waiting for each clip to finish before the next is set
    /// as the clip and played.
    /// </summary>
    IEnumerator coExitBalloon()
    {
        // 기구 도착시 출발시 에니메이션 변경 후 플레이.
        if (IsUnsteppedBySelf)
        {
            Animation anim = m_GoIsLand[m_GoIsLand.Count - 1].ani;

            if (anim != null)
            {

                anim.clip = anim.GetClip("board_obj_Ballooning_event");
                anim.Play();

                yield return new WaitWhile(() => anim.isPlaying);

                anim.clip = anim.GetClip("board_obj_Ballooning_respawn");
                anim.Play();

                yield return new WaitWhile(() => anim.isPlaying);

                anim.clip = anim.GetClip("board_obj_Ballooning_idle");
                anim.Play();
            }
        }
        yield return null;
    }

    // 무인도에서 모든 플레이어가 떠날시 무인도 머리 위의 별 이펙트 사라짐
    IEnumerator coIslandEnd()
    {
        // Plays the sign end clip, waits its length, then deactivates the root of the last default
        // object; m_GoIsLand must be non-empty when this starts.
        Animation anim = null;

        if (m_GoIsLand[m_GoIsLand.Count - 1] != null)
        {
            anim = m_GoIsLand[m_GoIsLand.Count - 1].ani;
        }

        float _time = 0;

        if (anim != null && BlockType(H_BLOCK.TYPE_ISLAND))
        {
            anim.Play("board_object_sign_end");

            _time = anim["board_object_sign_end"].length; // 에니메이션과 함께 이펙트 오브젝트 사라짐
            yield return new WaitForSeconds(_time);
            m_GoIsLand[m_GoIsLand.Count - 1].rootObj.SetActive(false);
        }

        yield return null;
    }

    /// <summary>
    /// Passes each stored CBoardObjInfo component to Destroy, then clears the list.
    /// </summary>
    private void DestroyGoLand()
    {
        for (int i = 0; i < m_GoIsLand.Count; ++i)
        {
            Destroy(m_GoIsLand[i]);
        }
        m_GoIsLand.Clear();
    }

    /// <summary>
    /// Writes src to the pan material's _Texture property when the shader has one, otherwise to
    /// mainTexture; the renderer is enabled only for a non-null src and the icon is hidden.
    /// </summary>
    public void ChangeTexture(Texture src)
    {
        if (m_GoPan != null)
        {
            Renderer goRenderer = m_GoPan.GetComponentInChildren<Renderer>();
            if (goRenderer != null && goRenderer.material != null)
            {
                if (goRenderer.material.HasProperty("_Texture"))
                    goRenderer.material.SetTexture("_Texture", src);
                else
                    goRenderer.material.mainTexture = src;
                if (src != null)
                {
                    goRenderer.enabled = true;
                }
                else
                {
                    goRenderer.enabled = false;
                }


            }
        }

        if (m_GoIcon != null)
        {
            m_GoIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the textures captured by the factory, disabling the icon renderer when its original
    /// texture was null.
    /// </summary>
    public void ChangeOriginalTexture()
    {
        if (m_GoPan != null)
        {
            Renderer goRenderer = m_GoPan.GetComponent<Renderer>();
            if (goRenderer != null)
            {
                goRenderer.material.mainTexture = m_OriginalBack;
            }
        }

        if (m_GoIcon != null)
        {
            Renderer goRenderer = m_GoIcon.GetComponent<Renderer>();
            if (goRenderer != null)
            {
                goRenderer.material.mainTexture = m_OriginalIcon;

                if (goRenderer.material.mainTexture == null)
                {
                    goRenderer.enabled = false;
                }
                else
                {
                    goRenderer.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Counts the arrival first, even outside an in-progress game, since UpdateBlock compares this
    /// counter with the players on the block. During play it hides the cursor, sets
    /// ChaosOwnerPlayer for type 18, arranges characters except on transport blocks, clears the
    /// go-with flag and queues the land actions.
    /// </summary>
    public void NotifyToVisited(CPlayer p)
    {
        ++m_nBeforePlayerOnCnt;

        if (AppMGR.Instance.IsInProgress == false)
        {
            return;
        }

        LandMGR.Instance.HideCursor();

        if (p == null)
        {
            if (p is CNetPlayer)
            {
                ((CNetPlayer)p).DoVisitActionReserved(this);
            }
            return;
        }
        if (BlockType(18))
        {
            ChaosOwnerPlayer = p;
        }

        if (!BlockType(H_BLOCK.TYPE_MULTITRANSPORT))
        {
            SetPlayersSlot();
        }

        if (p.IsGoWith)
        {
            p.IsGoWith = false;
        }

        LandMGR.Instance.RequestToAddLandActionGroups(this, p);
    }

    /// <summary>
    /// Called from outside each frame: runs the inherited UpdateAction, turns visitors whose move
    /// finished into NotifyToVisited calls, ticks the build helper, and plays the leave animation
    /// when the arrival counter exceeds the players now on the block.
    /// </summary>
    public void UpdateBlock()
    {
        // 행동 발생에 따른 콜백 함수
        this.UpdateAction();

        // 착륙한 플레이어의 행동완료 여부 체크
        if (Visitor != null)
        {
            for (int i = 0; i < Visitor.Count; ++i)
            {
                var player = Visitor[i];
                if (player == null)
                    continue;

                // 행동 완료시 콜백이 발생한다.
                if (player != null && Visitor[i].IsActionCompleted)
                {
                    this.NotifyToVisited(Visitor[i]);

                    m_removePlayers.Add(Visitor[i]);
                }
            }

            // Removal waits until after the loop so Visitor's indices stay valid while it is
            // iterated.
            if (m_removePlayers.Count > 0)
            {
                for (int i = 0; i < m_removePlayers.Count; ++i)
                {
                    Visitor.RemoveAll(delegate (CPlayer _item)
                    {
                        return (_item == m_removePlayers[i]);
                    });
                }
                m_removePlayers.Clear();
            }
        }

        if (m_playersOnThis == null)
        {
            return;
        }

        if (this.BlockBuild != null)
        {
            this.BlockBuild.Update(Time.deltaTime);
        }

        if (m_playersOnThis != null)
        {
            // Example: two arrivals set the counter to 2; when one player leaves, 2 is above 1, so
            // the counter drops to 1 and coChangeAnimation runs once.
            if (m_nBeforePlayerOnCnt != m_playersOnThis.Count && m_GoIsLand.Count > 0)
            {
                if (m_nBeforePlayerOnCnt > m_playersOnThis.Count)
                {
                    m_nBeforePlayerOnCnt = m_playersOnThis.Count;
                    StartCoroutine(this.coChangeAnimation());
                }
            }
        }

    }

    public void UpdatePlayerCharactersOnTheBlock()
    {

    }

    /// <summary>
    /// Destroys the model, recycles any step counter UI, empties the per-player counters and
    /// destroys this block's GameObject.
    /// </summary>
    public void Release()
    {
        if (GOPrefab != null)
        {
            Destroy(GOPrefab);
            GOPrefab = null;
        }

        if (uiStepCounter != null)
        {
            uiStepCounter.Recycle(0);
            uiStepCounter = null;
        }

        if (m_DictCountForPlayerVisit != null && m_DictCountForPlayerVisit.Count > 0)
        {
            m_DictCountForPlayerVisit.Clear();
        }

        if (m_DictCountForPlayerStep != null && m_DictCountForPlayerStep.Count > 0)
        {
            m_DictCountForPlayerStep.Clear();
        }

        if (m_DictCountForCapturedTurnCount != null && m_DictCountForCapturedTurnCount.Count > 0)
        {
            m_DictCountForCapturedTurnCount.Clear();
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Each call adds one to the stored count before comparing, so it should run once per turn. The
    /// limit is _count, or Island_Turns from settings when _count is below 1. Example: count 0
    /// after a visit and limit 3 give false three times, then true. Untracked players give false
    /// without counting.
    /// </summary>
    public bool IsCaptureCountBiggerThanLimitForPlayer(CPlayer _p, int _count = 0)
    {
        if (_p == null)
        {
            return false;
        }

        if (m_DictCountForCapturedTurnCount == null || !m_DictCountForCapturedTurnCount.ContainsKey(_p))
        {
            return false;
        }

        ++m_DictCountForCapturedTurnCount[_p];

        int count = (_count < 1) ?
            AppMGR.Instance.SettingInfo.Island_Turns :
            _count;

        return (m_DictCountForCapturedTurnCount[_p] > count);
    }

    /// <summary>
    /// Running total of grown tolls for every level up to the given one. Example: tolls 100, 200,
    /// 300, 400 and LEVEL3 give 600; LEVEL0 gives 0.
    /// </summary>
    public long GetTollFee(eBuildLevel level)
    {
        if (BaseInfo == null)
        {
            return 0;
        }

        long fee = 0;

        if (level >= eBuildLevel.LEVEL1)
            fee += GetToll(0);

        if (level >= eBuildLevel.LEVEL2)
            fee += GetToll(1);

        if (level >= eBuildLevel.LEVEL3)
            fee += GetToll(2);
        
        if (level >= eBuildLevel.LEVEL4)
            fee += GetToll(3);

        return fee;
    }

    /// <summary>
    /// Always includes the first level's toll, adds higher ones by CurBuildLevel, clamps a negative
    /// sum to 0 and multiplies by m_nCurRate when above 0. Example: tolls 100, 200, 300 at LEVEL2
    /// with rate 3 give 900.
    /// </summary>
    public long GetTollFee(CPlayer visitor)
    {
        if (BaseInfo == null)
        {
            return 0;
        }

        long fee = 0;

        fee += GetToll(0);
        if (CurBuildLevel >= eBuildLevel.LEVEL2)
            fee += GetToll(1);

        if (CurBuildLevel >= eBuildLevel.LEVEL3)
            fee += GetToll(2);

        if (CurBuildLevel >= eBuildLevel.LEVEL4)
            fee += GetToll(3);

        if (fee < 0)
            fee = 0;

        if (this.m_nCurRate > 0)
        {
            fee = (fee * this.m_nCurRate);
        }

        return fee;
    }

    public long GetTollFeeAll(CPlayer visitor, bool view = true)
    {
        if (BaseInfo == null)
        {
            return 0;
        }

        long val = GetTollFee(visitor);

        float ratio = GetTollRateByEvents();
        // The event rate is truncated to a whole number before multiplying, so 1.5 counts as 1.
        val *= (long)ratio;

        return val;
    }

    /// <summary>
    /// On an island the current player's captured count rises each turn start; while it is 3 or
    /// less, or the player is untracked, they get the prison decision and true is returned, and
    /// from the fourth turn false. Space trip always asks for the space station decision; other
    /// blocks give false.
    /// </summary>
    public bool DoTurnStartAction()
    {
        CPlayer player = GameController.Instance.CurrentPlayer;
        if (BlockType(H_BLOCK.TYPE_ISLAND))
        {
            if (!IsCaptureCountBiggerThanLimitForPlayer(player, 3))
            {
                player.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_AT_PRISON, null);
                return true;
            }

            return false;
        }


        if (BlockType(H_BLOCK.TYPE_SPACETRIP))
        {
            player.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_AT_SPACE_STATION, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts this step for the player, starting at 1. If LandMGR holds PvP data for this slot,
    /// each entry is read for Id, Kind and optional refId; Id 105 with Kind 10 requests a salary
    /// action for refId. The slot's data is removed afterwards, so one step consumes it.
    /// </summary>
    public void DoStepActions(CPlayer p)
    {
        // Add Step count
        int countMax = 0;
        int countThis = 0;

        if (p != null)
        {
            if (m_DictCountForPlayerStep == null)
            {
                m_DictCountForPlayerStep = new Dictionary<CPlayer, int>();
            }

            if (m_DictCountForPlayerStep != null)
            {
                foreach (int dat in m_DictCountForPlayerStep.Values)
                {
                    if (dat > countMax)
                    {
                        countMax = dat;
                    }
                }
            }

            if (!m_DictCountForPlayerStep.ContainsKey(p))
            {
                m_DictCountForPlayerStep.Add(p, 1);
                countThis = 1;
            }
            else
            {
                m_DictCountForPlayerStep[p] = m_DictCountForPlayerStep[p] + 1;
                countThis = m_DictCountForPlayerStep[p];
            }
        }

        if (LandMGR.Instance.PvPLandsDic.ContainsKey(this.GetSlotId()))
        {
            JsonData datas = LandMGR.Instance.PvPLandsDic[this.GetSlotId()];
            for (int i = 0; i < datas.Count; ++i)
            {
                int id = -1;
                int kind = -1;
                int refId = -1;

                if (ComUtils.HasKeyForJson(datas[i], "refId"))
                {
                    int.TryParse(datas[i]["refId"].ToString(), out refId);
                }

                // A failed parse leaves -1, which matches no case.
                int.TryParse(datas[i]["Id"].ToString(), out id);
                int.TryParse(datas[i]["Kind"].ToString(), out kind);

                switch (id)
                {
                    case 105:
                        if (kind == 10)
                        {
                            if (p != null)
                            {
                                SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionGetSalary), new object[] { (long)refId }, null, null, ActionQueueType.ByOrder, null);
                            }
                        }
                        break;
                }
            }

            LandMGR.Instance.PvPLandsDic.Remove(this.GetSlotId());
        }
    }

    /// <summary>
    /// All three arguments must be 0 or above, else null. The target is
    /// LandMGR.CopiedLands[landBlockIndex], and stepOption then vehicleState form the move action's
    /// context.
    /// </summary>
    public CActionBase PvPMoveCity(int landBlockIndex = -1, int stepOption = -1, int vehicleState = -1)
    {
        if (landBlockIndex < 0)
        {
            return null;
        }

        if (stepOption < 0)
        {
            return null;
        }

        if (vehicleState < 0)
        {
            return null;
        }

        CBlock toCopiedLand = LandMGR.Instance.CopiedLands[landBlockIndex];

        object[] paramedContext = new object[] {
            stepOption,
            vehicleState,
        };

        CActionBase action = SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionMoveActivePlayerToLand), paramedContext, null, toCopiedLand, ActionQueueType.ByOrder, null);

        return action;
    }

    #region
    /// <summary>
    /// Builds the controller holding the two visit phases, 0 then 1, for this block and player.
    /// </summary>
    public CLandActionController CreateActions(CPlayer p)
    {
        CLandActionController lac = new CLandActionController(this, p);

        lac.AddFunctions(0, DoVisitActionSubPhase0);
        lac.AddFunctions(1, DoVisitActionSubPhase1);

        return lac;
    }

    public delegate bool fnLandAction(CBlock _l, CPlayer _p);

    /// <summary>
    /// Phase 0 passes only when the player may perform ACTION_VISIT here.
    /// </summary>
    public bool DoVisitActionSubPhase0(CBlock landBlock, CPlayer player)
    {
        bool val = true;

        if (!player.CanPerformAction(this, CBlock.ACTION_VISIT))
        {
            val = false;
        }

        return val;
    }

    /// <summary>
    /// Plays the arrival sound on another owner's ownable block, counts the visit, resets the
    /// captured-turn count to 0, notifies the script system when visiting another player's land,
    /// and with encounter AI enabled takes a share of the visitor's money for each player on the
    /// block. Always returns true.
    /// </summary>
    public bool DoVisitActionSubPhase1(
        CBlock landBlock,
        CPlayer player)
    {
        if (this.IsOwnable == true)
        {
            if (this.IsEmpty == false && this.Owner != null && this.Owner != player)
            {
                MonoSingleton<SoundManager>.Instance.PlaySound("CHARACTOR_arrive", SoundInfoData.SoundType.FX);
            }

            if (GameController.Instance.CurrentPlayer == player)
            {
                if (this.IsEmpty == true || this.IsRevisitedByOwner(player))
                {
                    if (this.BlockBuild != null)
                    {
                    }
                }
            }
        }

        if (player != null)
        {
            if (m_DictCountForPlayerVisit == null)
            {
                m_DictCountForPlayerVisit = new Dictionary<CPlayer, int>();
            }

            if (!m_DictCountForPlayerVisit.ContainsKey(player))
            {
                m_DictCountForPlayerVisit.Add(player, 1);
            }
            else
            {
                m_DictCountForPlayerVisit[player] = m_DictCountForPlayerVisit[player] + 1;
            }

            if (m_DictCountForCapturedTurnCount == null)
            {
                m_DictCountForCapturedTurnCount = new Dictionary<CPlayer, int>();
            }

            if (m_DictCountForCapturedTurnCount.ContainsKey(player))
            {
                m_DictCountForCapturedTurnCount.Remove(player);
            }

            m_DictCountForCapturedTurnCount.Add(player, 0);

            if (this.Owner != null && this.Owner != player)
            {
                SingletonGO<ScriptMGR>.Instance.Notify(ScriptMGR.eScriptType.INGAME, ScriptMGR.eScriptEvent.VISIT, GameController.Instance.GetPlayerIndex(player), 26);
            }

            if (this.m_playersOnThis.Count > 1)
            {
                for (int i = 0; i < this.m_playersOnThis.Count; ++i)
                {
                    CPlayer other = this.m_playersOnThis[i];
                    {
                        if (AppMGR.Instance.SettingInfo.EncounterAi_Type > 0)
                        {
                            int stealRate = AppMGR.Instance.SettingInfo.EncounterAi_Param;
                            // Example: EncounterAi_Param 10 and 5000 money give 500; the float
                            // product is truncated.
                            long stealMoney = (long)(player.CurrentMoney * (stealRate / 100.0f));

                            SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionConsumeMoneyToBank), new object[] { stealMoney }, other, null, ActionQueueType.Immediate, null);
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Refunds ratio percent of all built levels' grown cost to the owner, then destroys buildings
    /// and clears ownership; payment comes first because the owner is cleared afterwards. Example:
    /// total 1000 at ratio 90 pays 900; ratio 0 or below pays nothing.
    /// </summary>
    public void SellBack(int ratio = 90)
    {
        if (OwnerPlayer == null)
        {
            return;
        }

        int price = 0;
        if (ratio > 0)
        {
            price = (GetAllBuildingCost(100) * ratio) / 100;
        }

        OwnerPlayer.AddMoney(price, true);

        this.RequestToDestroyAllBuildings();
        this.RequestToOccupiedByPlayer(null, false, 0);

        OwnerPlayer = null;
    }

    /// <summary>
    /// Refuses null or bankrupt players and any level already reached. Land, LEVEL0 to LEVEL1,
    /// needs an empty block; LEVEL4 needs a landmark not yet full; other levels ask BlockBuild.
    /// Once the level check is reached, price is set, and with bCheckPrice a shortfall makes the
    /// answer false.
    /// </summary>
    public bool CanBuy(CPlayer player, eBuildLevel level, bool bCheckPrice, out int price, bool bCheckEvent, int count)
    {
        price = 0;
        if (player == null)
        {
            return false;
        }

        bool bRtn = false;
        if (player.IsBankrupted)
        {
            return false;
        }

        if (CurBuildLevel >= level)
        {
            return false;
        }

        if (level == eBuildLevel.LEVEL1 && CurBuildLevel == eBuildLevel.LEVEL0)
        {
            bRtn = IsEmpty;
        }
        else
        {
            if (BlockBuild == null)
            {
                return false;
            }

            if (level == eBuildLevel.LEVEL4)
            {
                bRtn = !BlockBuild.IsLandmarkFull();
            }
            else
            {
                int remainCount = 0;
                bRtn = BlockBuild.IsBuildingConstructable(level, out remainCount);
            }
        }

        price = GetSalePrice(player, bCheckEvent, level);

        if (bCheckPrice && player.CurrentMoney < price)
        {
            bRtn = false;
        }

        return bRtn;
    }

    /// <summary>
    /// Cost of exactly the requested level, not a running total: LEVEL1 uses GetCost(0), LEVEL4
    /// GetCost(3) and LEVEL0 gives 0. A cost of -1 becomes 0.
    /// </summary>
    public int GetSalePrice(CPlayer p, bool bCheckEvent, eBuildLevel level = eBuildLevel.LEVEL1)
    {
        int price = 0;

        if (level == eBuildLevel.LEVEL1)
        {
            price += GetCost(0);
        }

        if (level == eBuildLevel.LEVEL2)
        {
            price += GetCost(1);
        }

        if (level == eBuildLevel.LEVEL3)
        {
            price += GetCost(2);
        }

        if (level == eBuildLevel.LEVEL4)
        {
            price += GetCost(3);
        }

        price = (price == -1) ? 0 : price;

        return price;
    }

    /// <summary>
    /// Destroys every building, removes the line effect, hides toll, rate and landmark UI, resets
    /// both display flags and so shows the icon again.
    /// </summary>
    public void RequestToDestroyAllBuildings()
    {
        if (BlockBuild == null)
        {
            return;
        }

        m_IsDestroyedForClear = true;

        BlockBuild.DestroyBuildings(true);

        DeleteLineColorEffect();
        ShowTollfeeInBlock(false);
        if (m_UiBg != null)
        {
            m_UiBg.gameObject.SetActive(false);
        }
        this.isTollFeeOn = false;

        if (m_UiLandMarkRate != null)
        {
            m_UiLandMarkRate.SetActive(false);
        }

        if (m_UiRate != null)
        {
            m_UiRate.text = string.Empty;
            m_UiRate.color = Color.white;
            m_UiRate.gameObject.SetActive(false);
            isTollRateOn = false;
        }

        if (m_GoIcon != null)
        {
            m_GoIcon.SetActive(!isTollRateOn && !isTollFeeOn);
        }
    }

    /// <summary>
    /// Destroys the given number of buildings and marks the block destroyed for clearing; the UI is
    /// left unchanged.
    /// </summary>
    public void RequestToDestoryBuildings(int quantity)
    {
        if (BlockBuild == null)
        {
            return;
        }

        m_IsDestroyedForClear = true;

        BlockBuild.DestroyBuildings(quantity);
    }

    /// <summary>
    /// Type 102 only takes the owner and returns. Tour blocks set the owner and move-construct at
    /// the level, LEVEL0 raised to LEVEL1. Others first buy the land when at LEVEL0, then construct
    /// at slot 1. Unless forced, a bank bond for price is made; the player is reactivated and
    /// switched to Buy.
    /// </summary>
    public bool RequestToBuy(CPlayer p, long price, eBuildLevel level, bool bForce = false)
    {
        if (p == null)
        {
            return false;
        }


        if (BlockType(102))
        {
            OwnerPlayer = p;

            return true;
        }

        // 투어블록 최대 4레벨까지 업
        if (BlockType(H_BLOCK.TYPE_TOUR))
        {
            OwnerPlayer = p;
            BlockBuild.RequestToMoveConstruct((level == eBuildLevel.LEVEL0) ? eBuildLevel.LEVEL1 : level, p, GetConstructSlot(1), bForce);
        }
        else
        {

            if (BlockBuild != null)
            {
                // 착륙하여 땅을 사는 것일 경우
                if (CurBuildLevel == eBuildLevel.LEVEL0)
                {
                    int price_ = 0;
                    RequestToBuyLand(p, out price_);
                }

                BlockBuild.RequestToConstruct(level, p, GetConstructSlot(1));
            }
        }

        if (!bForce)
        {
            AppMGR.Instance.RequestToMakeBondOfWhichCreditorIsBank(p, price, true);
        }

        if (!p.gameObject.activeSelf)
            p.gameObject.SetActive(true);

        p.ChangeStateEvent(CPlayer.States.Buy);
        return true;
    }
    #endregion

    /// <summary>
    /// Chooses the next level itself: transport keeps the current level, tour adds one, LEVEL2 goes
    /// to LEVEL3 and any other level asks for LEVEL2. Example: a city at LEVEL1 is built to LEVEL2.
    /// </summary>
    public bool RequestToBuy(CPlayer player, long price, bool bForce = false)
    {
        if (player == null)
        {
            return false;
        }

        CBlock.eBuildLevel level = this.CurBuildLevel;
        if (this.BlockType(H_BLOCK.TYPE_MULTITRANSPORT))
        {
        }
        else if (this.BlockType(H_BLOCK.TYPE_TOUR))
        {
            level += 1;
        }
        else if (level == CBlock.eBuildLevel.LEVEL2)
        {
            level += 1;
        }
        else
        {
            level = CBlock.eBuildLevel.LEVEL2;
        }

        
        // 투어블록 최대 4레벨까지 업
        if (this.BlockType(H_BLOCK.TYPE_TOUR))
        {
            this.BlockBuild.RequestToMoveConstruct(level, player, GetConstructSlot(1), false);
        }
        else
        {
            if (BlockBuild != null)
            {
                // 착륙하여 땅을 사는 것일 경우
                if (CurBuildLevel == eBuildLevel.LEVEL0)
                {
                    int price_ = 0;
                    RequestToBuyLand(player, out price_);
                }

                BlockBuild.RequestToConstruct(level, player, GetConstructSlot(1));

            }
        }

        if (!bForce)
        {
            AppMGR.Instance.RequestToMakeBondOfWhichCreditorIsBank(player, price, true);
        }

        player.ChangeStateEvent(CPlayer.States.Buy);
        return true;
    }

    /// <summary>
    /// Fails when CanPlayerBuyLand refuses; otherwise returns the LEVEL1 sale price through price
    /// and takes ownership. No money is deducted in this method.
    /// </summary>
    public bool RequestToBuyLand(CPlayer player, out int price)
    {
        price = 0;

        if (this.CanPlayerBuyLand(player, true) == false)
        {
            return false;
        }

        price = GetSalePrice(player, true, CBlock.eBuildLevel.LEVEL1);

        this.RequestToOccupiedByPlayer(player, false, 0);

        return true;
    }

    /// <summary>
    /// Requires an empty block and, with bCheckPrice, money at least equal to the LEVEL1 sale
    /// price.
    /// </summary>
    public bool CanPlayerBuyLand(CPlayer player, bool bCheckPrice = true)
    {
        if (player == null)
        {
            return false;
        }

        if (!IsEmpty) //이미 땅이라면 구매 중지
            return false;

        // 현재 돈보다 건물값이 크면 땅도 안삻
        if (bCheckPrice && player.CurrentMoney < GetSalePrice(player, true, CBlock.eBuildLevel.LEVEL1))
        {
            return false;
        }

        return true;

    }

    /// <summary>
    /// Localized block name, or N/A without base data.
    /// </summary>
    public string Name
    {
        get
        {
            if (BaseInfo != null)
                return SingletonGO<StrMGR>.Instance.GetString(BaseInfo.NameStrIdx);
            else
                return "N/A";
        }
    }

    #region 스토리 게임 전용
    /// <summary>
    /// Story lock prop with children named 1, 2 and 3 for locked, open and destroyed; each method
    /// below shows one of them and hides the others.
    /// </summary>
    GameObject m_LockObj = null;
    /// <summary>
    /// Creates the slot_napo_camp prop once under the block, registers it in LandMGR.LockObjList
    /// and shows child 1.
    /// </summary>
    public void BlockLock()
    {
        UnityEngine.Debug.Log("!!! BlockLock !!!" + this.gameObject.name);
        if (m_LockObj == null)
        {
            if (SingletonGO<LandMGR>.Instance.LockObjList == null)
            {
                SingletonGO<LandMGR>.Instance.LockObjList = new List<GameObject>();
            }

            var assetBundleName = "slot_napo_camp";
            var assetPath = Utility.CombinePath("block", assetBundleName);
            m_LockObj = AssetBundleManagerExtensions.LoadAndInstantiate(assetPath, assetBundleName, this.transform, true);
            SingletonGO<LandMGR>.Instance.LockObjList.Add(m_LockObj);

            if (m_LockObj != null)
            {
                Transform[] trs = m_LockObj.GetComponentsInChildren<Transform>(true);

                for (int i = 1; i <= 3; ++i)
                {
                    GameObject go = ComUtils.FindGameObject(trs, i.ToString());

                    if (go != null)
                    {
                        go.SetActive((i == 1) ? true : false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the prop first when needed, then shows child 2.
    /// </summary>
    public void BlockOpen()
    {
        if (m_LockObj == null)
        {
            BlockLock();
        }

        UnityEngine.Debug.Log("!!! BlockOpen !!!" + this.gameObject.name);

        if (m_LockObj != null)
        {
            Transform[] trs = m_LockObj.GetComponentsInChildren<Transform>(true);

            for (int i = 1; i <= 3; ++i)
            {
                GameObject go = ComUtils.FindGameObject(trs, i.ToString());

                if (go != null)
                {
                    go.SetActive((i == 2) ? true : false);
                }
            }
        }
    }

    /// <summary>
    /// Shows child 3 and drops the prop from LandMGR.LockObjList; without a prop nothing happens.
    /// </summary>
    public void BlockDestroy()
    {
        UnityEngine.Debug.Log("!!! BlockDestroy !!!" + this.gameObject.name);
        if (m_LockObj != null)
        {
            Transform[] trs = m_LockObj.GetComponentsInChildren<Transform>(true);

            for (int i = 1; i <= 3; ++i)
            {
                GameObject go = ComUtils.FindGameObject(trs, i.ToString());

                if (go != null)
                {
                    go.SetActive((i == 3) ? true : false);

                    if (i == 3)
                    {
                        SingletonGO<LandMGR>.Instance.LockObjList.Remove(m_LockObj);
                    }

                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Visit count from visit phase 1; 0 for unknown players.
    /// </summary>
    public int GetCountForVisit(CPlayer p)
    {
        if (p == null)
        {
            return 0;
        }

        if (m_DictCountForPlayerVisit == null || !m_DictCountForPlayerVisit.ContainsKey(p))
        {
            return 0;
        }

        return m_DictCountForPlayerVisit[p];
    }

    /// <summary>
    /// Step count from DoStepActions; 0 for unknown players.
    /// </summary>
    public int GetCountForStep(CPlayer p)
    {
        if (p == null)
        {
            return 0;
        }

        if (m_DictCountForPlayerStep == null || !m_DictCountForPlayerStep.ContainsKey(p))
        {
            return 0;
        }

        return m_DictCountForPlayerStep[p];
    }

    /// <summary>
    /// True once the current level reaches MaxBuildLevel, so a block whose maximum is LEVEL0 is
    /// always full.
    /// </summary>
    public bool IsConstructSlotFull()
    {
        return CurBuildLevel >= MaxBuildLevel;
    }

    public bool HasCityWithIndex(int index)
    {
        if (BaseInfo == null)
        {
            return false;
        }

        return (BaseInfo.Idx == index);
    }

    /// <summary>
    /// Only LEVEL4 counts as a landmark.
    /// </summary>
    public bool IsHaveLandMark()
    {
        return (CurBuildLevel == eBuildLevel.LEVEL4);
    }


    /// <summary>
    /// Set when ShowHideFeedOrRate shows the multiplier label and cleared on full destruction;
    /// gates the tour buff effect.
    /// </summary>
    private bool isTollRateOn = false;
    private bool isTourBuffOn = false;
    /// <summary>
    /// Works only while the multiplier label is shown: colours it by the owner's tour colour and
    /// starts at most one looping 1.2x pulse.
    /// </summary>
    public void CreateTourBuffEffect()
    {
        if (m_UiRate != null && this.isTollRateOn)
        {
            isTourBuffOn = true;
            m_UiRate.color = ComUtils.GetTourBuffColorByPlayer(this.OwnerPlayer);
            if (uiRateScaleTween == null) uiRateScaleTween = this.m_UiRate.transform.DOScale(1.2f, 0.6f).SetLoops(-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// If a buff was shown, a rate above 1 keeps the xN label in the owner's tour colour while a
    /// lower rate hides it; either way the pulse is killed and the scale reset. The flag is cleared
    /// in all cases.
    /// </summary>
    public void DeleteTourBuffEffect()
    {
        if (isTourBuffOn && m_UiRate != null && this.isTollRateOn)
        {
            if (m_nCurRate > 1)
            {
                m_UiRate.text = string.Format("x{0}", m_nCurRate);
                m_UiRate.color = ComUtils.GetTourBuffColorByPlayer(this.OwnerPlayer);
                if (uiRateScaleTween != null)
                {
                    uiRateScaleTween.Kill();
                    uiRateScaleTween = null;
                    this.m_UiRate.transform.localScale = Vector3.one;
                }
            }
            else
            {
                m_UiRate.color = Color.white;
                m_UiRate.gameObject.SetActive(false);
                if (uiRateScaleTween != null)
                {
                    uiRateScaleTween.Kill();
                    uiRateScaleTween = null;
                    this.m_UiRate.transform.localScale = Vector3.one;
                }
            }
        }
        isTourBuffOn = false;
    }


    GameObject lineColorEffect;
    GameObject tourBuffEffect;
    /// <summary>
    /// Replaces any existing line colour effect with a new one-shot pooled effect under the block.
    /// </summary>
    public void CreateLineColorEffect()
    {
        DeleteLineColorEffect();
        var fxAssetBundleName = "fx_line_color_block";
        var fxAssetPath = Utility.CombinePath("effect", fxAssetBundleName);
        lineColorEffect = PoolManager.Spawn(fxAssetPath, fxAssetBundleName, this.transform, true, 1, PoolManager.PoolMode.Once);
    }

    /// <summary>
    /// Returns the effect to its pool.
    /// </summary>
    public void DeleteLineColorEffect()
    {
        if (lineColorEffect != null)
        {
            lineColorEffect.Recycle(0);
            lineColorEffect = null;
        }
    }

    /// <summary>
    /// Original colours keyed by material, sprite or label, filled when dimming and read when
    /// restoring.
    /// </summary>
    IDictionary<object, Color> m_ColorDic = new Dictionary<object, Color>();
    /// <summary>
    /// Dimming saves each object's colour once and applies ComUtils.DimColor; undimming restores
    /// saved colours and clears the store, returning at once when nothing was dimmed. Dimming twice
    /// keeps the first saved colours.
    /// </summary>
    public void SetDim(bool dim)
    {
        //hero Dim;
        if (!dim && m_ColorDic.Count == 0)
            return;
        this.renderers = this.gameObject.GetComponentsInChildren<Renderer>();
        if (this.renderers != null)
        {
            for (int i = 0; i < this.renderers.Length; ++i)
            {
                Renderer child = this.renderers[i];
                // Renderer.materials returns this renderer's own material instances, so dimming
                // does not change shared material assets.
                if (child.materials != null && child.materials.Length > 0)
                {
                    for (int j = 0; j < child.materials.Length; j++)
                    {
                        Material mat = child.materials[j];
                        if (mat == null)
                        {
                            continue;
                        }
                        if (dim)
                        {
                            if (!m_ColorDic.ContainsKey(mat) && mat.HasProperty(ComUtils.ColorProperty))
                            {
                                m_ColorDic.Add(mat, mat.color);
                                if (mat.HasProperty(ComUtils.DimColorProperty))
                                    mat.SetColor(ComUtils.DimColorProperty, ComUtils.DimColor);
                                else
                                    mat.color = ComUtils.DimColor;
                            }
                        }
                        else
                        {
                            if (m_ColorDic.ContainsKey(mat))
                            {
                                // Materials with the dim colour property are reset to white rather
                                // than to their saved colour.
                                if (mat.HasProperty(ComUtils.DimColorProperty))
                                    mat.SetColor(ComUtils.DimColorProperty, Color.white);
                                else
                                    mat.color = m_ColorDic[mat];
                            }

                        }
                    }
                }
            }
        }

        UISprite[] images = this.gameObject.GetComponentsInChildren<UISprite>();
        foreach (var item in images)
        {
            if (dim)
            {
                if (!m_ColorDic.ContainsKey(item))
                {
                    m_ColorDic.Add(item, item.color);
                    item.color = ComUtils.DimColor;
                }
            }
            else
            {
                if (m_ColorDic.ContainsKey(item))
                {
                    item.color = m_ColorDic[item];
                }
            }
        }

        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (var item in labels)
        {
            if (dim)
            {
                if (!m_ColorDic.ContainsKey(item))
                {
                    m_ColorDic.Add(item, item.color);
                    item.color = ComUtils.DimColor;
                }
            }
            else
            {
                if (m_ColorDic.ContainsKey(item))
                {
                    item.color = m_ColorDic[item];
                }
            }
        }
        if (!dim)
            m_ColorDic.Clear();
    }

    #region EventLand
    /// <summary>
    /// Event object for the block, assigned from outside.
    /// </summary>
    public BlockEventObject BlockEventObject;

    /// <summary>
    /// Resets the event fields in the UI record to -1.
    /// </summary>
    public void ClearEvent()
    {
        m_BlockInfoData.EventId = -1;
        m_BlockInfoData.EventType = -1;
    }

    GameObject fxBlessedCity;
    /// <summary>
    /// use hero skill. spawn hero event vfx
    /// </summary>
    /// <param name="heroIndex"></param>
    public void SpawnHeroEvent(int heroIndex)
    {
        // Looks up the hero and its resource row, stopping if either is missing, then spawns
        // fx_blessed_city under the block and puts the hero's skill icon, sprite name plus _n, on
        // its skill_icon texture.
        var table = SingletonGO<TableMGR>.Instance;
        var charHero = table.GetCharHeroInfoByIdx(heroIndex, true);
        if (charHero == null) return;
        var hero = table.GetResCharHeroByIdx(charHero.charResIdx);
        if (hero == null) return;
        const string fxBucketName = "fx_blessed_city";
        var fxAssetPath = Utility.CombinePath("effect", fxBucketName);
        var fx = AssetBundleManagerExtensions.LoadAndInstantiate(fxAssetPath, fxBucketName, this.transform, true);
        fxBlessedCity = fx;
        UITexture tempTexture = ComUtils.GetComponentInChildren<UITexture>(fx, "skill_icon", false);
        if (tempTexture != null && hero != null)
        {
            tempTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(hero.SkillIconSpriteName + "_n");
        }
    }

    /// <summary>
    /// skill effect delay 2.5sec fater
    /// </summary>
    public void DespawnHeroEvent()
    {
        // Hides any balloon, id 0, and destroys the blessed city effect.
        HideBalloon(0);
        if (fxBlessedCity != null)
        {
            Destroy(fxBlessedCity);
            fxBlessedCity = null;
        }
    }

    private bool enableDeterministicDiceCriticalWhenUsingHero = false;
    public bool EnableDeterministicDiceCriticalWhenUsingHero
    {
        get
        {
            return this.enableDeterministicDiceCriticalWhenUsingHero;
        }
    }
    #endregion

    /// <summary>
    /// Stores the cost growth and rewrites the UI cost values with grown costs. Example: growth 20
    /// turns 1000 into 1200.
    /// </summary>
    public void SetGrowCost(int nGrowCost)
    {
        this.m_GrowCost = nGrowCost;

        // Sync to game logic data for UI
        for (int i = 0; i < this.m_BlockInfoData.CostLevel.Length; ++i)
        {
            this.m_BlockInfoData.CostValue[i] = GetCost(i);
        }
    }

    /// <summary>
    /// Stores the toll growth; the UI toll values are not rewritten here.
    /// </summary>
    public void SetGrowToll(int nGrowToll)
    {
        this.m_GrowToll = nGrowToll;
    }

    /// <summary>
    /// Table cost for the index plus growth percent with integer division. Example: 1000 at 15
    /// gives 1150 and 999 gives 1148. A cost of -1 stays -1 for growth under 100, since (-1 *
    /// growth) / 100 truncates to 0; growth of 0 or below is ignored.
    /// </summary>
    public int GetCost(int type)
    {
        if (BaseInfo == null)
        {
            return 0;
        }

        int val = BaseInfo.GetCost(type);

        if (this.m_GrowCost > 0)
        {
            val += ((val * this.m_GrowCost) / 100);
        }

        return val;
    }

    /// <summary>
    /// Same rule for tolls. Example: 200 with growth 25 gives 250; growth of 0 or below returns the
    /// table toll unchanged.
    /// </summary>
    public int GetToll(int type)
    {
        if (BaseInfo == null)
        {
            return 0;
        }

        int val = BaseInfo.GetToll(type);

        if (this.m_GrowToll > 0)
        {
            val += ((val * this.m_GrowToll) / 100);
        }

        return val;
    }
}
