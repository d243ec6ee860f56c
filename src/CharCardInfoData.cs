/*
 * Wraps the CharCard table and answers card queries by card number, synthesis item, collaboration
 * group and ResIdx. Methods with an isAll flag search every row when it is true, and otherwise
 * only rows whose GetOnOff accepts the current service target. FindFromSynthItemIdx and
 * FindFromCollaboIndex always apply that filter.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
[ResourceData("CharCard")]
public class CharCardInfoData : BaseResourceData<List<CCharCardInfo>>
{
    public CharCardInfoData(string name) : base(name, typeof(CharCardInfoData))
    {
    }

	public List<CCharCardInfo> GetValueAsInfoBase(bool isAll = true)
	{
        if (isAll)
        {
            // Returns the loaded list itself rather than a copy, so changes to it change the
            // table; the filtered branch builds a new list.
            return this.Value;
        }
        else 
        {
            return this.Value.FindAll(item => item.GetOnOff(AppSettings.Instance.ServiceTarget));
        }
		
	}
    //카드 번호찾기
    public CCharCardInfo FindFromCardIndex(int cardIndex, bool isAll = true)
    {
        if (isAll)
        {
            return this.Value.Find(item => item.CardIdx == cardIndex);
        }
        else
        {
            return this.Value.Find(item => item.CardIdx == cardIndex && item.GetOnOff(AppSettings.Instance.ServiceTarget));
        }
    }
    //한정제작 조합아이템으로 찾기
    public List<CInfoBase> FindFromSynthItemIdx(int SynthItemIdx)
    {
        List<CInfoBase> result = new List<CInfoBase>();

        // A card listed under both synthesis slots is added only once, because the second check
        // skips it if the first already added it. For example, One_Idx 5 and Two_Idx 5 with
        // argument 5 gives one entry.
        for (int i = 0; i < this.Value.Count; ++i)
        {
            if (this.Value[i].SynthItemOne_Idx == SynthItemIdx&&this.Value[i].GetOnOff(AppSettings.Instance.ServiceTarget))
            {
                result.Add(this.Value[i]);
            }
            if (this.Value[i].SynthItemTwo_Idx == SynthItemIdx && result.Contains(this.Value[i])==false&&this.Value[i].GetOnOff(AppSettings.Instance.ServiceTarget))
            {
                result.Add(this.Value[i]);
            }
        }
        return result;
    }
    //협동카드 해금된 형제찾기
    public List<CCharCardInfo> FindFromCollaboIndex(int Index)
    {
        return this.Value.FindAll(item => item.CollaboIdx == Index&&item.GetOnOff(AppSettings.Instance.ServiceTarget));
    }
    //주인공 카드 넘버 찾기
    public List<CCharCardInfo> FindFromResIdx(int resIdx, bool isAll = true)
    {
        if (isAll)
        {
            return this.Value.FindAll(item => item.ResIdx == resIdx);
        }
        else
        {
            return this.Value.FindAll(item => item.ResIdx == resIdx && item.GetOnOff(AppSettings.Instance.ServiceTarget));
        }

    }





}
