/*
 * Shows a popup for selling some quantity of one adventure inventory item, which the opener passes
 * in through the Intent key "data_adventureItem". CreateContents fills the fixed labels.
 * SetItemInfo then reads the item's table rows for its name, sell price, currency icon, grade
 * frames and icon texture. The chosen quantity lives in m_SellCnt, which the plus and minus
 * buttons or the slider (through SetSellCnt) change, and every path rewrites the quantity and
 * total price labels. OnClickSellButton sends the sale, ResponseItemSell writes the result into
 * the shared item object, and DestroyContents hands that object back to the opener.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static dalmeTra.BlueMarbleM.Client.Global;

public class LobbyUI_AdventureItem_Sell : ViewController
{
	/// <summary>
	/// Table id passed to StrMGR.GetString with a string index for every fixed text in this popup.
	/// </summary>
	private const int                       LOBBY_STR_TABLE = 15;                       /// 로비 문자열 테이블

	public UILabel                          m_ItemInfoLabel;                            /// 아이템이름 
	public UILabel                          m_ItemCntLabel;                             /// 보유 수량
	public UILabel                          m_ItemSellCntLabel;                         /// 판매 수량
    public UILabel                          m_ItemSellGoldLabel;                        /// 판매 가격
    public UISprite                         m_ItemCurrencyIcon;                         /// 판매하는 재화 종류
	public UITexture                        m_ItemIcon;                                 /// 아이템 이미지 텍스쳐
	public UISlider                         m_SellSlider;                               /// 개수 슬라이더
	public GameObject						m_EffectCoin;                               /// 동전 이펙트
    public Collider                         OkBtnCol;                                   /// 확인 버튼
    public Collider                         CancelBtnCol;                               /// 취소 버튼

    public List<UILabel>                    m_UiLabelList = new List<UILabel>();        /// 하드코딩되는 Label 리스트
    public List<UISprite>                   ItemInfoSprite = new List<UISprite>();      /// 아이템 등급에 따른 스프라이트 처리

    /// <summary>
    /// The item object received from the opener; ResponseItemSell writes the remaining count into
    /// it and DestroyContents returns this same object, so the opener sees the new count.
    /// </summary>
    private CUserAdventureInventory         m_Data_Item;
	private int								m_ItemCnt;                                  /// 보유 수량
	private int								m_GoldCnt;                                  /// 판매 가격
	/// <summary>
	/// Starts at 0; CreateContents calls OnClickPlus once, which clamps 0+1 to 1, so the popup
	/// opens with one item selected.
	/// </summary>
	private int								m_SellCnt;                                  /// 판매 수량

	/// <summary>
	/// Set by the plus and minus buttons so that the next SetSellCnt call skips recomputing the
	/// count from the slider.
	/// </summary>
	private bool              m_IsButtonClick;                                        /// 버튼 클릭 여부

	#region Initialize, Update
	void Start ()
	{
		// Puts the lobby top menu two depth steps below this popup's panel.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	public override void CreateContents()
	{
		m_UiLabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 26);
		m_UiLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 14);
		m_UiLabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 130);
		m_UiLabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 131);

		// Without an intent no item is loaded, and only the quantity and price labels are filled
		// from the current field values.
		if(Intent != null)
		{
			if (Intent.ContainsKey("data_adventureItem"))
			{
				CUserAdventureInventory Obj = (CUserAdventureInventory)Intent["data_adventureItem"];
				if (Obj != null)
				{
					m_Data_Item = Obj;
					SetItemInfo();
				}
			}
		}
		else
		{
			m_ItemSellCntLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 135), m_SellCnt.ToString());
			m_ItemSellGoldLabel.text = ComUtils.GetComma(m_SellCnt * m_GoldCnt);
		}
        // The intent is cleared once read, so it is not applied a second time.
        Intent = null;
        AllowBackKey = true;
		// Plus is called only when an item was received because it reads m_Data_Item.ItemCnt; it
		// moves the count from 0 to 1 and sets the slider to 1/ItemCnt.
		if (m_Data_Item != null)
			OnClickPlus();
	}

	public override void DestroyContents()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		// The item is returned under "return_sell_iteminfo" whether or not a sale took place.
		dic.Add("return_sell_iteminfo", m_Data_Item);
		IntentReturn = dic;
	}

	private void SetItemInfo()
	{
        int ItemIdx = m_Data_Item.ItemIdx;

		CAdventureItemInfo ItemInfo = TableMGR.Instance.GetAdventureItemInfoByIdx(ItemIdx, true);
		CResAdventureItemInfo ResItermInfo = TableMGR.Instance.GetResAdventureItemInfoByResIdx(ItemIdx);

		CResItemInfo CurrencyInfo = TableMGR.Instance.GetResItemInfoByResIdx(ItemInfo.SellGoodsType);

		m_ItemCnt = m_Data_Item.ItemCnt;
		m_GoldCnt = ItemInfo.SellPrice;
		m_ItemCurrencyIcon.spriteName = CurrencyInfo.IconSpriteName;
		// Slot 3, the star sprite, is hidden here, and only the type 301 branch below turns it
		// back on.
		ItemInfoSprite[3].gameObject.SetActive(false);

		if (ItemInfo != null)
		{
			m_ItemInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(ItemInfo.NameStrIdx);
			m_ItemCntLabel.text = "X" + m_ItemCnt.ToString();
			m_ItemSellCntLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 135), "1");
			m_ItemSellGoldLabel.text = ComUtils.GetComma(m_GoldCnt);
		}

        // Types 101 and 201 build background, frame and grade badge names from the lowercased
        // grade string. Type 301 hides the badge slot and shows a star sprite named by the numeric
        // grade, over the generic item background and frame. Any other type leaves the sprites
        // unchanged.
        switch (m_Data_Item.ItemType)
        {
            case 101:
                ItemInfoSprite[0].spriteName = "img_character_bg_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                ItemInfoSprite[1].spriteName = "img_character_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                ItemInfoSprite[2].spriteName = "grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                break;
            case 201:
                ItemInfoSprite[2].spriteName = "oopart_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                ItemInfoSprite[0].spriteName = "img_ooparts_back_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                ItemInfoSprite[1].spriteName = "img_ooparts_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(ItemInfo.Grade).ToLower();
                break;
            case 301:
                ItemInfoSprite[2].gameObject.SetActive(false);
                ItemInfoSprite[3].spriteName = "img_hero_star_" + ItemInfo.Grade.ToString();
                ItemInfoSprite[3].gameObject.SetActive(true);
                ItemInfoSprite[0].spriteName = "img_item_bg";
                ItemInfoSprite[1].spriteName = "img_item_frame";
                break;
        }

        m_ItemIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(ResItermInfo.IconSpriteName);
	}

	#endregion

    #region Event
    protected override void BackButton()
    {
		OnClickCancelButton();
    }

	/// <summary>
	/// 취소 버튼 클릭 시
	/// </summary>
	public void OnClickCancelButton()
	{
		ViewControllerMGR.Instance.RemoveViewController(this, true);
	}

	/// <summary>
	/// 확인 버튼 클릭 시
	/// </summary>
	public void OnClickSellButton()
	{
		//콜백으로 서버갔다 오기
		OkBtnCol.enabled = false;
		// The OK collider is disabled before the request so repeated taps cannot send a second
		// sale; the response turns it back on only on failure.
		WebRequest.ItemSell(m_Data_Item.InvenIdx, m_SellCnt, ResponseItemSell);
	}

	/// <summary>
	/// 아이템 팔기 응답
	/// </summary>
	/// <param name="response"></param>
	private void ResponseItemSell(WebResponse.ResponseData response)
	{
		if (response.Success == true)
		{
			// The new count comes from the count read when the popup opened; for example, 10 held
			// and 4 sold leaves 6.
			int remainCnt = m_ItemCnt - m_SellCnt;
			m_Data_Item.ItemCnt = remainCnt;
            m_ItemCntLabel.text = "X" + remainCnt.ToString();
            LobbySceneController.Instance.performanceAddGold(m_EffectCoin.transform);
			ViewControllerMGR.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 134), 0, ToastType.toast_default, 1f);

            // Closing is delayed so the coin effect and the toast stay visible.
            StartCoroutine(DelayClose());
        }
        else
        {
            OkBtnCol.enabled = true;
        }
    }

    IEnumerator DelayClose()
    {
        // Both buttons stay disabled during the one-second wait, so neither can act on a popup
        // that is closing.
        OkBtnCol.enabled = false;
        CancelBtnCol.enabled = false;
        yield return new WaitForSeconds(1f);
        OnClickCancelButton();
    }

    /// <summary>
    /// 수량 지정 버튼 (-)
    /// </summary>
    public void OnClickMinus()
	{
		float eleCntValue = m_SellSlider.value;
		// Does nothing when the slider is already at 0. The clamp keeps the count at 1 or more:
		// with 5 held and 3 selected, the count becomes 2, the slider 0.4 and the price twice the
		// unit price.
		if (eleCntValue > 0)
		{
			m_IsButtonClick = true;
			m_SellCnt = Mathf.Clamp(m_SellCnt - 1, 1, m_Data_Item.ItemCnt);
			m_SellSlider.value = (float)m_SellCnt / m_ItemCnt;
			m_ItemSellCntLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 135), m_SellCnt.ToString());
			m_ItemSellGoldLabel.text = ComUtils.GetComma(m_SellCnt * m_GoldCnt);
		}
	}

	/// <summary>
	/// 수량 지정 버튼 (+)
	/// </summary>
	public void OnClickPlus()
	{
		float eleCntValue = m_SellSlider.value;
		// Does nothing when the slider is already full. The clamp caps the count at the held
		// count, so with 5 held and 5 selected it stays 5.
		if (eleCntValue < 1f)
		{
			m_IsButtonClick = true;
			m_SellCnt = Mathf.Clamp(m_SellCnt + 1, 1, m_Data_Item.ItemCnt);
			m_SellSlider.value = (float)m_SellCnt / m_ItemCnt;
			m_ItemSellCntLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 135), m_SellCnt.ToString());
			m_ItemSellGoldLabel.text = ComUtils.GetComma(m_SellCnt * m_GoldCnt);
		}
	}

	/// <summary>
	/// UX슬라이더 비율 값 받기
	/// </summary>
	public void SetSellCnt()
	{
		//값 가져오기
		if (!m_IsButtonClick)
		{
			// The count is the slider fraction times the held count, truncated toward zero: 0.5
			// with 3 held gives 1. A slider at 0 gives 0, a value the buttons' clamp never
			// produces.
			m_SellCnt = (int)(m_SellSlider.value * m_ItemCnt);
			m_ItemSellCntLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(LOBBY_STR_TABLE, 135), m_SellCnt.ToString());
			m_ItemSellGoldLabel.text = ComUtils.GetComma(m_SellCnt * m_GoldCnt);
		}
		else
		{
			// The call that follows a button press only clears the flag, so the exact count the
			// button set is not replaced by the slider product.
			m_IsButtonClick = false;
		}
	}

	#endregion

}
