/*
 * Shows season rewards in a recycled scroll list whose rows are filled on demand from the list
 * passed to InitInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UIPopupSeasonReward : ViewController
{
	public UIRecycleListScroll RecycleListScroll;

	public void InitInfo(List<CSeasonRewardDataInfo> seasonRewardDataInfoList)
	{
		UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate(UIItemDisplayInfo go, int seq)
		{
			go.Index = seq;
			UISeasonRewardItemInfo uISeasonRewardItemInfo = go as UISeasonRewardItemInfo;
			// Each row is cast to UISeasonRewardItemInfo and given the entry at its own index;
			// Init receives this list's Count, so seq indexes this same list.
			uISeasonRewardItemInfo.SetItemDisplay(seasonRewardDataInfoList[seq], seq);
		};
		this.RecycleListScroll.onInitializeItem = onInitializeItem;
		this.RecycleListScroll.Init(seasonRewardDataInfoList.Count, true);
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	protected override void BackButton()
	{
		if (AllowBackKey)
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}
	}
}
