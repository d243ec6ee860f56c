/*
 * Keeps the tutorial board as a ring of blocks in array order, binds each block to its map slot's
 * table data, and computes step counts and waypoint paths around the ring. Awake loads the slot
 * list and settings for a fixed stage key. Start gives each block its array index and, when the
 * block table is loaded, its BlockInfo and icon, then sets Initialized. Index arithmetic wraps by
 * Count, so block 0 is also the space after the last block. CalculateWayPoint returns a WayPoint
 * whose Targets hold the corners passed and the landing block, each with a movement delay.
 */
using UnityEngine;
using UnityHelper;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine.Events;

[Persistent(false)]
public sealed class TutorialBlockManager : MonoSingleton<TutorialBlockManager>
{
    public List<CStageSlotInfo> MapDataList { get; private set; }
    public CSettingInfo MapSettingInfo { get; private set; }

    public bool Initialized { get; private set; }
    /// <summary>
    /// Forwards the value to every block; does nothing while blocks is unassigned.
    /// </summary>
    public bool EnableCollider
    {
        set {
            if(blocks != null)
            {
                for(int i=0; i<blocks.Length; ++i)
                {
                    blocks[i].EnableCollider = value;
                }
            }
        }
    }

    [SerializeField] private TutorialBlock[] blocks = null;

    private void Awake()
    {
        Initialized = false;
        LoadMapData();
    }

    /// <summary>
    /// Slot i of MapDataList maps to block i, so the list needs at least as many entries as there
    /// are blocks. A block skipped because the table isn't loaded or its BlockInfo isn't found
    /// keeps only its index and gets no icon.
    /// </summary>
    private void Start()
    {
        for(int i=0; i<blocks.Length; ++i)
        {
            TutorialBlock block = blocks[i];
            block.SetIndex(i);

            if(!SingletonGO<TableMGR>.Instance.BlockInfoData.IsLoaded())
            {
                continue;
            }

            BlockInfo blockInfo = SingletonGO<TableMGR>.Instance.BlockInfoData.FindFromBlockIndex(MapDataList[i].BlockIdx);
            if(blockInfo == null)
            {
                continue;
            }

            block.Initialize(i, blockInfo);

            CResBlockInfo resblockInfo = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(blockInfo.Idx);
            // When no resource record exists the name stays empty, which hides the block's icon.
            string assetName = string.Empty;
            if (resblockInfo != null)
            {
                assetName = resblockInfo.IconMaterial;
            }
            block.SetIcon(assetName);
        }

        Initialized = true;
    }

    public int Count
    {
        get
        {
            return blocks.Length;
        }
    }

    public TutorialBlock GetStartBlock()
    {
        return blocks[0];
    }

    /// <summary>
    /// Wraps one lap only: with Count 32, index 32 returns block 0 and index 40 returns block 8.
    /// Indices of 2 × Count or more, and negative ones, are out of range.
    /// </summary>
    public TutorialBlock this[int index]
    {
        get
        {
            if(index >= Count)
            {
                if(index == Count)
                {
                    return GetStartBlock();
                }
                index -= Count;
            }

            return blocks[index];
        }
    }

    /// <summary>
    /// Forward steps from start to end around the ring: with Count 32, index 30 to index 2 gives 4,
    /// and equal blocks give 0.
    /// </summary>
    public int GetDistance(TutorialBlock startBlock, TutorialBlock endBlock)
    {
        int s = startBlock.Index;
        int e = endBlock.Index;

        if (s > e)
        {
            return (Count - s) + e;
        }

        return e - s;
    }

    /// <summary>
    /// Walks blocks startIndex to endIndex − 1. Each corner passed becomes a target whose delay is
    /// 0.1 s per block since the previous target. The skipped first block still counts toward that
    /// delay. Example: start 6, value 4, corner at 8 gives corner delay 0.2, then block 10 with
    /// delay 0.2.
    /// </summary>
    public WayPoint CalculateWayPoint(TutorialBlock aboveBlock, int value, bool wait = false)
    {
        WayPoint info = new WayPoint();
        info.Targets = new List<TargetInfo>();

        int startIndex = aboveBlock.Index;
        int endIndex = startIndex + value;

        Debug.LogWarning("StartIndex ==>" + startIndex);
        Debug.LogWarning("EndIndex ==>" + endIndex);

        TutorialBlock corner = null;
        int delayCount = 0;

        for (int i = startIndex; i < endIndex; ++i, ++delayCount)
        {
            TutorialBlock block = this[i];

            if(aboveBlock.Index == i)
            {
                continue;
            }

            if(block.Type == TutorialBlock.BlockType.CORNER)
            {
                TargetInfo target = new TargetInfo();
                target.Block = block;
                target.Duration = (float)delayCount * 0.1f;
                target.Wait = wait;
                info.Targets.Add(target);

                corner = block;
                delayCount = 0;
            }
        }

        // Landing exactly on Count finishes the lap on the start block. A larger end index wraps
        // once, and the landing block is not added again if it is the corner just added.
        if(endIndex == Count)
        {
            TargetInfo startTarget = new TargetInfo();
            startTarget.Block = GetStartBlock();
            startTarget.Duration = (float)delayCount * 0.1f;
            startTarget.Wait = wait;
            info.Targets.Add(startTarget);
        }
        else
        {
            if(endIndex > Count)
            {
                endIndex -= Count;
            }

            TutorialBlock endBlock = this[endIndex];

            if(endBlock != corner)
            {
                TargetInfo target = new TargetInfo();
                target.Block = endBlock;
                target.Duration = (float)delayCount * 0.1f;
                target.Wait = wait;
                info.Targets.Add(target);
            }
        }

        return info;
    }

    /// <summary>
    /// Runs from Awake so that MapDataList is set before Start reads it; both tables use the same
    /// fixed stage key.
    /// </summary>
    public void LoadMapData()
    {
        MapDataList = SingletonGO<TableMGR>.Instance.StageSlotInfoData.FindFromKey("TutorialStage_1-1_9");
        MapSettingInfo = SingletonGO<TableMGR>.Instance.SettingInfoData.FindFromKey("TutorialStage_1-1_9");
    }

    /// <summary>
    /// Unlike GetDistance, equal blocks count as a full lap: with Count 32, going from block 5 to
    /// block 5 gives 32.
    /// </summary>
    public int GetValue(TutorialBlock start, TutorialBlock end)
    {
        int a = start.Index;
        int b = end.Index;
        int v = 0;

        if (b > a)
        {
            v = b - a;
        }
        else
        {
            v = (Count - a) + b;
        }

        return v;
    }

    public class MapData
    {
        public int SlotIndex { get; private set; }
        public int BlockIdx { get; private set; }
        public int ColorIdx { get; private set; }
        public int Owner { get; private set; }
        public int BuildLevel { get; private set; }
    }
}

/// <summary>
/// One stop on a path: the block to reach, a delay in seconds computed by CalculateWayPoint, and
/// the wait flag passed to it.
/// </summary>
public class TargetInfo
{
    public TutorialBlock Block;
    public float Duration;
    public bool Wait;
}

public class WayPoint
{
    public List<TargetInfo> Targets;
    public UnityAction OnComplete;
    public UnityAction<TargetInfo> OnStep;

    /// <summary>
    /// Requires a non-empty Targets list; CalculateWayPoint always adds at least one target.
    /// </summary>
    public TutorialBlock LastBlock
    {
        get
        {
            int index = Targets.Count - 1;

            return Targets[index].Block;
        }
    }
}
