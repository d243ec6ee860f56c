/*
 * Confirmation popup for refreshing adventure quests. OnCreate fills the fixed labels from the
 * string table and turns UI input back on. init supplies the remaining-time text and the confirm
 * callback. Confirming runs that callback, then the popup removes itself through the view
 * controller manager.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public class UI_RefreashQuest : ViewController
{
	public List<UILabel> FixedLabelList;
	public UILabel LeftTimeLabel;
	public UnityAction ConfirmMethod;

	public override void OnCreate(string assetName)
	{
		base.OnCreate(assetName);

		// 컨텐츠 교체 이후 추가된 STRING_DB
		FixedLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);	// 확인
		FixedLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 221);    // 모험 퀘스트 갱신 쿨타임
		FixedLabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 14);    // 취소
		FixedLabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 13);    // 확인



		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}
	/// <summary>
	/// Call after creation. A null action is allowed and only skips the callback on confirm.
	/// </summary>
	public void init(string leftTimeStr, UnityAction unityAction)
	{
		ConfirmMethod = unityAction;
		LeftTimeLabel.text = leftTimeStr;
	}

	public void OnClickConfirm()
	{
		if (ConfirmMethod != null)
		{
			ConfirmMethod();
		}
		BackButton();
	}


	protected override void BackButton()
	{
		if (AllowBackKey == false)
		{
			return;
		}

		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
	}
}
