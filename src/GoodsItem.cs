/*
 * Holds one player's target transform and its money and troops transforms. Awake deactivates every
 * transform in both lists, so they start hidden; null or empty lists are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoodsItem : MonoBehaviour
{
    public Transform Target;
    public List<Transform> MoneyList;
    public List<Transform> TroopsList;

    void Awake()
    {
        if (MoneyList != null && MoneyList.Count > 0)
        {
            for (int i = 0; i < MoneyList.Count; i++)
            {
                MoneyList[i].gameObject.SetActive(false);
            }
        }

        if (TroopsList != null && TroopsList.Count > 0)
        {
            for (int i = 0; i < TroopsList.Count; i++)
            {
                TroopsList[i].gameObject.SetActive(false);
            }
        }
    }
}
