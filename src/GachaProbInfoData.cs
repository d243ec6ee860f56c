/*
 * Wraps the GachaProb table of probability rows keyed by GachaItemIdx.
 */
using System.Collections.Generic;
[ResourceData("GachaProb")]
public class GachaProbInfoData : BaseResourceData<List<CGachaProbInfo>>
{
    public GachaProbInfoData(string name) : base(name, typeof(GachaProbInfoData))
    {
    }
    /// <summary>
    /// 스테이지 확률 정보 획득.
    /// </summary>
    public CGachaProbInfo FindFromGachaItemIndex(int gachaItemIndex)
    {
        return this.Value.Find(item => item.GachaItemIdx == gachaItemIndex);
    }

    public List<CGachaProbInfo> FindAllFromGachaItemIndexnStageLv(int gachaItemIndex, int stagelv)
    {
        // Keeps rows whose OpenArena is at most stagelv: with stagelv 3, rows with OpenArena 1 to
        // 3 are kept and a row with OpenArena 4 is dropped.
        return this.Value.FindAll(item => item.GachaItemIdx == gachaItemIndex && !(item.OpenArena > stagelv));
    }
}
