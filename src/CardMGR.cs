/*
 * Builds a deck of gold-key cards from the table data and looks cards up by index. Initialize
 * resets both buff multipliers to 1.0 and appends one card per table row that
 * CCardBase.CreateByInfo accepts. GetCardFromDeck searches that list linearly. Reset leaves the
 * deck untouched.
 */
using System;
using System.Collections.Generic;
using UnityHelper;
using UnityEngine;

public class CardMGR : SingletonGO<CardMGR>{

    /// <summary>
    /// Filled only by Initialize, which appends without clearing. A second call adds a second copy
    /// of every card.
    /// </summary>
    private List<CCardBase> cardList = new List<CCardBase>();

    /// <summary>
    /// Both multipliers are reset to 1.0 by Initialize and are not read in this class.
    /// </summary>
    public float EarningBuffForGoldKeyCard { get; set; }
    public float SpendingBuffForGoldKeyCard { get; set; }

	public void Reset() { }

    public void Initialize()
    {
        this.EarningBuffForGoldKeyCard = 1.0f;
        this.SpendingBuffForGoldKeyCard = 1.0f;

        for(int i = 0; i < TableMGR.Instance.GoldKeyInfoData.Value.Count; ++i)
        {
            var cardInfo = TableMGR.Instance.GoldKeyInfoData.Value[i];
            var cardBase = CCardBase.CreateByInfo<CGoldKeyCard>(cardInfo);

            // Rows that cannot be turned into a card are left out of the deck.
            if (cardBase == null)
            {
                continue;
            }

            // Copies the display and sound fields from the table row onto the card's base info.
            cardBase.BaseInfo.Index = cardInfo.GoldkeyIdx;
            cardBase.BaseInfo.NameStrId = cardInfo.NameStrIdx;
            cardBase.BaseInfo.DescDetailStrId = cardInfo.DescDetailStrIdx;
            cardBase.BaseInfo.SoundIdx = cardInfo.SoundIdx;
            cardBase.BaseInfo.SpriteIconName = cardInfo.SpriteIconName;
            cardBase.BaseInfo.SpriteTitle = cardInfo.SpriteTitle;
            cardBase.BaseInfo.SpriteDetail = cardInfo.SpriteDetail;
            cardList.Add(cardBase);
        }
    }

    /// <summary>
    /// Returns the first card whose Index matches, skipping null entries, or null when none match.
    /// </summary>
    public CCardBase GetCardFromDeck(int index)
    {
        for (int i = 0; i < cardList.Count; ++i)
        {
            CCardBase card = cardList[i];
            if(card == null)
            {
                continue;
            }

            if(card.Index == index)
            {
                return card;
            }
        }
        return null;
    }
}
