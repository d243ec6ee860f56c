/*
 * Shows one card slot by card id and forwards press, click and release to the callbacks given to
 * Init.
 */
using System;
using UnityEngine;

public class ItemUI_GoldKey : MonoBehaviour 
{
    public GameObject rootObj;
	public UISprite cardImg;
	public UILabel cardName;
    /// <summary>
    /// Starts at -1, so a first Init with -1 changes nothing on screen.
    /// </summary>
    public int cardId = -1;
    System.Action<ItemUI_GoldKey> onPressCallback;
    System.Action<ItemUI_GoldKey> onClickCallback;
    System.Action<ItemUI_GoldKey> onReleaseCallback;

    public void Init(int cardId, System.Action<ItemUI_GoldKey> onPressCallback = null, System.Action<ItemUI_GoldKey> onClickCallback = null, System.Action<ItemUI_GoldKey> onReleaseCallback = null)
    {
        this.onPressCallback = onPressCallback;
        this.onClickCallback = onClickCallback;
        this.onReleaseCallback = onReleaseCallback;

        // Callbacks are always replaced, but the card is redrawn only when the id changes.
        if (this.cardId != cardId)
        {
            this.cardId = cardId;
            // Ids above zero load the card from CardMGR's deck. Zero or below clears the text and
            // sprite and hides rootObj.
            if (cardId > 0)
            {
                CCardBase cardData = SingletonGO<CardMGR>.Instance.GetCardFromDeck(cardId);
                cardName.text = cardData.GetName();
                cardImg.spriteName = cardData.GetSpriteIconName();
            }
            else
            {
                cardName.text = string.Empty;
                cardImg.spriteName = string.Empty;
            }
            rootObj.SetActive(cardId > 0);
        }
    }

    public void OnPressItem()
    {
        if (onPressCallback != null)
        {
            onPressCallback(this);
        }
    }

    public void OnClickItem()
    {
        if (onClickCallback != null)
        {
            onClickCallback(this);
        }
    }

    public void OnReleaseItem()
    {
        if (onReleaseCallback != null)
        {
            onReleaseCallback(this);
        }
    }
}
