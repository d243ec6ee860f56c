/*
 * Base for objects that take turns: it runs a queue of actions one step per UpdateAction call and
 * keeps effect objects by integer type. AddAction appends to the queue. UpdateAction either
 * advances the current action and releases it once its Update returns true, or takes the next
 * queued action and enters it, or calls PassTurn when the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using UnUse;

public abstract class CTurnObject : MonoBehaviour
{
    protected CActionBase CurrentAction;
    protected List<CActionBase> Waypoints;

    private Dictionary<int, GameObject> EffectLoaded;
    

    /// <summary>
    /// Starts at -1. Only subclasses can change it, because SlotId has no setter.
    /// </summary>
    protected int slotId = -1;
    public int SlotId
    {
        get { return slotId; }
    }

    public virtual void ResetForStartTurn()
    {
        CurrentAction = null;
        Waypoints = null;
    }

    public virtual void PassTurn()
    {
        if (CurrentAction != null)
        {
            Debugger.Log(":: " + name + " PassTurn", Debugger.DebugLevel.All);
        }

        // Drops the current action without calling Release, unlike CancelCurrentAction.
        CurrentAction = null;
    }

    public virtual bool IsWaypointsEmpty
    {
        get { return (Waypoints == null || Waypoints.Count <= 0); }
    }

    public virtual bool IsActionCompleted
    {
        // True only when nothing is running and nothing is queued, as right after
        // ResetForStartTurn.
        get { return CurrentAction == null && IsWaypointsEmpty; }
    }

    /// <summary>
    /// 현재 주어진 Action을 강제 취소
    /// </summary>
    public void CancelCurrentAction()
    {
        if (CurrentAction != null)
        {
            CurrentAction.Release();
            CurrentAction = null;
        }
    }

    /// <summary>
    /// 이벤트 발생시 매 프레임 호출하며 Action을 처리
    /// </summary>
    public void UpdateAction()
    {
        if (CurrentAction != null)
        {
            if (CurrentAction.Update(Time.deltaTime) == true)
            {
                CurrentAction.Release();
                CurrentAction = null;
            }
        }
        else
        {
            if (IsWaypointsEmpty)
            {
                PassTurn();
            }
            else
            {
                if (Waypoints != null && Waypoints.Count > 0)
                {
                    // Enter runs on this call and the first Update on the next. Each action
                    // therefore spans at least two calls, and a finished action's successor starts
                    // one call later.
                    CurrentAction = Waypoints[0];
                    Waypoints.RemoveAt(0);
                    CurrentAction.Enter();
                }
            }
        }
    }

    /// <summary>
    /// 예약하는 것이라 생각하면된다.
    /// 
    /// CGameAction 등에서 사용되는 
    /// </summary>
    /// <param name="_action"></param>
    public void AddAction(CActionBase _action)
    {
        if (Waypoints == null)
        {
            Waypoints = new List<CActionBase>();
        }

        Waypoints.Add(_action);
    }

    public void AddEffect(int _type, GameObject _prefab)
    {
        if (EffectLoaded == null)
        {
            EffectLoaded = new Dictionary<int, GameObject>();
        }

        if (EffectLoaded.ContainsKey(_type))
        {
            // The stored object for that type is replaced, and the previous one is not destroyed
            // here.
            EffectLoaded[_type] = _prefab;
        }
        else
        {
            EffectLoaded.Add(_type, _prefab);
        }
    }

    public void RemoveEffect(ref GameObject _prefab)
    {
        if (EffectLoaded == null)
        {
            return;
        }

        foreach (KeyValuePair<int, GameObject> pair in EffectLoaded)
        {
            if (pair.Value == _prefab)
            {
                DestroyImmediate(pair.Value);
                DestroyImmediate(_prefab);
                EffectLoaded.Remove(pair.Key);
                // The break is needed because removing from the dictionary inside foreach would
                // make the next iteration throw. It also means only the first entry holding this
                // object is removed.
                break;
            }
        }
    }
}
