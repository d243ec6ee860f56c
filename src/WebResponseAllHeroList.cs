/*
 * Applies a server hero response to the account's hero inventory, HeroSkillInven. Set parses the
 * JSON and hands the hero lists to three helpers in a fixed order. Current rebuilds the whole
 * inventory, Delete removes heroes by user index, and Update replaces or adds single heroes.
 * Update also sets the HeroSkillUp flag when a hero holds enough pieces for its next star. Current
 * and Update both report the inventory's top grade to analytics afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public static class WebResponseAllHeroList
{
	/// <summary>
	/// Each list is handled only when present and non-empty. The order matters: Current empties the
	/// inventory, so running it after Delete or Update would wipe their changes.
	/// </summary>
	public static void Set(WebResponse.ResponseData source)
	{
		ResponseUserHero userhero = JsonUtility.FromJson<ResponseUserHero>(source.Value.ToString());

		if (userhero == null)
			return;

		if (userhero.heros == null)
			return;

        if (userhero.heros.current != null && userhero.heros.current.Count > 0)
		{
            Current(userhero.heros);
        }

		if (userhero.heros.deleted != null && userhero.heros.deleted.Count > 0)
		{
            Delete(userhero.heros);
        }

        if (userhero.heros.updated != null && userhero.heros.updated.Count > 0)
        {
            Update(userhero.heros);
        }
    }

	static void Current(ResponseUserHero.HeroData heroes)
    {
        // Repeats Set's checks, so the helper does nothing for a missing or empty list.
        if (heroes == null)
            return;

        if (heroes.current == null)
            return;

        if (heroes.current.Count <= 0)
            return;

        // Empties the inventory first, so heroes absent from current are dropped rather than kept.
        SingletonGO<UserAccount>.Instance.HeroSkillInven.RemoveAllBySlot();

        for (int i = 0; i < heroes.current.Count; i++)
        {
            CharHero item = heroes.current[i];
            // For a HeroIdx of -1 or lower, the table row comes from ResIdx at star 1 instead;
            // either way info supplies the HeroIdx used in the check below.
            CCharHeroInfo info = (item.HeroIdx > -1) ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(item.HeroIdx, true) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(item.ResIdx, 1, true);
            // Only heroes whose resolved HeroIdx is found by the lookup with false as its second
            // argument are added; the rest are left out of the rebuilt inventory.
            if (SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(info.HeroIdx, false) != null)
            {
                SingletonGO<UserAccount>.Instance.HeroSkillInven.Add(item);
            }
        }
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyHeroMaxGrade(SingletonGO<UserAccount>.Instance.HeroSkillInven.GetMaximumGrade());
    }

	static void Delete(ResponseUserHero.HeroData heroes)
    {
        if (heroes == null)
            return;

        if (heroes.deleted == null)
            return;

        if (heroes.deleted.Count <= 0)
            return;

        for (var i = 0; i < heroes.deleted.Count; i++)
        {
            var index = heroes.deleted[i];

            // Finds the slot by the per-account index, not the table index, and passes it to
            // Remove.
            var slot = SingletonGO<UserAccount>.Instance.HeroSkillInven.GetSlotByUserIndex(index);
            SingletonGO<UserAccount>.Instance.HeroSkillInven.Remove(slot);
        }
    }

	static void Update(ResponseUserHero.HeroData heroes)
    {
        if (heroes == null)
            return;

        if (heroes.updated == null)
            return;

        if (heroes.updated.Count <= 0)
            return;

        for (int i = 0; i < heroes.updated.Count; i++)
        {
            CharHero item = heroes.updated[i];
            List<CharHero> slot = SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot;
            // Matches on UserHeroIdx, so a known hero is replaced in place and keeps its position
            // in Slot.
            int idx = slot.FindIndex(v => v.UserHeroIdx == item.UserHeroIdx);
            if (idx != -1)
            {
                if (item.HeroIdx > -1)
                {
                    CCharHeroInfo info = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(item.HeroIdx, true);
                    // Only below 5 stars is the Stars + 1 row fetched. For example, Stars 3 with a
                    // 4-star row needing 20 pieces and PieceCnt 25 gives 20 <= 25, so HeroSkillUp
                    // becomes 1.
                    if (info.Stars < 5)
                    {
                        CCharHeroInfo bInfo = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(item.ResIdx, info.Stars + 1, true);
                        if (bInfo.UpgradeReqPiece <= item.PieceCnt)
                        {
                            // Only ever set to 1 here; nothing in this file clears it.
                            SingletonGO<UserAccount>.Instance.HeroSkillUp = 1;
                        }
                    }
                }
                // RemoveAt followed by Insert at the same idx swaps the entry without changing the
                // list order.
                SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot.RemoveAt(idx);
                SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot.Insert(idx, item);
            }
            else
            {
                if (item.HeroIdx > -1)
                {
                    CCharHeroInfo info = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(item.HeroIdx, true);
                    if (info.Stars < 5)
                    {
                        CCharHeroInfo bInfo = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(item.ResIdx, info.Stars + 1, true);
                        if (bInfo.UpgradeReqPiece <= item.PieceCnt)
                        {
                            SingletonGO<UserAccount>.Instance.HeroSkillUp = 1;
                        }
                    }
                } else
                {
                    // With no HeroIdx, the one-star row for ResIdx gives the number of pieces to
                    // compare.
                    CCharHeroInfo info = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(item.ResIdx, 1, true);
                    if (info.UpgradeReqPiece <= item.PieceCnt)
                    {
                        SingletonGO<UserAccount>.Instance.HeroSkillUp = 1;
                    }
                }
                // A hero not found by its user index is matched by ResIdx instead, and the slot is
                // still replaced in place; a hero matched by neither is added.
                idx = slot.FindIndex(v => v.ResIdx == item.ResIdx);
                if (idx != -1)
                {
                    SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot.RemoveAt(idx);
                    SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot.Insert(idx, item);
                }
                else
                {
                    SingletonGO<UserAccount>.Instance.HeroSkillInven.Add(item);
                }
            }
        }
        // Reported once after all updates, not once per hero.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyHeroMaxGrade(SingletonGO<UserAccount>.Instance.HeroSkillInven.GetMaximumGrade());
    }
}
