/*
 * Wraps one script row as a runnable step. Create picks the module class from the row's Action. A
 * runner calls Enter once, then Update each frame until it returns true. Release destroys any
 * attached Prefab.
 */
using UnityEngine;

/// <summary>
/// 스크립트 모듈
/// </summary>
public class CScriptModule
{
    public CScriptInfo BaseInfo { get; set; }
    public GameObject Prefab { get; set; }

    public void Release()
    {
        if (Prefab != null)
        {
            UnUse.Debugger.Log("!!! ResumeGame 8 !!!", UnUse.Debugger.DebugLevel.All);
            Object.Destroy(Prefab);
        }
    }

    /// <summary>
    /// Returns null for a null row and for SCRIPT_SAVEDATA, which only logs an error, so callers
    /// must handle a null module.
    /// </summary>
    public static CScriptModule Create(CScriptInfo _info)
    {
        CScriptModule retVal = null;

        if (_info == null)
        {
            return null;
        }

        if (_info.Action == (int)ScriptMGR.eScriptAction.SCRIPT_VALUE_SET_DICE)
        {
            retVal = new CScriptSetDice();
        }
        else if (_info.Action == (int)ScriptMGR.eScriptAction.SCRIPT_SAVEDATA)
        {
            UnUse.Debugger.LogError("H_SCRIPTACTION.SAVEDATA // CScriptInfoSaveModule()");
        }
        else
        {
            retVal = new CScriptModule();
        }

        if (retVal != null)
        {
            retVal.BaseInfo = _info;
        }
        return retVal;
    }

    public virtual bool Update(float _deltaTime)
    {
        return true;
    }

    public virtual void Enter()
    {

    }
}
