/*
 * Plays trail effects from an owner's lands in one corner toward a block. Init hides every trail
 * object and tints it with the owner's color. For each qualifying land the owner holds in the
 * block's corner, it activates the next trail and starts coMoveToBlock on CoroutineManager.
 * Finally it recycles this object after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// 관광객 획득 이펙트.
/// </summary>
public sealed class EffectTouristGain : MonoBehaviour
{
    public List<GameObject> m_BlockList = new List<GameObject>();

    public void Init(CBlock block, CPlayer owner, bool isForce = false)
    {
        for (var i = 0; i < m_BlockList.Count; i++)
        {
            var blockEff = m_BlockList[i];
            if (blockEff == null)
                continue;

            blockEff.SetActive(false);

            var fxTrail = blockEff.GetComponent<FxTouristGainTrail>();
            if (fxTrail != null)
            {
                var playerColorCode = ComUtils.ToColorCode(owner);
                fxTrail.SetupColor(playerColorCode);
            }
        }

        // With isForce the trails stay hidden but tinted, and the object is recycled at once.
        if (isForce)
        {
            gameObject.Recycle();
            return;
        }

        var allLands = LandMGR.Instance.GetLandsByCornerAll(block.m_CornerIndex);
        var isBeginCorner = (block.m_CornerIndex == 1 || block.m_CornerIndex == 2);

        var mapSize = AppMGR.Instance.SettingInfo.MapSize;
        int distCountCorrection;
        if (AppMGR.Instance.SettingInfo.MapSize > 7)
            distCountCorrection = mapSize - 3 - m_BlockList.Count;
        else
            distCountCorrection = mapSize - m_BlockList.Count;

        var activatedEffectCount = 0;
        for (var i = 0; i < allLands.Count; i++)
        {
            var land = allLands[i];
            if (land == null)
                continue;

            // Gold key, historic site, island, space trip and start point blocks never get a
            // trail.
            if (land.BlockType(H_BLOCK.TYPE_GOLDKEY) || land.BlockType(H_BLOCK.TYPE_HISTORICSITE) ||
                land.BlockType(H_BLOCK.TYPE_ISLAND) || land.BlockType(H_BLOCK.TYPE_SPACETRIP) ||
                land.BlockType(H_BLOCK.TYPE_STARTPOINT))
            {
                continue;
            }

            if (land.Owner == owner)
            {
                // The signed slot distance flips for corners 1 and 2: block slot 10 and land slot
                // 7 give 3, or -3 in those corners.
                var currLandDist = block.GetSlotId() - land.GetSlotId();
                var dist = isBeginCorner ? -currLandDist : currLandDist;

                // Each owned land takes the next entry of m_BlockList, so the list needs at least
                // as many entries as such lands.
                m_BlockList[activatedEffectCount].SetActive(true);
                m_BlockList[activatedEffectCount].SetLocalPosition(Vector3.zero);
                CoroutineManager.Instance.StartCoroutine(coMoveToBlock(dist, m_BlockList[activatedEffectCount]));
                activatedEffectCount++;
            }
        }

        gameObject.Recycle(3f);
    }

    private IEnumerator coMoveToBlock(int dist, GameObject eff)
    {
        // Calls aniPlay(0, 2f) when the control holds at least one DOTween animation, then waits
        // 1.3 seconds.
        DOTWeenControl dwg = eff.GetComponent<DOTWeenControl>();
        if (dwg != null && dwg.m_DotweenAnimation.Count > 0)
            dwg.aniPlay(0, 2f);

        yield return new WaitForSeconds(1.3f); // delay

        yield return null;
    }
} // EffectTouristGain
