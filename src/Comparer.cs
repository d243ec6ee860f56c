/*
 * Supplies IComparer implementations used to order board blocks, players, heroes and mail. Most
 * come in ascending and descending pairs keyed on block name, cost, building cost, player assets,
 * money or land count. Each returns a negative, zero or positive result, so they suit List.Sort
 * and similar calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 땅 관련 정렬 관련 계산 헬퍼
/// </summary>
public class sortLandNameAscendingHelper : IComparer<CBlock>
{
    /// <summary>
    /// Uses string.Compare, which is culture-sensitive and sorts a null name before any other.
    /// </summary>
    public int Compare(CBlock a, CBlock b)
    {
        CBlock tempA = a;
        CBlock tempB = b;
        return string.Compare(tempA.Name, tempB.Name);
    }
}
public class sortLandNameDescendingHelper : IComparer<CBlock>
{
    /// <summary>
    /// Only the first character's code is compared, so names that share a first letter compare
    /// equal. For "Seoul" against "Busan", 83 &gt; 66 gives -1 and "Seoul" sorts first. An empty
    /// name throws an index error.
    /// </summary>
    public int Compare(CBlock a, CBlock b)
    {
        CBlock tempA = a;
        CBlock tempB = b;
        int valueA = tempA.Name.ToCharArray()[0];
        int valueB = tempB.Name.ToCharArray()[0];
        if (valueA > valueB)
        {
            return -1;
        }
        else if (valueA < valueB)
        {
            return 1;
        }
        return 0;
    }
}

public class sortLandValuableAscendingHelper : IComparer<CBlock>
{
    /// <summary>
    /// Null blocks sort first. Non-null blocks are ordered by GetCost(0), the cost at level 0.
    /// </summary>
    public int Compare(CBlock a, CBlock b)
    {
        CBlock tempA = a;
        CBlock tempB = b;

        if (a == null && b == null)
        {
            // 땅이 없는 경우 (공백)
            return 0;
        }
        else if (a == null)
        {
            return -1;
        }
        else if (b == null)
        {
            return 1;
        }
        else
        {
            if (tempA.GetBaseInfo().GetCost(0) > tempB.GetBaseInfo().GetCost(0))
            {
                return 1;
            }
            else if (tempA.GetBaseInfo().GetCost(0) < tempB.GetBaseInfo().GetCost(0))
            {
                return -1;
            }
        }
        return 0;
    }
}

public class sortLandValuableDescendingHelper : IComparer<CBlock>
{
    /// <summary>
    /// Higher costs sort first; for 300 against 100 it returns -1. Null blocks still sort ahead of
    /// every block.
    /// </summary>
    public int Compare(CBlock a, CBlock b)
    {
        CBlock tempA = a;
        CBlock tempB = b;

        if (a == null && b == null)
        {
            // 땅이 없는 경우 (공백)
            return 0;
        }
        else if (a == null)
        {
            return -1;
        }
        else if (b == null)
        {
            return 1;
        }
        else
        {
            if (tempA.GetBaseInfo().GetCost(0) < tempB.GetBaseInfo().GetCost(0))
            {
                return 1;
            }
            else if (tempA.GetBaseInfo().GetCost(0) > tempB.GetBaseInfo().GetCost(0))
            {
                return -1;
            }
        }

        return 0;
    }
}

public class sortAllBuildingValuableAscendingHelper : IComparer<CBlock>
{
    /// <summary>
    /// Neither argument is null-checked.
    /// </summary>
    public int Compare(CBlock a, CBlock b)
    {
        var val1 = a.GetAllBuildingCost();
        var val2 = b.GetAllBuildingCost();
        return val1.CompareTo(val2);
    }
}

public class sortAllBuildingValuableDescendingHelper : IComparer<CBlock>
{
    public int Compare(CBlock a, CBlock b)
    {
        var val1 = a.GetAllBuildingCost();
        var val2 = b.GetAllBuildingCost();

        if (val1 < val2)
        {
            return 1;
        }
        else if (val1 > val2)
        {
            return -1;
        }

        return 0;
    }
}

public class sortPlayerAssetAscendingHelper : IComparer<CPlayer>
{
    public int Compare(CPlayer a, CPlayer b)
    {
        var val1 = a.TotalAssets;
        var val2 = b.TotalAssets;
        return val1.CompareTo(val2);
    }
}

public class sortPlayerAssetDescendingHelper : IComparer<CPlayer>
{
    public int Compare(CPlayer a, CPlayer b)
    {
        var val1 = a.TotalAssets;
        var val2 = b.TotalAssets;
        if (val1 < val2)
        {
            return 1;
        }
        else if (val1 > val2)
        {
            return -1;
        }

        return 0;
    }
}
public class sortPlayerMoneyAscendingHelper : IComparer<CPlayer>
{
    public int Compare(CPlayer a, CPlayer b)
    {
        var val1 = a.CurrentMoney;
        var val2 = b.CurrentMoney;
        return val1.CompareTo(val2);
    }
}

public class sortPlayerMoneyDescendingHelper : IComparer<CPlayer>
{
    public int Compare(CPlayer a, CPlayer b)
    {
        var val1 = a.CurrentMoney;
        var val2 = b.CurrentMoney;
        if (val1 < val2)
        {
            return 1;
        }
        else if (val1 > val2)
        {
            return -1;
        }

        return 0;
    }
}
public class sortPlayerLandOwnedAscendingHelper : IComparer<CPlayer>
{
    /// <summary>
    /// Queries LandMGR on every comparison, and a null land list counts as 0.
    /// </summary>
    public int Compare(CPlayer a, CPlayer b)
    {
        var lands1 = LandMGR.Instance.GetLandsByPlayer(a);
        var lands2 = LandMGR.Instance.GetLandsByPlayer(b);
        var val1 = lands1 == null ? 0 : lands1.Count;
        var val2 = lands2 == null ? 0 : lands2.Count;
        return val1.CompareTo(val2);
    }
}

public class sortPlayerLandOwnedDescendingHelper : IComparer<CPlayer>
{
    public int Compare(CPlayer a, CPlayer b)
    {
        var lands1 = LandMGR.Instance.GetLandsByPlayer(a);
        var lands2 = LandMGR.Instance.GetLandsByPlayer(b);
        var val1 = lands1 == null ? 0 : lands1.Count;
        var val2 = lands2 == null ? 0 : lands2.Count;
        // Arguments are swapped so the player with more land sorts first.
        return val2.CompareTo(val1);
    }
}

/// <summary>
/// 스킬 영웅 정렬 관련 계산 헬퍼
/// </summary>
public class sortHeroSkillAssendingHelper : IComparer<CharHero>
{
    #region IComparer 멤버
    /// <summary>
    /// Heroes with a larger Used value sort first. Two heroes that both have Used above 0 go by
    /// first deck number, then higher stars, then lower HeroIdx. When Used is equal and not above
    /// 0, empty slots with a negative HeroIdx come first, then the same stars and index order.
    /// </summary>
    public int Compare(CharHero a, CharHero b)
    {
        // The stars lookup only runs for a valid HeroIdx; a negative index counts as 0 stars.
        int starsA = a.HeroIdx > -1 ? TableMGR.Instance.GetCharHeroInfoByIdx(a.HeroIdx).Stars : 0;
        int starsB = b.HeroIdx > -1 ? TableMGR.Instance.GetCharHeroInfoByIdx(b.HeroIdx).Stars : 0;

        if (a.Used > 0 && b.Used > 0)
        {
            // 둘다 덱이 장착되어 있다면 가장 먼저 덱 번호순, 스타등급순, 아이디순정렬
            if (a.Decks[0] < b.Decks[0])
            {
                return -1;
            }
            else if (a.Decks[0] > b.Decks[0])
            {
                return 1;
            }
            else
            {
                // Higher stars sort first. Stars of 5 against 3 in the same deck return -1.
                if (starsA < starsB)
                {
                    return 1;
                }
                else if (starsA > starsB)
                {
                    return -1;
                }
                else
                {
                    if (a.HeroIdx < b.HeroIdx)
                    {
                        return -1;
                    }
                    else if (a.HeroIdx > b.HeroIdx)
                    {
                        return 1;
                    }
                }
            }
        }
        else
        {
            if (a.Used < b.Used)
            {
                return 1;
            }
            else if (a.Used > b.Used)
            {
                return -1;
            }
            else
            {
                // 둘 다 덱이 미장착 상태일때 
                if (a.HeroIdx < 0)
                {
                    return b.HeroIdx < 0 ? 0 : -1;
                }
                if (b.HeroIdx < 0)
                {
                    return 1;
                }
                // 스타등급순, 아이디순 정렬
                if (starsA < starsB)
                {
                    return 1;
                }
                else if (starsA > starsB)
                {
                    return -1;
                }
                else
                {
                    if (a.HeroIdx < b.HeroIdx)
                    {
                        return -1;
                    }
                    else if (a.HeroIdx > b.HeroIdx)
                    {
                        return 1;
                    }
                }
            }
        }
        return 0;
    }
    #endregion
}

// mail list 정렬 method
public class sortMailListHelper : IComparer<UserMail>
{
    /// <summary>
    /// Mail that closes later sorts after mail that closes earlier. For CloseTime 100 against 50,
    /// the difference 50 is positive, giving 1. The subtractions run unchecked, so values far
    /// enough apart overflow the int range and flip the sign.
    /// </summary>
    public int Compare(UserMail a, UserMail b)
    {
        int result = 0;

        // expired day순, expired day가 같으면 idx순 정렬
        result = a.CloseTime - b.CloseTime;
        if (0 < result)
        {
            return 1;
        }
        else
        {
            if (0 == result)
            {
                int subResult = 0;
                subResult = a.UserMailIdx - b.UserMailIdx;
                if (0 > subResult)
                {
                    return -1;
                }
                else if (0 < subResult)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            return -1;
        }
    }
}
