/*
 * Looks up costume rows by costume index or by the character and grade they fit, each returning
 * the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ResourceData("Costume")]
public class CostumeData : BaseResourceData<List<CostumeDataInfo>>
{

    public CostumeData(string name) : base(name, typeof(CostumeData))
    { }

    public CostumeDataInfo FindFromCostumeIdx(int idx)
    {
        return Value.Find(item => item.CostumeIdx == idx);
    }

    public CostumeDataInfo FindFromCharResIdxnGrade(int resIdx, int grade)
    {
        return Value.Find(item => item.EquipChar == resIdx && item.EquipGrade == grade);
    }

    /// <summary>
    /// Adds the Type filter, so it picks one type among several costumes sharing a character and
    /// grade.
    /// </summary>
    public CostumeDataInfo FindDefaultFromCharResIdxnGrade(int resIdx, int grade, int type)
    {
        return Value.Find(item => item.EquipChar == resIdx && item.EquipGrade == grade && item.Type == type);
    }
}
