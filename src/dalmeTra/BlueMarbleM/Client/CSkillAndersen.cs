/*
 * Plays a hero skill from a server packet. Init parses the skill event, updated users, an optional
 * pay record and move results into fields. Enter then starts one of two coroutines depending on
 * the skill order. Order 0 shows target effects and the pay record. A positive order plays the
 * caster animation, shows an effect on the island, and moves each affected player in parallel.
 * Each coroutine ends with Release, while Update returns IsDone, or true at once when no current
 * player was parsed.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityHelper;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CSkillAndersen : CHeroSkillBase
    {
        const string EFFECT_MERMAID = @"andersen_mermaid_target";
        /// <summary>
        /// Seconds waited before the lift-and-shrink tween and between that tween and the landing.
        /// </summary>
        const float TELEPORT_START_DELAY = 0.5f;
        const float TELEPORT_END_DELAY = 0.2f;

        /// <summary>
        /// Set by coTeleport when a move ends. Only the call for the last list entry passes true,
        /// and coSkillAction2 waits on this flag.
        /// </summary>
        bool isAniDone = false;
        /// <summary>
        /// Rebuilt by Init when the packet has MoveResult, otherwise left null, which
        /// coSkillAction2 checks before teleporting.
        /// </summary>
        List<TeleportInfo> teleportInfoList;
        HeroSkillInfo skillInfo;
        IDictionary<string, JToken> payRecordData;
        GameObject mermaidObj;

        /// <summary>
        /// One parsed move. DestPos is the world position to land on, and isTeleport chooses
        /// between the tween path and a plain Move to startBlock.
        /// </summary>
        struct TeleportInfo
        {
            public CNetPlayer tgtPlayer;
            public CBlock startBlock;
            public Vector3 DestPos;
            public bool isTeleport;

            public TeleportInfo(CNetPlayer tgtPlayer, CBlock startBlock, Vector3 DestPos, bool isTeleport)
            {
                this.tgtPlayer = tgtPlayer;
                this.startBlock = startBlock;
                this.DestPos = DestPos;
                this.isTeleport = isTeleport;
            }
        }

        public CSkillAndersen()
        {
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
            base.Enter();

            Init();
            if(skillInfo.curPlayer == null)
            {
                return;
            }
            // Order 0 and positive orders start different coroutines, and a negative order starts
            // neither.
            if(skillInfo.order == 0)
                CoroutineManager.Instance.StartCoroutine(coSkillAction1());
            else if(skillInfo.order > 0)
                CoroutineManager.Instance.StartCoroutine(coSkillAction2());

            // 판매 가능한 땅 저장하는곳 클리어
            SingletonGO<LandMGR>.Instance.PvPLandsDic.Clear();
        }

        public override bool Update(float deltaTime)
        {
            if(skillInfo.curPlayer == null)
                return true;

            return IsDone;
        }
        
        /// <summary>
        /// Reads optional packet keys into fields. Only the first entry of Events.Updated becomes
        /// skillInfo, and Updated.Users is passed to ParseUsers.
        /// </summary>
        void Init()
        {
            PacketEvent pktEvent = Params[0] as PacketEvent;

            if (pktEvent.Param.ContainsKey("Events") == true)
            {
                var events = pktEvent.Param["Events"].ToObject<IDictionary<string, JToken>>();
                if (events.ContainsKey("Updated") == true)
                {
                    var list = pktEvent.Param["Events"]["Updated"] as IList;
                    var updatedEvent = (IDictionary<string, JToken>)list[0];
                    skillInfo = ParseEventData(updatedEvent);
                }
            }

            if (pktEvent.Param.ContainsKey("Updated") == true)
            {
                var updated = pktEvent.Param["Updated"].ToObject<IDictionary<string, JToken>>();
                if (updated.ContainsKey("Users") == true)
                {
                    var _list = pktEvent.Param["Updated"]["Users"] as IList;
                    ParseUsers(_list);
                }
            }

            if (pktEvent.Param.ContainsKey("PayRecord") == true)
            {
                payRecordData = pktEvent.Param["PayRecord"].ToObject<IDictionary<string, JToken>>();
            }

            if (pktEvent.Param.ContainsKey("MoveResult") == true)
            {
                // Each MoveResult entry is parsed and added through SetTeleportInfo, which skips
                // entries that parse to null.
                teleportInfoList = new List<TeleportInfo>();
                var list = pktEvent.Param["MoveResult"] as IList;
                for (int idx = 0; idx < list.Count; idx++)
                {
                    var moveResult = (IDictionary<string, JToken>)list[idx];
                    var moveInfo = ParseMoveData(moveResult);
                    SetTeleportInfo(moveInfo);
                }
            }
        }

        /// <summary>
        /// The destination defaults to destBlock's position. For teleport moves it is replaced by
        /// the board block at afterPos when that block exists.
        /// </summary>
        void SetTeleportInfo(MoveInfo moveInfo)
        {
            if (moveInfo == null)
                return;

            var tgtPlayer = moveInfo.tgtPlayer;
            var startBlock = moveInfo.startBlock;
            var destBlockPos = moveInfo.destBlock.transform.position;

            var isTeleport = moveInfo.moveType == MoveInfo.MOVETYPE.TELEPORT;
            if (isTeleport)
            {
                var destBlock = LandMGR.Instance.GetLandByBoardCoord(moveInfo.afterPos);
                if (destBlock != null)
                    destBlockPos = destBlock.transform.position;
            }

            teleportInfoList.Add(new TeleportInfo(tgtPlayer, startBlock, destBlockPos, isTeleport));
        }

        #region Action
        /// <summary>
        /// Waits until every target effect has been spawned before creating the pay record and
        /// showing the toast.
        /// </summary>
        IEnumerator coSkillAction1()
        {
            yield return CoroutineManager.Instance.StartCoroutine(coShowTargetEffect());
            if(payRecordData != null)
                GameController.Instance.CreatePayRecord(payRecordData);

            if (skillInfo.order == 0)
            {
                skillInfo.curPlayer.HudInstance.HideHeroSkillInfoPop();
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Empty, skillInfo.holderId, Global.ToastType.toast_hero_skill, 2f);
            }

            Release();
        }

        IEnumerator coSkillAction2()
        {
            // checkState is true when CharChangeByNPC is set. StartSkillUsing returns delayTime,
            // which is waited before the island effect.
            var checkState = skillInfo.curPlayer.CharChangeByNPC != null ? true : false;
            float delayTime;
            skillInfo.curPlayer.StartSkillUsing(checkState, true, out delayTime, skillInfo.range);
            yield return new WaitForSeconds(delayTime);

            yield return CoroutineManager.Instance.StartCoroutine(coShowMermaidOnIsland());

            if (teleportInfoList != null && teleportInfoList.Count > 0)
            {
                for (int idx = 0; idx < teleportInfoList.Count; idx++)
                {                
                    // All moves start at once. Only the last index passes true, so with three
                    // entries only index 2 sets isAniDone and releases the wait below.
                    CoroutineManager.Instance.StartCoroutine(coTeleport(teleportInfoList[idx], idx == (teleportInfoList.Count - 1)));
                }

                yield return new WaitUntil(() => isAniDone == true);
            }

            if ((mermaidObj != null))
                mermaidObj.Recycle();

            Release();
        }

        /// <summary>
        /// A null player or a non-teleport move ends at once, after reserving a visit action and
        /// calling Move to startBlock. A teleport lifts the player to y 10 and shrinks it to 0 over
        /// 0.25 s, then moves it in x and z to DestPos. It finally drops it to y 0 and scales it to
        /// the configured minimum character scale.
        /// </summary>
        IEnumerator coTeleport(TeleportInfo moveInfo, bool isAniDone = true)
        {
            if (moveInfo.tgtPlayer == null)
            {
                this.isAniDone = isAniDone;
                yield break;
            }

            if (moveInfo.isTeleport == false)
            {            
                moveInfo.tgtPlayer.DoVisitActionReserved(moveInfo.startBlock);
                moveInfo.tgtPlayer.Move(moveInfo.startBlock);
                this.isAniDone = isAniDone;
                yield break;
            }

            var targetTransform = moveInfo.tgtPlayer.transform;

            //인어도둑 애니
            yield return new WaitForSeconds(TELEPORT_START_DELAY);

            Tween tweenBeforTeleport = targetTransform.DOMoveY(10.0f, 0.25f);
            targetTransform.DOScale(0f, 0.25f);
            yield return new WaitWhile(() => { return tweenBeforTeleport.IsPlaying(); });

            yield return new WaitForSeconds(TELEPORT_END_DELAY);

            // Only x and z come from DestPos. y stays at the lifted height, so the next tween
            // drops the player back to 0.
            targetTransform.position = new Vector3(moveInfo.DestPos.x, targetTransform.position.y, moveInfo.DestPos.z);

            Tween tweenAfterTeleport = targetTransform.DOMoveY(0.0f, 0.25f);
            targetTransform.DOScale(GameSettingsData.GameSettings.CHARICTER_SCALE_MIN, 0.25f);
            yield return new WaitWhile(() => { return tweenAfterTeleport.IsPlaying(); });

            this.isAniDone = isAniDone;
        }
        #endregion Action

        #region AnimationCoroutine
        /// <summary>
        /// Does nothing when the board has no island block. Otherwise it spawns the mermaid effect
        /// under the island and keeps it in mermaidObj so coSkillAction2 can recycle it, then holds
        /// 0.5 s.
        /// </summary>
        IEnumerator coShowMermaidOnIsland()
        {
            var island = LandMGR.Instance.LandBlockIsland;
            if (island == null)
                yield break;

            var assetName = EFFECT_MERMAID;
            var assetBundleName = Utility.CombinePath(@"effect", EFFECT_MERMAID);

            var instance = PoolManager.Spawn(assetBundleName, 
                                             assetName,
                                             island.transform, 
                                             true, 
                                             1, 
                                             PoolManager.PoolMode.Once);
            yield return new WaitUntil(() => instance != null);

            mermaidObj = instance;
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// For each non-null target it looks up the skill's action row and spawns that row's first
        /// target effect. Effects are spawned one after another. Targets with no row or no effect
        /// name are skipped.
        /// </summary>
        IEnumerator coShowTargetEffect() 
        {
            CCharHeroSkillInfo heroskillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(skillInfo.skillIdx);
            if (heroskillInfo != null && skillInfo.allTargets != null) 
            {
                for (int i = 0; i < skillInfo.allTargets.Count; ++i) 
                {
                    var target = skillInfo.allTargets[i];
                    if (target == null)
                        continue;
                    
                    CResSkillActionInfo resSkillActionInfo = SingletonGO<TableMGR>.Instance.GetResSkillActionInfoByIndex(heroskillInfo.ActionIdx);
                    if (resSkillActionInfo == null)
                        continue;
                    
                    if (resSkillActionInfo.TargetEffectName == null || resSkillActionInfo.TargetEffectName.Length == 0)
                        continue;
                    
                    var assetName = resSkillActionInfo.TargetEffectName[0];
                    if (string.IsNullOrEmpty(assetName) == false) 
                    {
                        var assetBundleName = Utility.CombinePath(@"effect", assetName);
                        
                        var instance = PoolManager.Spawn(assetBundleName,
                                                         assetName,
                                                         null,
                                                         true,
                                                         1,
                                                         PoolManager.PoolMode.Once);
                        yield return new WaitUntil(() => instance != null);

                        // Subtracting twice the camera's forward vector moves the effect 2 units
                        // toward the camera so it draws in front of the target. The effect is
                        // destroyed after 3 seconds.
                        instance.transform.position = target.transform.position + (Camera.main.transform.forward * -2.0f);
                        GameObject.Destroy(instance, 3f);
                    }
                }
            }
        }
        #endregion AnimationCoroutine
    }
}
