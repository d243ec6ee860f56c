using System.Collections.Generic;

[ResourceData("BannedWords")]
public class BannedWordsData : BaseResourceData<List<BannedWordsDataInfo>>
{
    public BannedWordsData(string name) : base(name, typeof(BannedWordsData))
    { }

    /// <summary>
    /// The check is by substring, ignoring case under the current culture, so a banned word inside
    /// a longer word also fails. A null BanWord throws.
    /// </summary>
    public bool FindFromBanWord(string BanWord)
    {
        for (int i = 0; i < Value.Count; ++i)
        {
            BannedWordsDataInfo bd = Value[i];
            if (bd == null)
                continue;

            int iIndex = BanWord.IndexOf(bd.BannedWords, System.StringComparison.CurrentCultureIgnoreCase);

            if (iIndex >= 0)// 검사한 단어에 금지어가 포함되어 있으면 0 이상의 인덱스가 나온다.
            {
                return false;// 금지어 포함상태
            }
        }

        return true;//위의 검사를 통과하면 true. 즉 금지어 미 포함 상태
    }
}
