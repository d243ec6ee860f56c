/*
 * Exposes the cash-use mileage rows and looks up a step's ChargeCnt.
 */
using UnityEngine;
using System.Collections.Generic;


[ResourceData("CashUseMileage")]
public class CashUseMileage : BaseResourceData<List<CMileageInfo>>
{

    public CashUseMileage(string name) : base(name, typeof(CashUseMileage))
	{
	}

    public List<CMileageInfo> GetMileageInfoList()
    {
        return Value;
    }

    /// <summary>
    /// The step must exist: Find returns null otherwise, and reading ChargeCnt then throws.
    /// </summary>
    public int FindChargeCntFromStep(int Step)
    {
        return Value.Find(item => item.Step == Step).ChargeCnt;
    }
}
