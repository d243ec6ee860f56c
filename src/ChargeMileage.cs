/*
 * Exposes the charge mileage rows and looks up the ChargeCnt for a step.
 */
using UnityEngine;
using System.Collections.Generic;


[ResourceData("ChargeMileage")]
public class ChargeMileage : BaseResourceData<List<CMileageInfo>> 
{

	public ChargeMileage(string name) : base(name, typeof(ChargeMileage))
	{
	}

    public List<CMileageInfo> GetMileageInfoList()
    {
        return Value;
    }

    /// <summary>
    /// Throws when the step is absent, since Find yields null before the field read.
    /// </summary>
    public int FindChargeCntFromStep(int Step)
    {
        return Value.Find(item => item.Step == Step).ChargeCnt;
    }
}
