/*
 * A singleton that turns event calls into visuals on board objects through components obtained
 * with ComUtils.AddComponent on the target. Block events go through BlockEventObject: creation
 * chains TableMGR lookups from the event row to its animation list, and removal tears the event
 * object down. Attach events go through EventAttach, which picks effect names or a UI buff icon by
 * event type and buffInfo[0]. For event types 4 and 10, and object animation type 8, a block's
 * default board objects are hidden while the event lives and shown again on removal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

public sealed class EventMGR : SingletonGO<EventMGR>
{
    public enum eEventOwnerType
    {
        LAND = 0,
        USER = 1,
        ROOM = 2,
    }

    /// <summary>
    /// Only CBlock targets are handled; any other CTurnObject does nothing. Event types 4 and 10
    /// also hide the root of every default board object, and RemoveEventPvp brings them back.
    /// </summary>
    public void CreateEventPvp(int index, int eventId, int type, int life, CTurnObject targetObject, Action<int, CBlock> completeCallBack = null)
    {
        if (targetObject is CBlock)
        {
            CBlock curBlock = targetObject as CBlock;
            BlockEventObject eventObject = ComUtils.AddComponent<BlockEventObject>(curBlock.gameObject);
            if (eventObject != null)
            {
                // The lookups chain: the event row gives EventIdx, its resource row gives
                // EventAniIdx, and that index gives the animation list. eventId must therefore
                // resolve in both tables. The event object is created only when the list is
                // non-empty.
                CBlockEventInfo blockEvent = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(eventId);
                CResBlockEventInfo resBlockEvent = SingletonGO<TableMGR>.Instance.GetResBlockEventByIdx(blockEvent.EventIdx);
                List<CResObjectAniInfo> resObjectAni = SingletonGO<TableMGR>.Instance.GetResObjectAniByIdx(resBlockEvent.EventAniIdx);

                if (resObjectAni != null && resObjectAni.Count > 0)
                {
                    eventObject.CreateEventObject(type, eventId, resBlockEvent.EventAniIdx, resObjectAni, completeCallBack);
                }
            }

            // type.Equals(10) tests the same thing as type == 10.
            if (type == 4 || type.Equals(10))
            {
                List<CBoardObjInfo> temp = curBlock.DefaultObjects;
                if (temp != null)
                {
                    for (int i = 0; i < temp.Count; i++)
                    {
                        CBoardObjInfo objInfo = temp[i];
                        if (objInfo == null)
                            continue;

                        objInfo.rootObj.SetActive(false);
                    }
                }
            }
        }        
    }

    /// <summary>
    /// The event object is taken from source, not from the targets. It receives allTargets, the
    /// event id and the callback.
    /// </summary>
    public void UpdateEventPvp(int index, int eventId, int type, int life, List<CTurnObject> allTargets, CPlayer player, CTurnObject source, int param, Action<Dictionary<string, int>, CTurnObject, List<CTurnObject>> completeCallBack)
    {
        BlockEventObject eventObject = ComUtils.AddComponent<BlockEventObject>(source.gameObject);
        if (eventObject != null)
        {
            eventObject.UpdateEventObject(allTargets, eventId, completeCallBack);
        }
    }

    /// <summary>
    /// Mirrors CreateEventPvp for blocks. It removes the event object, and for types 4 and 10 it
    /// reactivates each default object, plays its respawn clip and appends the idle clip to that
    /// object's queued sequence.
    /// </summary>
    public void RemoveEventPvp(int eventId, int type, CTurnObject turnObject)
    {
        if (turnObject is CBlock)
        {
            CBlock curBlock = (CBlock)turnObject;
            BlockEventObject eventObject = ComUtils.AddComponent<BlockEventObject>(curBlock.gameObject);
            if (eventObject != null)
            {
                eventObject.RemoveEventObject();
            }

            if (type == 4 || type.Equals(10))
            {
                List<CBoardObjInfo> temp = curBlock.DefaultObjects;
                if (temp != null)
                {
                    for (int i = 0; i < temp.Count; i++)
                    {
                        //초기화 이펙트 연출
                        if (temp[i] == null)
                            continue;

                        temp[i].rootObj.SetActive(true);
                        temp[i].ani.Play("board_obj_columbiast_respawn");
                        temp[i].PlayQueued("board_obj_columbiast_idle");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns before attaching when buffInfo is null or empty, because every branch reads
    /// buffInfo[0]. Event types other than 101, 102 and 104 attach nothing.
    /// </summary>
    public void CreateEventAttachPvp(int eventType, int uniqueId, int holderId, List<int> buffInfo, CTurnObject target, int life, int showType = 0)
    {
        EventAttach attachEventScript = ComUtils.AddComponent<EventAttach>(target.gameObject);
        if (attachEventScript != null)
        {
            if (buffInfo == null || buffInfo.Count == 0)
                return;

            string uiPrefName = ComUtils.GetPrefName_AttachUI(buffInfo);
            // For type 101, buff 54 goes through CreateSnowQueen. Any other buff gets a UI icon
            // placed 5.5 units up.
            if (eventType == 101)
            {
                if (buffInfo[0] == 54)
                {
                    List<string> effectName = new List<string>();
                    effectName.Add("fx_queenofsnow_debuff");

                    // target is expected to be a CPlayer for this buff, since the as cast gives
                    // null otherwise.
                    EventAttach.AttachData attData = EventAttach.AttachData.CreateSnowQueen(eventType, uniqueId, holderId, effectName, target as CPlayer);
                    attachEventScript.Add(attData);
                }
                else
                {
                    EventAttach.AttachData attData = new EventAttach.AttachData(
                        eventType,
                        uniqueId,
                        buffInfo,
                        life,
                        uiPrefName,
                        target,
                        5.5f);
                    attachEventScript.Add(attData);
                }
            }
            else if (eventType == 102)
            {
                // For type 102, buff 63 spawns two shield effects, buff 64 spawns one dynamite
                // effect, and any other buff gets a UI icon 1 unit up.
                if (buffInfo[0] == 63)
                {
                    string[] shieldNames =
                        {
                        "fx_block_shield_loop",
                        "fx_createshield",
                        };
                      
                    EventAttach.AttachData attData = new EventAttach.AttachData(eventType, uniqueId, new List<string>(shieldNames), target, 0, showType);
                    attachEventScript.Add(attData);
                }
                else if (buffInfo[0] == 64)
                {
                    string[] dynamiteNames =
                        {
                        "fx_drop_dynamite",
                        };

                    EventAttach.AttachData attData = new EventAttach.AttachData(eventType, uniqueId, new List<string>(dynamiteNames), target, 0, showType);
                    attachEventScript.Add(attData);
                }
                else
                {
                    EventAttach.AttachData attData = new EventAttach.AttachData(
                        eventType,
                        uniqueId,
                        buffInfo,
                        life,
                        uiPrefName,
                        target,
                        1f);
                    attachEventScript.Add(attData);
                }
            }
            else if (eventType == 104)
            {
                // Type 104 always gets the looping shield effect, whatever buffInfo[0] holds.
                string[] shieldNames =
                    {
                    "fx_block_shield_loop",
                    };

                EventAttach.AttachData attData = new EventAttach.AttachData(eventType, uniqueId, new List<string>(shieldNames), target, 0, showType);
                attachEventScript.Add(attData);
            }
        }        
    }

    /// <summary>
    /// Repeats the empty buffInfo check because EventAttach.UpdateData reads buffInfo[0].
    /// </summary>
    public void UpdateEventAttachPvp(int eventType, int id, List<int> buffInfo, CTurnObject target, int life)
    {
        EventAttach attachEventScript = ComUtils.AddComponent<EventAttach>(target.gameObject);
        if (attachEventScript != null)
        {
            if (buffInfo == null || buffInfo.Count == 0)
                return;

            attachEventScript.UpdateData(eventType, id, buffInfo, life);
        }
    }

    /// <summary>
    /// No buffInfo check is needed, because EventAttach.Remove uses buffInfo only through
    /// RemoveSnowQueen, which handles null.
    /// </summary>
    public void RemoveEventAttachPvp(int eventType, int id, List<int> buffInfo, CTurnObject target)
    {
        EventAttach attachEventScript = ComUtils.AddComponent<EventAttach>(target.gameObject);
        if (attachEventScript != null)
        {
            attachEventScript.Remove(eventType, id, buffInfo, target);
        }
    }

    /// <summary>
    /// Creates an event object with -1 for type and event id and no callback, driven only by the
    /// animation list at aniIndx. For type 8 on a block, the default board objects are hidden.
    /// </summary>
    public void CreateObjectAni(int type, int aniIndx, CTurnObject owner)
    {
        BlockEventObject eventObject = ComUtils.AddComponent<BlockEventObject>(owner.gameObject);
        if (eventObject != null)
        {
            List<CResObjectAniInfo> resObjectAni = SingletonGO<TableMGR>.Instance.GetResObjectAniByIdx(aniIndx);
            if (resObjectAni != null && resObjectAni.Count > 0)
            {
                eventObject.CreateEventObject(-1, -1, aniIndx, resObjectAni, null);
            }
        }

        if (owner is CBlock)
        {
            CBlock curBlock = owner as CBlock;
            if (type == 8)
            {
                List<CBoardObjInfo> temp = curBlock.DefaultObjects;
                if (temp != null)
                {
                    for (int i = 0; i < temp.Count; i++)
                    {
                        temp[i].rootObj.SetActive(false);
                    }
                }
            }
        }
    }

    public void UpdateObjectAni(CTurnObject owner, List<CTurnObject> targets)
    {
        BlockEventObject eventObject = ComUtils.AddComponent<BlockEventObject>(owner.gameObject);
        if (eventObject != null)
        {
        }
    }

    /// <summary>
    /// Counterpart of CreateObjectAni. It removes the event object and, for type 8 on a block,
    /// reactivates the default objects without the respawn clip that RemoveEventPvp plays.
    /// </summary>
    public void RemoveObjectAni(int type, CTurnObject owner)
    {
        BlockEventObject eventObject = ComUtils.AddComponent<BlockEventObject>(owner.gameObject);
        if (eventObject != null)
        {
            eventObject.RemoveEventObject();
        }

        if (owner is CBlock)
        {
            CBlock curBlock = owner as CBlock;
            if (type == 8)
            {
                List<CBoardObjInfo> temp = curBlock.DefaultObjects;
                if (temp != null)
                {
                    for (int i = 0; i < temp.Count; i++)
                    {
                        temp[i].rootObj.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 턴진행
    /// </summary>
    public void TurnProcess()
    {
    }

    //////////////////////////////////////////////////////////////////////////////
    // 공통함수
    //////////////////////////////////////////////////////////////////////////////
    public void Reset()
    {
    }
    public void Load()
    {
    }
    public void Release()
    {
    }
    void Update()
    {
    }
}
