/*
 * Shows the season rank and the reward items in a fixed set of slots. When the view is destroyed,
 * it resets the account's IsAttend flag to 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_SeasonReward : ViewController
	{
		public UIGrid ItemGrid;
		public UILabel RankLabel;
		public List<UIItemDisplayListInfo> ItemDisplayListInfoList;

		public void InitSet(List<Item> items, int rank)
		{
			AllowBackKey = true;
			RankLabel.text = rank.ToString();

			// Slots are filled in order, and extra slots are hidden. For example, 5 slots with 3
			// items hides slots 3 and 4; items beyond the slot count are not shown.
			for (var i = 0; i < ItemDisplayListInfoList.Count; i++)
			{
				if (i < items.Count)
				{
					ItemDisplayListInfoList[i].SetItemDisplay(items[i].ItemIdx, items[i].ItemType, items[i].ItemCount);
				}
				else
				{
					ItemDisplayListInfoList[i].gameObject.SetActive(false);
				}
			}

			// The grid is repositioned after the extra slots are hidden.
			ItemGrid.Reposition();
		}

		public override void DestroyContents()
		{
			if (SingletonGO<UserAccount>.Instance.IsAttend != 0)
				SingletonGO<UserAccount>.Instance.IsAttend = 0;
		}

		protected override void BackButton()
		{
			if (AllowBackKey)
			{
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
			}
		}
	}
}
