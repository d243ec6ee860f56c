/*
 * Spawns, animates and removes the pooled props that mark an event on a board block.
 * CreateEventObject builds one EventObject entry per resource record and swaps the block texture
 * when the first record names one. It then starts a coroutine that plays a landing animation,
 * spawns each prop in turn, shows a balloon and invokes the callback. UpdateEventObject later
 * plays each prop's activation clips and reports the event to its callback. After the summed clip
 * time it spawns effects on the targets and restores the block texture. DespawnEventObject returns
 * props to the pool, and CreateEventObject calls it first.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client;

    public class BlockEventObject : MonoBehaviour
    {
    /// <summary>
    /// Per-resource record: which prefab to spawn, the clip to play on spawn, the clips to play on
    /// activation and the effect prefab names for characters, blocks and targets.
    /// </summary>
    [Serializable] public class EventObject
    {
        [SerializeField]
        private GameObject m_Go = null;
        [SerializeField]
        private string m_ResName = null;
        [SerializeField]
        private string m_SpawnAnim = null;

        [SerializeField]
        private List<string> m_ActivateAnims = new List<string>();

        [SerializeField]
        private string m_CharacterEffectName = null;
        [SerializeField]
        private string m_BlockEffectName = null;

        [SerializeField]
        private string m_TargetEffectName = null;

        [SerializeField]
        private List<CTurnObject> m_Targets = new List<CTurnObject>();

        public EventObject()
        {

        }

        /// <summary>
        /// Clears only the two lists; Go and the name strings keep their values, so callers that
        /// recycle Go must null it themselves, as DespawnEventObject does.
        /// </summary>
        public void Reset()
        {
            m_ActivateAnims.Clear();
            m_Targets.Clear();
        }

        public GameObject Go
        {
            get { return m_Go; }
            set { m_Go = value; }
        }

        public string ResName
        {
            get { return m_ResName; }
            set { m_ResName = value; }
        }

        public string SpawnAnim
        {
            get { return m_SpawnAnim; }
            set { m_SpawnAnim = value; }
        }

        public List<string> ActivateAnims
        {
            get { return m_ActivateAnims; }
            set { m_ActivateAnims = value; }
        }

        public string CharacterEffectName
        {
            get { return m_CharacterEffectName; }
            set { m_CharacterEffectName = value; }
        }

        public string BlockEffectName
        {
            get { return m_BlockEffectName; }
            set { m_BlockEffectName = value; }
        }

        public string TargetEffectName
        {
            get { return m_TargetEffectName; }
            set { m_TargetEffectName = value; }
        }
    }

        #region Fields
        public CBlock block;
        /// <summary>
        /// Summed length of the activation clips from the latest UpdateEventObject call, before the
        /// halving applied for event 1003.
        /// </summary>
        public float m_AllAniTime = 0.0f;
        private List<EventObject> m_EventObjects = new List<EventObject>();

        /// <summary>
        /// Type and id stay at -1 while no event is set; RemoveEventObject puts them back to -1.
        /// </summary>
        private int m_EventType = -1;
        private int m_EventId = -1;
        #endregion Fields

        public int EventIdx { get { return m_EventId; } }

        /// <summary>
        /// Returns null for an empty list or any index outside 0..Count-1 rather than throwing.
        /// </summary>
        public EventObject GetEventObject( int index ) {
            if( EventObjectCount <= 0 ) return null;
            if( index < 0 || index >= m_EventObjects.Count ) return null;

            return m_EventObjects[index];
        }

        public int EventObjectCount { get { return m_EventObjects != null ? m_EventObjects.Count : 0; } }

        /// <summary>
        /// Synchronous part of setup: records the event, fills m_EventObjects from the records and
        /// optionally retextures the block; spawning happens later in the coroutine.
        /// </summary>
        public void CreateEventObject(int eventType, int eventId, int eventAniIdx, List<CResObjectAniInfo> resObjectAniInfo, Action<int, CBlock> completeCallBack = null)
        {
            // Clears props from any previous event so entries don't pile up; DespawnEventObject
            // does nothing while block is still unassigned.
            this.DespawnEventObject();

            this.m_EventType = eventType;
            this.m_EventId = eventId;
            if(this.block == null)
            {
                this.block = gameObject.GetComponent<CBlock>();
            }
            // Back-reference so the block can reach this component.
            this.block.BlockEventObject = this;

            Debug.LogWarningFormat("<color=cyan>BlockEventObject.CreateEventObject() : [Block] = {0}</color>", block);

            // With a null record list the coroutine never starts, so completeCallBack is never
            // invoked.
            if (resObjectAniInfo == null) return;

            for ( int i = 0; i < resObjectAniInfo.Count; ++i ) {
                CResObjectAniInfo info = resObjectAniInfo[i];
                if (info == null) continue;

                EventObject eventObject = new EventObject();

                // Records without an object name are skipped and add no entry.
                if ( string.IsNullOrEmpty( info.ObjectName ) ) continue;
                // Keeps only the last path segment, e.g. "props/tree" becomes "tree", which is
                // later used as both bundle sub-path and asset name.
                eventObject.ResName = Path.GetFileName( info.ObjectName );

                eventObject.SpawnAnim = info.IdleAni;

                if ( info.EventAni != null ) {
                    for ( int j = 0; j < info.EventAni.Length; ++j ) {
                        string aniStr = info.EventAni[j];
                        // Empty clip names are dropped, so ActivateAnims holds only playable
                        // names.
                        if (string.IsNullOrEmpty(aniStr) == false)
                        {
                            eventObject.ActivateAnims.Add( aniStr );
                        }
                    }
                }

                eventObject.CharacterEffectName = info.CharacterEffectName;
                eventObject.BlockEffectName = info.BlockEffectName;
                eventObject.TargetEffectName = info.TargetEffectName;

                this.m_EventObjects.Add( eventObject );
            }

            // Only the first record's SlotMaterial is read; the texture is loaded from the
            // "blocktexture" bundle and later undone by ChangeOriginalTexture.
            if (resObjectAniInfo.Count > 0 && !string.IsNullOrEmpty(resObjectAniInfo[0].SlotMaterial))
            {
                string targetTextureName = resObjectAniInfo[0].SlotMaterial;
                var newTexture = AssetBundleManagerExtensions.LoadTexture("blocktexture", targetTextureName);
                block.ChangeTexture(newTexture);
            }

            CoroutineManager.Instance.StartCoroutine(CreateEventObject(completeCallBack));
        }

        /// <summary>
        /// Runs the visible spawn sequence; each yield inside the prop loop makes props appear one
        /// after another rather than together.
        /// </summary>
        private IEnumerator CreateEventObject(Action<int, CBlock> completeCallBack)
        {
            bool isCorner           = false;
            CSettingInfo settingInfo= SingletonGO<AppMGR>.Instance.SettingInfo;
            MeshRenderer renderer   = null;
            if(block.m_GoPan != null) {
                renderer            = block.m_GoPan.GetComponent<MeshRenderer>();
            }

            // The pan renderer stays hidden while the landing animation instance is shown, then is
            // re-enabled below.
            if(renderer != null) {
                renderer.enabled    = false; 
            }
            // A slot counts as a corner when its id is a multiple of MapSize-1; with MapSize 9,
            // slots 0, 8, 16 and 24 are corners. A MapSize below 2 yields false and avoids a
            // modulo by zero.
            isCorner                = (settingInfo.MapSize - 1 < 1) ? false : (block.GetSlotId() % (settingInfo.MapSize - 1)) == 0;            
            
            #region Land Ani
            {
                string AssetName = string.Empty;
                if (isCorner) 
                {
                    AssetName = "ani_corner";
                } 
                else 
                {
                    AssetName = "ani_normal";
                }

                string AssetBundleName              = Utility.CombinePath("block", AssetName);
                // The landing animation is spawned as a sibling of this block under the same
                // parent.
                GameObject aniInstance              = PoolManager.Spawn(AssetBundleName, AssetName, transform.parent);

                Animation blockAni                  = aniInstance.GetComponentInChildren<Animation>();
			    // Waits 0.1 seconds only when the instance has an Animation; the instance is
			    // recycled either way.
			    if(blockAni != null) 
                {
				    yield return new WaitForSeconds(0.1F);    
			    }

                aniInstance.Recycle();
            }
            #endregion
            
            if(renderer != null) 
            {
                renderer.enabled = true; 
            }

            for(int i = 0; i < this.m_EventObjects.Count; ++i) 
            {
                EventObject eventObject                 = this.m_EventObjects[i];
                if(eventObject == null) continue;

                // ResName was already reduced to a file name, so this second GetFileName leaves it
                // unchanged.
                string AssetName                        = Path.GetFileName(eventObject.ResName);
                string AssetBundleName                  = Utility.CombinePath("blockobject", AssetName);
                eventObject.Go                          = PoolManager.Spawn(AssetBundleName, AssetName, transform.parent);                
                // Rotation and scale are reset after spawning so the prop starts from identity
                // under the parent.
                eventObject.Go.transform.localRotation  = Quaternion.identity;
                eventObject.Go.SetLocalScale(Vector3.one);

                // Block types 101, 102 and 103 each wire a different component on the spawned prop
                // to this block; a prop lacking that component is left as spawned.
                if (block.BlockType(102)) {
                    EventMonkeyObject eventMonkeyObject = eventObject.Go.GetComponentInChildren<EventMonkeyObject>();
                    if(eventMonkeyObject != null)
                    {
                        eventMonkeyObject.Initialize(null, this.block);
					}
                }

                if(block.BlockType(101)) 
                {
                    FrontBlockObject frontBlockObject = eventObject.Go.GetComponentInChildren<FrontBlockObject>();
					if(frontBlockObject != null) {
						frontBlockObject.Initialize(block);
					}
				}

                if(block.BlockType(103)) {
                    FrontBlockObject frontBlockObject = 
                        eventObject.Go.GetComponentInChildren<FrontBlockObject>();
					if(frontBlockObject != null) {                       
						frontBlockObject.Initialize(block);
					}

                    LandBlockObjectHeroStatue statueObject = eventObject.Go.GetComponentInChildren<LandBlockObjectHeroStatue>();
					if(statueObject != null) {
						statueObject.landBlock = this.block;
					}
				}

                if (string.IsNullOrEmpty(eventObject.SpawnAnim) == false) {
                    // The Animation is looked for on the prop root first, then in its children.
                    Animation objAnimation = eventObject.Go.GetComponent<Animation>();
                    if(objAnimation == null) {
                        objAnimation = eventObject.Go.GetComponentInChildren<Animation>();
                    }

                    if (objAnimation != null) {
                        // The wait uses the length of the component's default clip, not the length
                        // of the SpawnAnim queued on the next line.
                        float animLength = objAnimation.clip.length;
                        objAnimation.PlayQueued(eventObject.SpawnAnim);

                        yield return new WaitForSeconds(animLength);
                    }
                }
            }

            // Only event types 1 and 2 show a balloon, keyed by the event id.
            if (this.m_EventType == 2 || this.m_EventType == 1)
            {
                if(this.block != null) {
                    this.block.ShowBalloon(this.m_EventId, this.m_EventType);
                }
            }
            yield return new WaitForSeconds(0.1f);

            // The callback fires about 0.1 seconds after the last prop has finished its spawn
            // wait, with the stored event type and block.
            if (completeCallBack != null)
            {
                completeCallBack(this.m_EventType, this.block);
            }

            yield return null;
        }

        /// <summary>
        /// Runs on this component's own coroutine, so it stops if this GameObject is deactivated or
        /// destroyed.
        /// </summary>
        public void UpdateEventObject(List<CTurnObject>targets, int eventId, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack = null)
        {
            StartCoroutine(this.coUpdateEventObject(targets, eventId, completeCallBack));
		}

        /// <summary>
        /// Starts every prop's activation clips at once, reports the event to the callback
        /// immediately, then waits the summed clip time before spawning target effects and
        /// restoring the texture.
        /// </summary>
        private IEnumerator coUpdateEventObject(List<CTurnObject> targets, int eventId, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
        {
            float allAnimTime = 0.0f;
            for (int i = 0; i < this.m_EventObjects.Count; ++i)
            {
                List<string> animNames = new List<string>();
                // Props with no spawned object or no Animation add nothing to the total.
                if (this.m_EventObjects[i].Go != null)
                {
                    Animation objAnimation = this.m_EventObjects[i].Go.GetComponentInChildren<Animation>();
                    if (objAnimation != null)
                    {
                        for (int j = 0; j < this.m_EventObjects[i].ActivateAnims.Count; ++j)
                        {
                            animNames.Add(this.m_EventObjects[i].ActivateAnims[j]);

                            // Clip lengths are summed over all props even though each prop plays
                            // in its own coroutine; two props with clips of 1 s and 2 s give 6 s,
                            // not 3 s.
                            allAnimTime += objAnimation[this.m_EventObjects[i].ActivateAnims[j]].length;
                        }

                        // This is checked inside the loop, so event 2008 with zoom adds 2 seconds
                        // for each prop that has an Animation.
                        if (eventId == 2008 && Config.GetIsZoom())
                        {
                            allAnimTime += 2.0f;
                        }

                        StartCoroutine(this.PlayQueuedEventAnim(objAnimation, animNames));
                    }
                }
            }

            this.m_AllAniTime = allAnimTime;

            float delayTime = allAnimTime;

            if (completeCallBack != null)
            {
                Dictionary<string, int> resultParam = new Dictionary<string, int>();
                // The callback receives the stored event type but the eventId passed to this call.
                resultParam.Add("eventType", this.m_EventType);
                resultParam.Add("eventId", eventId);

                if (targets != null && targets.Count > 0)
                {
                    // This is the same list object as targets, so null entries are removed from
                    // the caller's list; iterating backwards keeps RemoveAt from shifting
                    // unvisited indices.
                    List<CTurnObject> removeCTurnObjects = targets;
                    for (int i = removeCTurnObjects.Count - 1; i >= 0; i--)
                    {
                        if ( removeCTurnObjects[i] == null )
                        {
                            targets.RemoveAt(i);
                        }
                    }
                    completeCallBack(resultParam, block, targets);
                }
                else
                {
                    // An empty or null target list is reported to the callback as null.
                    completeCallBack(resultParam, block, null);
                }
            }

            // Event 1003 halves only the effect and texture delay, e.g. 4 s becomes 2 s;
            // m_AllAniTime keeps the full value.
            if (eventId == 1003)
            {
                delayTime *= 0.5f;
            }

            this.ShowUpdateEventTargetEffect(targets, eventId, delayTime);
            this.ShowUpdateEventLastTargetEffect(targets, eventId, delayTime);

            yield return new WaitForSeconds(delayTime);

            // Undoes the texture swap from CreateEventObject once the delay has passed.
            if (this.block != null)
                this.block.ChangeOriginalTexture();

            yield return null;
        }

        /// <summary>
        /// Starts one delayed effect per prop, per target and per chosen prefab name; blocks get
        /// the block effect and players the character effect.
        /// </summary>
        private void ShowUpdateEventTargetEffect(List<CTurnObject> targets, int eventId, float delayTime)
        {
            if ( this.m_EventObjects == null || targets == null ) return;
					
            for (int i = 0;  i < this.m_EventObjects.Count; ++i)
            {
                for (int j = 0; j < targets.Count; ++j)
                {
                    List<string> effectPrefabNames = new List<string>();

                    if (targets[j] is CBlock)
                    {
                        effectPrefabNames.Add(this.m_EventObjects[i].BlockEffectName);

                        CBlock targetBlock = (targets[j] as CBlock);

                        // For event 1014 a target block of type 3 gets both its block effect and
                        // "fx_get_money"; any other block gets only "fx_get_money".
                        if (eventId == 1014)
                        {
                            if (!targetBlock.BlockType(3))
                            {
                                effectPrefabNames.Clear();
                            }
                            effectPrefabNames.Add("fx_get_money");
                        }
                    }
                    else if (targets[j] is CPlayer)
                    {
                        effectPrefabNames.Add(this.m_EventObjects[i].CharacterEffectName);
                    }

                    // Empty or null names still reach the coroutine, which skips them.
                    if (effectPrefabNames.Count > 0)
                    {
                        for (int k = 0; k < effectPrefabNames.Count; ++k)
                        {
                            StartCoroutine(this.coShowUpdateEventTargetEffect(targets[j], eventId, effectPrefabNames[k], delayTime));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the delay, places one pooled effect at the target, copying its rotation only for
        /// event ids in the follow-rotation list, and hands it back to the pool with a 3-second
        /// argument.
        /// </summary>
        private IEnumerator coShowUpdateEventTargetEffect(CTurnObject target, int eventId, string prefabName, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            if (string.IsNullOrEmpty(prefabName) == false)
            {
                GameObject go = null;
                go              = InGamePoolManager.Spawn(Utility.CombinePath("effect", prefabName), 
                                                            prefabName, prefabName, InGamePoolManager.ObjType.InGameObj);

                go.transform.position = target.transform.position;
                if (IsFollowBlockRotation(eventId))
                {
                    go.transform.rotation = target.transform.rotation;
                }
				InGamePoolManager.Recycle(go, 3f);
            }
        }

        /// <summary>
        /// Props with a TargetEffectName spawn that effect on every target, alongside the block or
        /// character effects started just before.
        /// </summary>
        private void ShowUpdateEventLastTargetEffect(List<CTurnObject> targets, int eventId, float delayTime)
        {
            if ( this.m_EventObjects != null && targets != null ) {
                for( int i = 0; i < this.m_EventObjects.Count; ++i ) {
                    if (string.IsNullOrEmpty(m_EventObjects[i].TargetEffectName) == false) {
                        for( int j = 0; j < targets.Count; ++j ) {
                            string prefabName= m_EventObjects[i].TargetEffectName;
                            StartCoroutine( this.coShowUpdateEventLastTargetEffect(targets[j], eventId, prefabName, delayTime));
                        }
                    }
                }
            }
        }

        private IEnumerator coShowUpdateEventLastTargetEffect(CTurnObject target, int eventId, string prefabName, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            if (string.IsNullOrEmpty(prefabName) == false)
            {
                GameObject go = InGamePoolManager.Spawn(Utility.CombinePath("effect", prefabName), 
                                                        prefabName, prefabName, InGamePoolManager.ObjType.InGameObj);

                // Unlike coShowUpdateEventTargetEffect, a failed spawn returns null here and is
                // skipped.
                if (go != null)
                {
                    go.transform.position = target.transform.position;
					InGamePoolManager.Recycle( go, 3f );
                }
            }

            yield return null;
        }

        /// <summary>
        /// True only when eventId is in ComUtils.GetFollowBlockRotEventList().
        /// </summary>
        private bool IsFollowBlockRotation(int eventId)
        {
            bool isFollowBlockRotation = false;
            if (ComUtils.GetFollowBlockRotEventList().Contains(eventId))
            {
                isFollowBlockRotation = true;
            }

            return isFollowBlockRotation;
        }

        /// <summary>
        /// Stops whatever is playing, then plays each clip with Play and waits its length, so the
        /// clips run back to back; an empty or null list does nothing.
        /// </summary>
        private IEnumerator PlayQueuedEventAnim(Animation animation, List<string> eventAnimList)
        {
            if (eventAnimList == null || eventAnimList.Count == 0) yield break;

            // queue animation
            animation.Stop();

            for (int i = 0; i < eventAnimList.Count; ++i)
            {
                animation.Play(eventAnimList[i]);
                float animTime = animation[eventAnimList[i]].length;
                yield return new WaitForSeconds(animTime);
            }

            yield return null;
        }

        /// <summary>
        /// Full teardown: hides the balloon, returns props to the pool and clears the event ids so
        /// EventIdx reads -1.
        /// </summary>
        public void RemoveEventObject()
        {
            if(block != null) {
                block.HideBalloon(0);
            }
            DespawnEventObject();

            m_EventType = -1;
            m_EventId  = -1;
        }

        /// <summary>
        /// Restores the block texture, clears each entry's lists, recycles its prop and empties the
        /// list; skipped entirely when block is null.
        /// </summary>
        public void DespawnEventObject()
        {
            if(block != null) { 
                block.ChangeOriginalTexture();
                for (int i = 0; i < m_EventObjects.Count; ++i)
                {
                    m_EventObjects[i].Reset();
                    if (m_EventObjects[i].Go != null)
                    {
                        m_EventObjects[i].Go.Recycle();
                        m_EventObjects[i].Go = null;
                    }
                }

                m_EventObjects.Clear();
            }
        }
    }
