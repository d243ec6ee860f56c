/*
 * Applies a server opart response to the opart inventory in the order current, updated, created,
 * deleted. A current list rebuilds the inventory while keeping NEW marks, updated swaps matching
 * entries in place, created appends new entries with NEW set, and deleted removes entries by user
 * index. OopartsNewAlert is raised when a NEW mark is kept or an item is created, and is never
 * lowered here. OopartsFull is reset on each pass and set when a created entry has UserOpartIdx
 * -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseOpartsInfo
{
    public static void Set(WebResponse.ResponseData source) // GET 호출 결과
    {
        ResponseUserOoparts data = JsonUtility.FromJson<ResponseUserOoparts>(source.Value.ToString());

        if (data.oparts.current != null && data.oparts.current.Count > 0)
        {
            // NEW 마크를 지키기 위해, 기존 데이터 중에 신규획득 상태일 경우 다른 리스트에 복사한다
            List<Oopart> old_new_get = new List<Oopart>();
            List<Oopart> old_data = new List<Oopart>();

            if (SingletonGO<UserAccount>.Instance.OopartsInven != null)
            {
                OopartsInventory inven = SingletonGO<UserAccount>.Instance.OopartsInven;
                old_data = inven.Slot;
                for (int o = 0; o < old_data.Count; o++)
                {
                    if (old_data[o].NewGet == 1)
                        old_new_get.Add(old_data[o]);
                }
            }

            SingletonGO<UserAccount>.Instance.OopartsInven.RemoveAllBySlot();
            for (int j = 0; j < data.oparts.current.Count; j++)
            {
                Oopart opart = data.oparts.current[j];
                // A match copies the old NEW mark onto the server's entry. For example, old opart
                // 12 with NewGet 1 makes incoming opart 12 NewGet 1 and raises the alert.
                for (int k = 0; k < old_new_get.Count; k++)
                {
                    if (opart.UserOpartIdx == old_new_get[k].UserOpartIdx)
                    {
                        opart.NewGet = 1;
                        SingletonGO<UserAccount>.Instance.OopartsNewAlert = true;
                        break;
                    }
                }

                SingletonGO<UserAccount>.Instance.OopartsInven.Add(opart);
            }
            // Reported after the rebuild; the updated and created steps each report the grade
            // again.
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyOpartsMaxGrade(SingletonGO<UserAccount>.Instance.OopartsInven.GetMaximumGrade());
        }

        if (data.oparts.updated != null && data.oparts.updated.Count > 0)
        {
            for (int i = 0; i < data.oparts.updated.Count; i++)
            {
                Oopart item = data.oparts.updated[i];
                List<Oopart> slot = SingletonGO<UserAccount>.Instance.OopartsInven.Slot;
                // Updated entries not found by UserOpartIdx are ignored rather than added.
                int idx = slot.FindIndex(v => v.UserOpartIdx == item.UserOpartIdx);
                if (idx != -1)
                {
                    SingletonGO<UserAccount>.Instance.OopartsInven.Slot.RemoveAt(idx);
                    SingletonGO<UserAccount>.Instance.OopartsInven.Slot.Insert(idx, item);
                }
            }
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyOpartsMaxGrade(SingletonGO<UserAccount>.Instance.OopartsInven.GetMaximumGrade());
        }

        // Reset before created is read, so the flag reflects only this response.
        SingletonGO<UserAccount>.Instance.OopartsFull = false;
        if (data.oparts.created != null && data.oparts.created.Count > 0)
        {
            for (int i = 0; i < data.oparts.created.Count; i++)
            {
                Oopart item = data.oparts.created[i];
                // An entry with UserOpartIdx -1 is not stored and sets OopartsFull instead.
                if (item.UserOpartIdx != -1)
                {
                    item.NewGet = 1;
                    SingletonGO<UserAccount>.Instance.OopartsInven.Add(item);
                    SingletonGO<UserAccount>.Instance.OopartsNewAlert = true;
                }
                else
                {
                    SingletonGO<UserAccount>.Instance.OopartsFull = true;
                }
            }
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyOpartsMaxGrade(SingletonGO<UserAccount>.Instance.OopartsInven.GetMaximumGrade());
        }

        //해체
        if (data.oparts.deleted != null && data.oparts.deleted.Count > 0)
        {
            // Deletion runs last, after the created entries are added.
            for (int i = 0; i < data.oparts.deleted.Count; i++)
            {
                int index = data.oparts.deleted[i];

                Oopart slot = SingletonGO<UserAccount>.Instance.OopartsInven.GetSlotByUserIndex(index);
                SingletonGO<UserAccount>.Instance.OopartsInven.Remove(slot);
            }
        }
    }
}
