/*
 * Fills a collaboration gacha shop panel from a list of products. SetDisplay binds product i to
 * button slot i and fills the shared header (gacha name, background texture, ribbon) from the
 * first product only. It then switches every slot between a three-across and a two-across layout,
 * depending on how many products there are. SetDisplay also stores the product list and the
 * callback that OnClickVoidMethod reads later, so it must run before any button click is routed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.BlueMarbleM.Client;

public class UICollaboShopDisplayInfo : UIItemDisplayInfo
{
    public UITexture				m_CollaboTextureBG;
    /// <summary>
    /// Button slots in display order. Slot i shows product i and should report i to
    /// OnClickVoidMethod. Slots beyond the product count are hidden, and products beyond the slot
    /// count are not shown.
    /// </summary>
    public List<ButtonInfo>			ButtonDisplayList;
    public UIGrid					ButtonGrid;
    public UILabel					m_CollaboLabel_GachaName;
    public UISprite					m_CollaboRibbonSprite;

    /// <summary>
    /// Set by SetDisplay. While it is null, clicks do nothing.
    /// </summary>
    private OnMethod<Product>		OnVoidMethod;
    private List<Product>			ProductList;

    /// <summary>
    /// Local positions for the name label and the price root. The Three pair is used when more than
    /// two products are shown, the Two pair otherwise.
    /// </summary>
    private readonly Vector3		ThreeNameLabelPos = new Vector3(0f, 18.6f, 0f);
    private readonly Vector3		TwoNameLabelPos = new Vector3(-80f, 0f, 0f);
    private readonly Vector3		ThreePriceRootPos = new Vector3(0f, -16f, 0f);
    private readonly Vector3		TwoPriceRootPos = new Vector3(58f, 0f, 0f);

    /// <summary>
    /// Marked Serializable so each slot's widgets can be assigned as a list element in the Unity
    /// inspector.
    /// </summary>
    [Serializable]
    public class ButtonInfo
    {
        public UISprite		BGSprite;
        public UISprite		PriceTypeSprite;
        public UILabel		ItemNameLabel;
        public UILabel		PriceLabel;
        public Transform	PriceRootTransform;
    }

    /// <summary>
    /// Runs once when the component starts. It fills the inherited level label by inserting "S"
    /// into localized string 935.
    /// </summary>
    private void Start()
    {
        ///S 타입 몇 개 주는지 출력해주기 위해서 하드코딩 ㅜㅜ 하지만 PackageTable에 명시되어있는 부분임
        levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 935), "S");
    }

    public void SetDisplay(List<Product> productlist, OnMethod<Product> onMethod)
    {
        OnVoidMethod = onMethod;

        int		count = 0;
        this.ProductList = productlist;

        for (int i = 0; i < ButtonDisplayList.Count; i++)
        {
            // Reset for every slot so the item count never carries over from the previous product.
            count = 0;

            if (i < productlist.Count)
            {
                ButtonDisplayList[i].BGSprite.gameObject.SetActive(true);

                // Both lookups use the product index. The shop item supplies the collaboration
                // index, and the resource shop info supplies the header art and ribbon grade.
                CShopItem		shopitem = SingletonGO<TableMGR>.Instance.ShopNormalData.FindFromProductIdx(productlist[i].ProductIdx);
                CResShopInfo	resshopinfo = SingletonGO<TableMGR>.Instance.ResourceShopInfoData.FindFromResourceIndex(productlist[i].ProductIdx);

                // Header content comes from the first product only. For a collaboration index
                // other than 1, 2 or 3, the gacha name label keeps whatever text it already had.
                if (i == 0)
                {
                    switch (shopitem.CollaboIdx)
                    {
                        case 1:
                            m_CollaboLabel_GachaName.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 560), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 557));
                            break;
                        case 2:
                            m_CollaboLabel_GachaName.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 561), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 557));
                            break;
                        case 3:
                            m_CollaboLabel_GachaName.text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 256), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 557));
                            break;
                    }

                    m_CollaboTextureBG.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resshopinfo.IconSpriteName);
                    m_CollaboRibbonSprite.spriteName = resshopinfo.ResultGrade;
                }

                // A use-item index of 100004 shows a price string from InAppPurchaseManager and
                // hides the currency icon. Any other value shows that item's icon next to
                // FinalItemCnt formatted by GetComma.
                if (productlist[i].UseItemIdx == 100004)
                {
                    ButtonDisplayList[i].PriceTypeSprite.gameObject.SetActive(false);
                    ButtonDisplayList[i].PriceLabel.text = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPriceString(productlist[i], false);
                }
                else
                {
                    CResItemInfo resiteminfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(productlist[i].UseItemIdx);
                    ButtonDisplayList[i].PriceTypeSprite.spriteName = resiteminfo.IconSpriteName;
                    ButtonDisplayList[i].PriceLabel.text = ComUtils.GetComma(productlist[i].FinalItemCnt);
                    ButtonDisplayList[i].PriceTypeSprite.gameObject.SetActive(true);
                }

                // Item type 91 takes ItemCnt as the count directly. Otherwise the count is the sum
                // of ItemCnt over every gacha package row for ItemIdx: rows of 5 and 10 give 15,
                // and no rows give 0.
                if (productlist[i].ItemType == 91)
                {
                    count = productlist[i].ItemCnt;
                }
                else
                {
                    List<CGachaPakageInfo> gachapackagedata = SingletonGO<TableMGR>.Instance.GachaPakageInfoData.FindFromItemIndex(productlist[i].ItemIdx);
                    for (int j = 0; j < gachapackagedata.Count; ++j) count += gachapackagedata[j].ItemCnt;
                }

                ButtonDisplayList[i].ItemNameLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 409), count);
            }
            else
            {
                ButtonDisplayList[i].BGSprite.gameObject.SetActive(false);
            }
        }

        // More than two products selects 180x80 buttons in 218-wide cells with a centred price.
        // Two or fewer use 270x66 buttons in 300-wide cells with the price right-aligned at x 52.
        // Every slot is resized, hidden ones included.
        if (productlist.Count > 2)
        {
            for (int i = 0; i < ButtonDisplayList.Count; i++)
            {
                ButtonDisplayList[i].BGSprite.width = 180;
                ButtonDisplayList[i].BGSprite.height = 80;
                // Called after the size change so the click area matches the new sprite size.
                ButtonDisplayList[i].BGSprite.ResizeCollider();
                
                ButtonDisplayList[i].PriceLabel.pivot = UIWidget.Pivot.Center;
                Transform		pricetrans = ButtonDisplayList[i].PriceLabel.transform;
                pricetrans.localPosition = new Vector3(0f, pricetrans.localPosition.y, pricetrans.localPosition.z);

                ButtonDisplayList[i].PriceRootTransform.localPosition = ThreePriceRootPos;
                ButtonDisplayList[i].ItemNameLabel.transform.localPosition = ThreeNameLabelPos;
            }

            ButtonGrid.cellWidth = 218;
        }
        else
        {
            for (int i = 0; i < ButtonDisplayList.Count; i++)
            {
                ButtonDisplayList[i].BGSprite.width = 270;
                ButtonDisplayList[i].BGSprite.height = 66;
                ButtonDisplayList[i].BGSprite.ResizeCollider();

                ButtonDisplayList[i].PriceLabel.pivot = UIWidget.Pivot.Right;
                Transform		pricetrans = ButtonDisplayList[i].PriceLabel.transform;
                pricetrans.localPosition = new Vector3(52f, pricetrans.localPosition.y, pricetrans.localPosition.z);

                ButtonDisplayList[i].PriceRootTransform.localPosition = TwoPriceRootPos;
                ButtonDisplayList[i].ItemNameLabel.transform.localPosition = TwoNameLabelPos;
            }

            ButtonGrid.cellWidth = 300;
        }

        // Re-lays the grid children using the new cell width. Without it the buttons keep their
        // previous spacing.
        ButtonGrid.Reposition();
    }

    /// <summary>
    /// idx is the slot index and addresses ProductList directly. The click is ignored while no
    /// callback is set.
    /// </summary>
    public void OnClickVoidMethod(int idx)
    {
        if (OnVoidMethod != null)
        {
            OnVoidMethod(ProductList[idx]);
        }
    }
}
