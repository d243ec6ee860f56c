using UnityEngine;

/// <summary>
/// 스크립트 정보 클래스
/// </summary>
public class CScriptInfo : CInfoBase
{
    public int Index            { get; set; }           // INDEX
    public int Type             { get; set; }           // TYPE
    public int Depth            { get; set; }           // DEPTH
    public int ReqScriptId      { get; set; }           // REQ SCRIPT ID
    public int TriggeredBy      { get; set; }           // TRIGGERED BY
    /// <summary>
    /// For TriggeredBy 1, TriggerParam[0] is matched against the Index of the script that just
    /// finished.
    /// </summary>
    public int[] TriggerParam   { get; set; }           // TRIGGER PARAM
    public int Action           { get; set; }           // ACTION
    public int[] Param          { get; set; }           // PARM
    public string PrefabName    { get; set; }           // PREFAB NAME
    public string TargetObject  { get; set; }           // TARGET OBJECT
    /// <summary>
    /// Tutorial save point. Scripts whose save point is in the user's saved data count as already
    /// done.
    /// </summary>
    public int SavePoint        { get; set; }           // SAVEPOINT // 튜토리얼 전용

    public CScriptInfo() {  }
}
