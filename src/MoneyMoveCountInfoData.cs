/*
 * Maps an amount of money to a count using the first row whose inclusive MoneyMin to MoneyMax
 * range contains it, defaulting to 3.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("MoneyMoveCnt")]
public class MoneyMoveCountInfoData : BaseResourceData<List<MoneyMoveCountInfoData.MoneyMoveData>>
{
    [System.Serializable]
    public class MoneyMoveData
    {
        public string ID;
        public int Idx;
        public int MoneyMin;
        public int MoneyMax;
        public int MoneyCnt;
    }

    public MoneyMoveCountInfoData(string name) : base(name, typeof(MoneyMoveData))
    {
    }

    public int GetCount(long value)
    {
        int count = 3;
        for (int index = 0; index < Value.Count; ++index)
        {
            // The int bounds are widened to long here, so amounts outside int range match no row
            // and yield 3.
            if (Value[index].MoneyMin <= value && Value[index].MoneyMax >= value)
            {
                count = Value[index].MoneyCnt;
                break;
            }
        }
        return count;
    }
}
