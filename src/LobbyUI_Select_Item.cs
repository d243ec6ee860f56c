/*
 * Lets the user pick one item from a select-box mail and claim it. init fills the recycled rows,
 * and each row calls back into SelectItem when it is tapped. SelectItem turns on the take button,
 * moves the highlight to the chosen background and stores the index. OnClickTakeSelectItem sends
 * the mail-receive request with that index and blocks input. ResponseMailReceive then closes the
 * view and passes the response to the caller's delegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class LobbyUI_Select_Item : ViewController
{
	public UIRecycleListScroll RecycleListScroll;

	public UISprite TakeButtonSprite;
	public BoxCollider TakeButtonCollider;
	public UILabel TakeButtonLabel;

	private int SelectIdx;
	private int SelectItemType;
	private int UserMailIdx;

	private Color SelectColor = new Color32(75, 188, 226, 150);
	private Color DeSelectColor = new Color32(0, 0, 0, 150);

	/// <summary>
	/// This holds the last highlighted row background. The first SelectItem call dims this initial
	/// placeholder instead of a real row.
	/// </summary>
	private UISprite PreSelectedSprite = new UISprite();

	private UnityEngine.Events.UnityAction<WebResponse.ResponseData> MailReceive;

	public void init(List<WebResponseSelectBoxList.SelectItemData> selectItemList, int usermailidx,
		UnityEngine.Events.UnityAction<WebResponse.ResponseData> mailResponseDlegate)
	{
		UserMailIdx = usermailidx;
		AllowBackKey = true;
		UICamera.ignoreAllEvents = false;
		MailReceive = mailResponseDlegate;

		// More than four entries are left-aligned so they can scroll; four or fewer, for example
		// three, are centered.
		RecycleListScroll.m_ScrollView.contentPivot = selectItemList.Count > 4 ? UIWidget.Pivot.Left : UIWidget.Pivot.Center;

		RecycleListScroll.onInitializeItem =
		delegate (UIItemDisplayInfo go, int seq)
		{
			var displayInfo = go as UISelectItemDisplayInfo;
			displayInfo.Index = seq;
			displayInfo.SetDisplay(selectItemList[seq], SelectItem);
		};
		RecycleListScroll.Init(selectItemList.Count, true);
	}

	private void SelectItem(int selectIdx, int selectItemType, UISprite selectBG)
	{
		// The take button is set to its active look and made clickable only once, the first time
		// its label is not yet white.
		if (TakeButtonLabel.color != Color.white)
		{
			TakeButtonSprite.spriteName = "btn_basic_blue";
			TakeButtonLabel.color = Color.white;
			TakeButtonLabel.effectColor = new Color32(55, 102, 119, 255);
			TakeButtonCollider.enabled = true;
		}

		// The previous background is dimmed before the new one is highlighted, so tapping the same
		// row again leaves it highlighted.
		PreSelectedSprite.color = DeSelectColor;
		selectBG.color = SelectColor;
		PreSelectedSprite = selectBG;
		this.SelectIdx = selectIdx;
		this.SelectItemType = selectItemType;
	}

	public void OnClickTakeSelectItem()
	{
		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.MailReceive(UserMailIdx, ResponseMailReceive, SelectIdx);
	}
	private void ResponseMailReceive(WebResponse.ResponseData response)
	{
		AllowBackKey = true;
		UICamera.ignoreAllEvents = false;
		// BackButton runs after AllowBackKey is set back to true, so the view removes itself
		// before the caller's delegate gets the response.
		BackButton();
		MailReceive(response);
	}

	protected override void BackButton()
	{
		if (AllowBackKey)
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}
	}
}
