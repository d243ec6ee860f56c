/*
 * Update never reports completion, so this module stays active until something else releases it.
 */
using UnityEngine;

public class CScriptSetDice : CScriptModule
{
    public CScriptSetDice() : base() { }

    public override bool Update(float _deltaTime)
    {
        return false;
    }
}
