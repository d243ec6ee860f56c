/*
 * A popup asking whether to replace an owned deck card with the offered card. Init blocks all UI
 * input until OnCompleteOpenTween runs. Either button shrinks the popup over 0.2 s, then sends the
 * chosen card id and recycles the object. isSelectDone keeps a second press from sending twice,
 * and auto play always keeps the owned card.
 */
using DG.Tweening;
using UnityEngine;

public class GameUI_SelectPassCard : GameUIPopupWithAuto
{
	public Transform tweenTgt;

	public UISprite cardImg;

	public UILabel infoTxt;

	public UILabel btnOk;

	public UILabel btnCancel;

	private int popupCardId;

	private int ownedCardId;

	private bool isSelectDone;

	public bool  IsSelectDone => isSelectDone;

	public void Init(CCardBase cardInfo, int cardId, int haveCardId)
	{
		UICamera.ignoreAllEvents = true;
		isSelectDone = false;
		popupCardId = cardId;
		ownedCardId = haveCardId;
		tweenTgt.SetLocalScale(Vector3.one);
		CCardBase cardFromDeck = SingletonGO<CardMGR>.Instance.GetCardFromDeck(haveCardId);
		// For this one popup card id the two name colours trade places.
		bool swapColors = cardId == 10006;
		string popupCardColor = ((!swapColors) ? "[15B0D6FF]" : "[E2B52CFF]");
		string ownedCardColor = ((!swapColors) ? "[E2B52CFF]" : "[15B0D6FF]");
		string popupCardName = popupCardColor + cardInfo.GetName();
		string ownedCardName = ownedCardColor + cardFromDeck.GetName();
		cardImg.spriteName = cardInfo.GetSpriteIconName();
		infoTxt.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 168), ownedCardName, popupCardName);
		btnOk.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 169);
		btnCancel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 170);
	}

	public void OnCompleteOpenTween()
	{
		UICamera.ignoreAllEvents = false;
	}

	protected override void OnPlayAuto()
	{
		// Auto play takes the same path as the keep button.
		OnClickDrop();
	}

	public void OnClickChange()
	{
		if (isSelectDone) return;
		Tween tween = tweenTgt.DOScale(0f, 0.2f).SetEase(Ease.Linear);
		isSelectDone = true;
		tween.OnComplete(delegate
		{
			// Sending the offered card's id means it replaces the owned one.
			PacketSend.SelectGoldkeyInfo(popupCardId);
			InGamePoolManager.Recycle(base.gameObject);
		});
	}

	public void OnClickDrop()
	{
		if (isSelectDone) return;
		Tween tween = tweenTgt.DOScale(0f, 0.2f).SetEase(Ease.Linear);
		isSelectDone = true;
		tween.OnComplete(delegate
		{
			// Sending the owned card's id keeps it.
			PacketSend.SelectGoldkeyInfo(ownedCardId);
			InGamePoolManager.Recycle(base.gameObject);
		});
	}
}
