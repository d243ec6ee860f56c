/*
 * Runs tutorial scripts one at a time. NotifyByOutGame picks the scripts matching an event. It
 * drops those at another location, already completed, missing their required script or covered by
 * a save point, then queues the rest. Each frame Update ends the active module once its Update
 * returns true and records its Index as completed. It lets type-12 scripts trigger follow-ups,
 * then starts the next queued script. Completed ids survive Reset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnUse;

public class ScriptMGR : SingletonGO<ScriptMGR>
{
    private List<CScriptInfo> m_ListScriptInfos;
    private List<CScriptInfo> m_listReservedScript;

    private CScriptModule ActiveScriptModule;
    private List<int> m_listCompletedScriptId;

    private const string TutorialPlayerPrefabName = "Tutorial_TEST_";

    public enum eScriptType
    {
        NONE = 0,
        OUTGAME,
        INGAME,
    }

    public enum eScriptEvent
    {
        START_GAME,
        END_GAME,
        CALL_BY_SCRIPT,
        TURN,
        VISIT,
        OWNER_CARD,
        EVENT,
        STAGE_REWARD,
        START_TUTORIAL,
        END_TUTORIAL,
    }

    public enum eScriptAction
    {
        SCRIPT_VALUE_SET_DICE = 11,
        SCRIPT_SAVEDATA = 16,
    }

    /// <summary>
    /// When the debugger's bNoTUTORIAL flag is set, this returns a new empty list instead of the
    /// loaded scripts.
    /// </summary>
    private List<CScriptInfo> ListScriptInfos
    {
        get
        {
            // 튜토리얼 없애기
            if (SingletonGO<Debugger>.Instance.bNoTUTORIAL)
            {
                return new List<CScriptInfo>();
            }

            return m_ListScriptInfos;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// SCRIPT
    //////////////////////////////////////////////////////////////////////////

    public void Reset()
    {
        // Clears the script rows and keeps completed ids, creating that list on the first call. It
        // also releases any running module. SaveDataSetting needs this to have run so the
        // completed list exists.
        m_ListScriptInfos = new List<CScriptInfo>();
        if (m_listCompletedScriptId == null)
        {
            m_listCompletedScriptId = new List<int>();
        }

        if (ActiveScriptModule != null)
        {
            ActiveScriptModule.Release();
            ActiveScriptModule = null;
        }
    }

    public void SaveDataSetting()
    {
        if (SingletonGO<Debugger>.Instance.bForceTutorial) // 튜토리얼 강제 실행
        {
            return;
        }

        // 스크립트 인덱스 복사.
        List<CScriptInfo> selectedList = new List<CScriptInfo>();
        // Every script whose SavePoint appears in the user's TutorialSaveData counts as completed.
        // Calling this twice adds the same indices again.
        selectedList = m_ListScriptInfos.FindAll(_item =>
        {
            bool isContins = true;
            return SingletonGO<UserAccount>.Instance.TutorialSaveData.Contains(_item.SavePoint) == isContins;
        });

        foreach (var item in selectedList)
        {
            m_listCompletedScriptId.Add(item.Index);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// EVENT
    //////////////////////////////////////////////////////////////////////////
    public void Notify(eScriptType _type, eScriptEvent _evt, params object[] _params)
    {
        if (_type == eScriptType.INGAME)
        {
            NotifyByInGame(_evt, _params);
            return;
        }
        else if (_type == eScriptType.OUTGAME)
        {
            NotifyByOutGame(_evt, _params);
            return;
        }
        else
        {
            UnUse.Debugger.Log("----------------ScriptMGR - scriptType none", UnUse.Debugger.DebugLevel.All);
        }
    }

    public void NotifyByInGame(eScriptEvent _evt, object[] _params)
    {

    }

    public void NotifyByOutGame(eScriptEvent _evt, object[] _params)
    {
        List<CScriptInfo> scriptsToRun = new List<CScriptInfo>();

        // 이벤트에 따라
        if (_evt == eScriptEvent.START_TUTORIAL)
        {
            // START_TUTORIAL picks scripts with TriggeredBy 0. Events other than this and
            // CALL_BY_SCRIPT select nothing, so the method returns early.
            scriptsToRun.AddRange(m_ListScriptInfos.FindAll(_item =>
            {
                return (_item.TriggeredBy == 0);
            }));
        }
        else if (_evt == eScriptEvent.CALL_BY_SCRIPT)
        {
            // With no parameter, index stays -1, so only scripts whose first TriggerParam is -1
            // match. A non-int first parameter throws on the cast.
            int index = -1;
            if (_params != null && _params.Length > 0)
            {
                index = (int)_params[0];
            }

            scriptsToRun.AddRange(m_ListScriptInfos.FindAll(_item =>
            {
                return (
                    _item.TriggeredBy == 1
                    && _item.TriggerParam[0] == index);
            }));
        }


        int nCurrentLocation = SingletonGO<UserAccount>.Instance.m_nCurrentLocation;

        // 현재위치에 해당하는것 조사
        scriptsToRun.RemoveAll(_item =>
        {
            return _item.Depth != nCurrentLocation;
        });

        // 이미 실행된것은 제외
        scriptsToRun.RemoveAll(_item =>
        {
            return m_listCompletedScriptId.Contains(_item.Index);
        });

        // 요구사항 체크
        scriptsToRun.RemoveAll(_item =>
        {
            // ReqScriptId -1 means no requirement. Example: a script needing 3 stays queued only
            // once 3 is in the completed list.
            return (_item.ReqScriptId != -1) && !m_listCompletedScriptId.Contains(_item.ReqScriptId);
        });

        scriptsToRun.RemoveAll(_item =>
        {
            bool isContains = true;
            return SingletonGO<UserAccount>.Instance.TutorialSaveData.Contains(_item.SavePoint) == isContains;
        });

        if (scriptsToRun.Count == 0)
        {
            return;
        }

        if (m_listReservedScript == null)
        {
            m_listReservedScript = new List<CScriptInfo>();
        }

        // Appended rather than replacing, so scripts already waiting keep their place ahead of the
        // new ones.
        m_listReservedScript.AddRange(scriptsToRun);
    }

    private void Update()
    {
        // Completion is recorded before follow-ups are queued. A script triggered by this one
        // (TriggeredBy 1, TriggerParam[0] equal to its Index) can therefore pass the requirement
        // check. Type 1 goes to the in-game handler, which does nothing, and type 12 goes to the
        // out-game one.
        if (ActiveScriptModule != null && ActiveScriptModule.Update(Time.deltaTime))
        {
            if (m_listCompletedScriptId == null)
            {
                m_listCompletedScriptId = new List<int>();
            }

            int scriptId = ActiveScriptModule.BaseInfo.Index;
            m_listCompletedScriptId.Add(scriptId);

            if (ActiveScriptModule.BaseInfo.Type == 1)
            {
                NotifyByInGame(eScriptEvent.CALL_BY_SCRIPT, new object[] { scriptId });
            }
            else if (ActiveScriptModule.BaseInfo.Type == 12)
            {
                NotifyByOutGame(eScriptEvent.CALL_BY_SCRIPT, new object[] { scriptId });
            }


            ActiveScriptModule.Release();
            ActiveScriptModule = null;
        }

        if (ActiveScriptModule == null && m_listReservedScript != null && m_listReservedScript.Count > 0)
        {
            // The queue head is removed even when Create returns null, as it does for
            // SCRIPT_SAVEDATA, so that row is dropped without running.
            ActiveScriptModule = CScriptModule.Create(m_listReservedScript[0]);
            m_listReservedScript.RemoveAt(0);

            if (ActiveScriptModule != null)
            {
                ActiveScriptModule.Enter();
            }
        }
    }

    /// <summary>
    /// Returns false with no active module, or for a dice module when _bSkipForDiceSetting is set.
    /// It also returns false when the reserve queue exists but is empty, unless _bGameStart is set.
    /// A queue never created leaves it true.
    /// </summary>
    public bool IsRunning(bool _bSkipForDiceSetting = false, bool _bGameStart = false)
    {
        if (ActiveScriptModule == null)
        {
            return false;
        }

        if (_bSkipForDiceSetting && ActiveScriptModule is CScriptSetDice)
        {
            return false;
        }

        if (m_listReservedScript != null &&
            m_listReservedScript.Count == 0 &&
            _bGameStart == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A dice module never finishes through Update, and this is what ends it. Example: Param {3, 4}
    /// yields _values {3, 4} and clears the active module, so later calls return false until
    /// another dice script starts.
    /// </summary>
    public bool IsDiceValueDetermined(out int[] _values)
    {
        _values = null;

        if (ActiveScriptModule == null)
        {
            return false;
        }

        if (ActiveScriptModule.BaseInfo.Action != (int)eScriptAction.SCRIPT_VALUE_SET_DICE)
        {
            return false;
        }

        if (ActiveScriptModule.BaseInfo.Param == null || ActiveScriptModule.BaseInfo.Param.Length < 2)
        {
            return false;
        }

        _values = new int[] { ActiveScriptModule.BaseInfo.Param[0], ActiveScriptModule.BaseInfo.Param[1] };
        ActiveScriptModule.Release();
        ActiveScriptModule = null;

        return true;
    }

    public bool IsReserve()
    {
        if (m_listReservedScript != null && m_listReservedScript.Count > 0)
        {
            return true;
        }

        return false;
    }
}
