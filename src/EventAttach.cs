/*
 * Keeps the event records attached to one game object, each holding the pooled effects or buff UI
 * it spawned so they can be recycled later. The AttachData constructors spawn under a CTurnObject.
 * The effect-name form pools each named effect, and for event types 102 and 104 it also registers
 * the effect in the block's attachEffectList. The buff form instantiates a UI icon, and for buff
 * types 61 and 62 it sets the block's toll percent. CreateSnowQueen spawns effects on a player and
 * pauses that player. Records are matched by event type and id: UpdateData refreshes icon life
 * dots, Remove undoes what creation did, and RemoveAll clears everything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityHelper;

public class EventAttach : MonoBehaviour
{
    /// <summary>
    /// This is a serializable value type, so m_Data holds copies of it. The two lists inside are
    /// still shared references, which lets UpdateData change icons through m_Data[i].
    /// </summary>
    [Serializable]
    public struct AttachData
    {
        [SerializeField]
        private int m_EventType; public int EventType { get { return m_EventType; } set { m_EventType = value; } }
        [SerializeField]
        private int m_Id; public int Id { get { return m_Id; } set { m_Id = value; } }
        [SerializeField]
        private int m_BuffType; public int BuffType { get { return m_BuffType; } set { m_BuffType = value; } }

        [SerializeField]
        private List<GameObject> m_RetainGameObjects; public List<GameObject> RetainGameObjects { get { return m_RetainGameObjects; } set { m_RetainGameObjects = value; } }
        [SerializeField]
        private List<UI_IconBuff> m_UIBuffIconList; public List<UI_IconBuff> UIBuffIconList { get { return m_UIBuffIconList; } set { m_UIBuffIconList = value; } }

        /// <summary>
        /// The effect-name form. retainEffectNames and parent must be non-null, and null or empty
        /// names are skipped. A showType of 0 passes true as the spawn's hide flag; any other value
        /// passes false.
        /// </summary>
        public AttachData(int eventType, int id, List<string> retainEffectNames, CTurnObject parent, float height, int showType = 0)
        {
            m_EventType = eventType;
            m_Id        = id;
            m_BuffType  = 0;

            m_RetainGameObjects = new List<GameObject>();
            m_UIBuffIconList    = new List<UI_IconBuff>();

            for (int i = 0; i < retainEffectNames.Count; i++)
            {
                string effectName = retainEffectNames[i];
                if (string.IsNullOrEmpty(effectName))
                    continue;

                string path = Utility.CombinePath("effect", effectName);

                bool hideAll = showType == 0 ? true : false;
                GameObject go = PoolManager.Spawn(path, effectName, parent.transform, hideAll, 1, PoolManager.PoolMode.Once);
                // Event types 102 and 104 require parent to be a CBlock, because the direct cast
                // throws for any other CTurnObject. The effect is logged in the block's
                // attachEffectList so Remove can later drop it by id and event type.
                if (eventType == 102 || eventType == 104)
                {
                    CBlock curBlock = (CBlock)parent;
                    if (curBlock != null && go != null)
                    {
                        CBlock.AttachEffectInfo temp = new CBlock.AttachEffectInfo();
                        temp.id = id;
                        temp.eventType = eventType;
                        temp.obj = go;

                        // Only the salary effect gets a sound id, and that entry uses the FX
                        // sound type. Every other effect gets an empty id and the VOICE type.
                        temp.soundId = effectName == "Fx_18_Support_money" ? "Salary_Get" : string.Empty;
                        temp.soundType = temp.soundId == "Salary_Get" ? SoundInfoData.SoundType.FX : SoundInfoData.SoundType.VOICE;                        
                        curBlock.attachEffectList.Add(temp);

                        if(Application.isEditor)
                            Debug.LogWarningFormat("<color=magenta>Create Attach Data ==> {0}, ID : {1}, Type : {2}, Asset: {3}</color>", curBlock, id, eventType, effectName);
                    }
                }

                // Only objects the pool actually returned are kept for later recycling.
                if (go != null)
                {
                    go.transform.localPosition += Vector3.up * height;

                    m_RetainGameObjects.Add(go);

                    go.SetLocalScale(Vector3.one);
                    go.SetLocalPosition(Vector3.zero);
                    go.SetLocalRotation(Vector3.zero);
                }
            }
        }

        /// <summary>
        /// The buff form. buffInfo[0] is read as the buff type, so buffInfo must hold at least one
        /// element. life and height are handed to the icon's Init.
        /// </summary>
        public AttachData(int eventType, int id, List<int> buffInfo, int life, string uiPrefName, CTurnObject parent, float height)
        {
            m_EventType = eventType;
            m_Id        = id;
            m_BuffType  = buffInfo[0];

            m_RetainGameObjects = new List<GameObject>();
            m_UIBuffIconList    = new List<UI_IconBuff>();
            //UI
            if (!string.IsNullOrEmpty(uiPrefName))
            {
                // The UI prefab is made a child of parent and its world rotation is set to
                // identity. The object is kept for recycling and the icon is kept so UpdateData
                // can reach it.
                GameObject go = ComUtils.AssetBundles.InstantiateGameUI(uiPrefName, parent.transform);
                UI_IconBuff icon = go.GetComponent<UI_IconBuff>();
                icon.Init(parent.gameObject, id, buffInfo, life, height, true);
                go.transform.localPosition += Vector3.up * height;
                go.transform.rotation = Quaternion.Euler(Vector3.zero);

                m_RetainGameObjects.Add(go);
                m_UIBuffIconList.Add(icon);
            }

            //통행료
            if (m_BuffType == 61 || m_BuffType == 62)
            {
                // The toll percent comes from buffInfo[1], positive for buff 61 and negated for
                // buff 62. For example, {62, 30} sets TollPercent to -30. A missing or
                // non-positive second value leaves the block unchanged. parent must be a CBlock
                // here.
                if (buffInfo.Count > 1 && buffInfo[1] > 0)
                {
                    CBlock curBlock = (CBlock)parent;
                    curBlock.m_BlockInfoData.TollPercent = m_BuffType == 61 ? buffInfo[1] : -buffInfo[1];
                }
            }
        }

        /// <summary>
        /// Builds a record for effects shown on a player rather than a block. Every effect spawns
        /// under target with the hide flag set and is reset to local origin. The player is then
        /// switched to the Pause state.
        /// </summary>
        public static AttachData CreateSnowQueen(int eventType, int uniqueId, int holderId, List<string> retainEffectNames, CPlayer target)
        {
            AttachData ret = new AttachData();

            ret.m_EventType = eventType;
            ret.m_Id        = uniqueId;
            ret.m_BuffType  = 0;

            ret.m_RetainGameObjects = new List<GameObject>();
            ret.m_UIBuffIconList    = new List<UI_IconBuff>();

            for (int i = 0; i < retainEffectNames.Count; i++)
            {
                string effectName = retainEffectNames[i];
                if (string.IsNullOrEmpty(effectName))
                    continue;

                string path = Utility.CombinePath("effect", effectName);
                GameObject go = PoolManager.Spawn(path, effectName, target.transform, true, 1, PoolManager.PoolMode.Once);
                if (go != null)
                {
                    ret.m_RetainGameObjects.Add(go);

                    go.SetLocalScale(Vector3.one);
                    go.SetLocalPosition(Vector3.zero);
                    go.SetLocalRotation(Vector3.zero);
                }
            }

            // RemoveSnowQueen is the counterpart that later puts the player back to Idle.
            target.ChangeStateEvent(CPlayer.States.Pause);

            return ret;
        }
    }

    /// <summary>
    /// Holds all records attached to this object. Remove takes out the first match, and RemoveAll
    /// empties the list, recycling the objects as it goes.
    /// </summary>
    public List<AttachData> m_Data = new List<AttachData>();

    public void Add(AttachData attachData)
    {
        this.m_Data.Add(attachData);
    }

    /// <summary>
    /// Looks for records with the same event type, id and buff type (buffInfo[0]) and sets the life
    /// dots on each of their buff icons. Records without icons are skipped. Unlike Remove, it does
    /// not stop at the first match.
    /// </summary>
    public void UpdateData(int eventType, int id, List<int> buffInfo, int life)
    {
        for (int i = 0; i < m_Data.Count; ++i)
        {
            if (m_Data[i].EventType == eventType)
            {
                if (m_Data[i].Id == id)
                {
                    if (m_Data[i].BuffType == buffInfo[0])
                    {
                        List<UI_IconBuff> temp = m_Data[i].UIBuffIconList;
                        if (temp == null || temp.Count == 0)
                            continue;

                        for (int j = 0; j < temp.Count; j++)
                        {
                            temp[j].SetLifeDot(life);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only buff type 54 pauses a player, so only that buff restores Idle, and only while the
    /// player's game object is active.
    /// </summary>
    void RemoveSnowQueen(CPlayer player, List<int> buffInfo)
    {
        if (player == null || buffInfo == null)
            return;

        if (buffInfo.Count > 0 && buffInfo[0] == 54 && player.gameObject.activeSelf)
        {
            player.ChangeStateEvent(CPlayer.States.Idle);
        }
    }

    /// <summary>
    /// Works in three steps: it restores a paused player for event type 101, drops matching entries
    /// from the block's attachEffectList, then clears toll, recycles objects and removes the first
    /// matching m_Data record. buffInfo is read only in the snow queen step, which tolerates null.
    /// </summary>
    public void Remove(int eventType, int id, List<int> buffInfo, CTurnObject target)
    {
        if(Application.isEditor)
            Debug.LogWarningFormat("<color=magenta>Remove Attach Data ==> ID : {0}, Type : {1}</color>", id, eventType);

        if (eventType == 101)
        {
            CPlayer curPlayer = target as CPlayer;
            if (curPlayer != null)
                RemoveSnowQueen(curPlayer, buffInfo);
        }

        CBlock curBlock = target as CBlock;
        if (curBlock != null && curBlock.attachEffectList != null)
        {
            if (Application.isEditor)
                Debug.LogWarningFormat("<color=magenta>Attach Effect Count ==> {0}</color>", curBlock.attachEffectList.Count);

            // Matches are collected first and removed afterwards, so attachEffectList is not
            // changed while the loop indexes it.
            List<CBlock.AttachEffectInfo> removeTemp = new List<CBlock.AttachEffectInfo>();
            for (int i = 0; i < curBlock.attachEffectList.Count; i++)
            {
                CBlock.AttachEffectInfo curInfo = curBlock.attachEffectList[i];

                if (Application.isEditor)
                    Debug.LogWarningFormat("<color=magenta>ID : {0}, Type : {1}</color>", curInfo.id, curInfo.eventType);

                if (curInfo.eventType == eventType && curInfo.id == id)
                {
                    if (Application.isEditor)
                        Debug.LogWarningFormat("<color=magenta>Remove Attach Data ==> {0}, ID : {1}, Asset : {2}</color>", curBlock, curBlock.attachEffectList[i].id, curBlock.attachEffectList[i].obj.ToString());

                    removeTemp.Add(curInfo);
                }
            }

            for (int j = 0; j < removeTemp.Count; j++)
            {
                curBlock.attachEffectList.Remove(removeTemp[j]);
            }
        }

        // The break right after the removal stops iteration, so taking an entry out of m_Data
        // cannot shift the loop onto a skipped index.
        for (int i = 0; i < m_Data.Count; ++i)
        {
            if (m_Data[i].EventType == eventType)
            {
                if (m_Data[i].Id == id)
                {
                    // Buff types 61 and 62 set the block's toll percent when created, so removing
                    // them resets it to 0.
                    if (m_Data[i].BuffType == 61 || m_Data[i].BuffType == 62)
                    {
                        if (curBlock != null)
                        {
                            curBlock.m_BlockInfoData.TollPercent = 0;
                        }
                    }
                }
            }

            if (m_Data[i].EventType == eventType)
            {
                if (m_Data[i].Id == id)
                {
                    List<GameObject> attach = m_Data[i].RetainGameObjects;

                    for (int j = 0; j < attach.Count; ++j)
                    {
                        // Entries that are null, including destroyed objects, are skipped instead
                        // of recycled.
                        if (attach[j] == null)
                            continue;

                        attach[j].Recycle(0f);
                    }

                    m_Data.Remove(m_Data[i]);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when any record has this id, whatever its event type.
    /// </summary>
    public bool ExistEvent(int id)
    {
        for(int i = 0; i < m_Data.Count; ++i)
        {
            if(m_Data[i].Id == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Recycles only objects that are still active, then removes each record. The --i keeps the
    /// index on the entry that slides into the freed slot, so every record is visited and m_Data
    /// ends empty.
    /// </summary>
    public void RemoveAll()
    {
        for (int i = 0; i < m_Data.Count; ++i)
        {
            var attach = m_Data[i].RetainGameObjects;

            for (int j = 0; j < attach.Count; ++j)
            {
                if (attach[j] != null && attach[j].activeSelf)
                {
                    attach[j].Recycle(0f);
                }
            }

            m_Data.Remove(m_Data[i]);
            --i;
        }
    }
}
