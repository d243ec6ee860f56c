/*
 * Applies a server character response to the owned-character inventory in four steps. A current
 * list rebuilds the inventory while keeping NEW marks, deleted removes cards by user index,
 * updated replaces matching cards in place, and created adds new cards. CharFull is cleared on
 * each pass and set again when a created entry comes back with UserCharIdx -1. Analytics gets the
 * top grade after each step that changes cards.
 */
using UnityEngine;
using System.Collections.Generic;
public class WebResponseCharacterInfo
{
	/// <summary>
	/// 캐릭터 정보 해석하고 넘겨주기.
	/// </summary>
	public static void Set(WebResponse.ResponseData source) // GET 호출 결과
	{
		ResponseUserCharacter charData = JsonUtility.FromJson<ResponseUserCharacter>(source.Value.ToString());

		if (charData.chars.current != null && charData.chars.current.Count > 0)
		{
			List<UserCharCard> old_new_get = new List<UserCharCard>();
			// Cards flagged NewGet are gathered before RemoveAllBySlot so their flag can be copied
			// onto the server's fresh copies. For example, old card 7 with NewGet 1 makes incoming
			// card 7 NewGet 1 too.
			List<UserCharCard> old_data = new List<UserCharCard>();

			if (SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory != null)
			{
				OwnCharacterInven inven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
				old_data = inven.Slot;
				for (int o = 0; o < old_data.Count; o++)
				{
					if (old_data[o].NewGet == 1)
						old_new_get.Add(old_data[o]);
				}
			}

			SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.RemoveAllBySlot();

			for (int i = 0; i < charData.chars.current.Count; i++)
			{
				UserCharCard chara = charData.chars.current[i];
				for (int k = 0; k < old_new_get.Count; k++)
				{
					if (chara.UserCharIdx == old_new_get[k].UserCharIdx)
					{
						chara.NewGet = 1;
						break;
					}
				}

				SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Add(chara);
			}
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyCharMaxGrade(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetMaximumGrade());
		}

		// 해체
		if (charData.chars.deleted != null)
		{
			for (int i = 0; i < charData.chars.deleted.Count; i++)
			{
				int index = charData.chars.deleted[i];

				UserCharCard slot = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(index);
				SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Remove(slot);
			}
		}

		if (charData.chars.updated != null)
		{
			for (int i = 0; i < charData.chars.updated.Count; i++)
			{
				UserCharCard item = charData.chars.updated[i];
				// An updated card not found by UserCharIdx is ignored, not added.
				int idx = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.FindIndex(v => v.UserCharIdx == item.UserCharIdx);
				if (idx != -1)
				{
					SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.RemoveAt(idx);
					SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot.Insert(idx, item);
				}
			}
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyCharMaxGrade(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetMaximumGrade());
		}

		SingletonGO<UserAccount>.Instance.CharFull = false;
		if (charData.chars.created != null)
		{
			for (int i = 0; i < charData.chars.created.Count; i++)
			{
				UserCharCard item = charData.chars.created[i];
				// A UserCharIdx of -1 is not stored and sets CharFull instead.
				if (item.UserCharIdx != -1)
				{
					// Every stored created card gets the NEW mark.
					item.NewGet = 1;
					SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Add(item);
				}
				else
				{
					SingletonGO<UserAccount>.Instance.CharFull = true;
				}
			}
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyCharMaxGrade(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetMaximumGrade());
		}
	}
}
