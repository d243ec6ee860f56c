/*
 * Holds the ooparts entry list and answers lookups that check each entry's on/off flag for the
 * current AppSettings service target. GetOopartInfo lists only switched-on entries. FindFromIndex
 * finds one entry by Idx, with the flag check optional. FindFromSynthItemIdx collects switched-on
 * entries that use a given item as either synthesis ingredient.
 */
using UnityEngine;
using System.Collections.Generic;
using static Constants;
using dalmeTra.BlueMarbleM.Client;
using System.Linq;

[ResourceData("Ooparts")]
public class CharOopartsInfoData : BaseResourceData<List<CCharOopartsInfo>>
{
    /// <summary> 
    /// .ctor
    /// </summary>
    public CharOopartsInfoData(string name) : base(name, typeof(CharOopartsInfoData)) { }


	/// <summary>
	/// 옵파츠가 on인 정보만 필터링 해 반환
	/// </summary>
	public List<CCharOopartsInfo> GetOopartInfo()
	{
		return Value.FindAll(item => item.GetOnOff(AppSettings.Instance.ServiceTarget));
	}
	
    /// <summary>
    /// 인덱스를 바탕으로 특정 데이터를 찾음
    /// </summary>
	public CCharOopartsInfo FindFromIndex(int index, bool isAll = true)
	{
		// A null or empty list is logged as an error and yields null before any search runs.
		if (null == Value || Value.Count <= 0)
		{
			Debug.LogError("CharOopartsInfoData.FindFromIndex() : Data container is empty!");
			return null;
		}

		CCharOopartsInfo find = null;

		// When isAll is true the on/off flag is ignored; when it is false the entry must also be
		// switched on for the service target.
		if (isAll)
		{
			find = Value.FirstOrDefault(item => item.Idx == index);
		}
		else
		{
			find = Value.FirstOrDefault(item => item.Idx == index && item.GetOnOff(AppSettings.Instance.ServiceTarget));
		}

		if (null == find)
		{
			Debug.LogError(string.Format("CharOopartsInfoData.FindFromIndex() : Not found data - [index] = {0}    [isAll] = {1}", index, isAll));
			return null;
		}

		return find;
	}

    /// <summary>
    /// 재료 옵파츠 번호로 조합된 숍 옵파츠 번호 검색
    /// </summary>
    public List<CInfoBase> FindFromSynthItemIdx(int SynthItemIdx)
    {
        List<CInfoBase> cOopartsInfoList = new List<CInfoBase>();

        for (int i = 0; i < Value.Count; i++)
        {
            if (Value[i].SynthItemOne_Idx == SynthItemIdx
                && Value[i].GetOnOff(AppSettings.Instance.ServiceTarget))
            {
                cOopartsInfoList.Add(Value[i]);
            }

            // The Contains check keeps an entry from being added twice when both of its ingredient
            // indices equal SynthItemIdx; for example, One=5, Two=5 and a query of 5 give one
            // item.
            if (Value[i].SynthItemTwo_Idx == SynthItemIdx
                && !cOopartsInfoList.Contains(Value[i])
                && Value[i].GetOnOff(AppSettings.Instance.ServiceTarget))
            {
                cOopartsInfoList.Add(Value[i]);
            }
        }

        return cOopartsInfoList;
    }
}
