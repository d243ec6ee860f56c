/*
 * Wraps the CharHero table for hero lookups by HeroIdx, by character resource and star count, by
 * upgrade item and by upgrade piece. Where an IsAll flag is present, it chooses between all rows
 * and only rows whose GetOnOff accepts the current service target. The other two finders always
 * apply that filter.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

[ResourceData("CharHero")]
public class CharHeroInfoData : BaseResourceData<List<CCharHeroInfo>>
{
    public CharHeroInfoData(string name) : base(name, typeof(CharHeroInfoData))
    {
    }
    //다음레벨 찾기
    public CCharHeroInfo FindFromHeroIndex(int heroIndex, bool IsAll = true)
    {
        if (IsAll)
        {
            return this.Value.Find(item => item.HeroIdx == heroIndex);
        }
        else
        {
            return this.Value.Find(item => item.HeroIdx == heroIndex && item.GetOnOff(AppSettings.Instance.ServiceTarget));
        }
    }
    //기사속성부터 다음레알업 확인하기
    public CCharHeroInfo FindFromHeroNextStarUp(int resourceIndex, int stars,bool IsAll=true)
    {
        // Both charResIdx and Stars must match exactly: with resource 10 and stars 3, only a row
        // with charResIdx 10 and Stars 3 is returned.
        if (IsAll)
        {
            return this.Value.Find(item => item.charResIdx== resourceIndex && item.Stars==stars);
        }
        else
        {
            return this.Value.Find(item => item.charResIdx == resourceIndex && item.Stars == stars && item.GetOnOff(AppSettings.Instance.ServiceTarget));
        }
    }
    //업그레이드 찾기
    public List<CInfoBase> FindFromSynthItemIdx(int SynthItemIdx)
    {
        List<CInfoBase> result = new List<CInfoBase>();

        // A hero whose UpgradeOne_Idx and UpgradeTwo_Idx both equal the argument is added once,
        // because the second test checks Contains.
        for (int i = 0; i < this.Value.Count; ++i)
        {
            if (this.Value[i].UpgradeOne_Idx == SynthItemIdx&& this.Value[i].GetOnOff(AppSettings.Instance.ServiceTarget))
            {
                result.Add(this.Value[i]);
            }
            if (this.Value[i].UpgradeTwo_Idx == SynthItemIdx && result.Contains(this.Value[i]) == false && this.Value[i].GetOnOff(AppSettings.Instance.ServiceTarget))
            {
                result.Add(this.Value[i]);
            }
        }
        return result;
    }

    public CCharHeroInfo FindFromHeroPieceIdx(int PieceIdx)
    {
        return this.Value.Find(item => item.UpgradeReqIdx == PieceIdx && item.GetOnOff(AppSettings.Instance.ServiceTarget));
    }
}
