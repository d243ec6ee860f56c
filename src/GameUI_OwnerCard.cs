/*
 * Runs the popup that offers a land block for purchase. It shows each level's build price, the
 * discount, the amount to pay and the toll for the chosen level. Init binds the player and block,
 * resets the running totals and picks city or tour mode. SetRecvData then builds one
 * price-and-state record per level, copied from the server's buy list or worked out locally
 * through CanBuy, and locks or unlocks each slot from those states. UpdateBuildSelect runs at the
 * end of Init and after every OnClickBuild toggle, turning the per-slot check flags and
 * SelectLevel into totals and labels. OnClickBuyComplete or OnClickClose ends the popup, and
 * bSentToServer keeps a close from sending a second LandBuyAction packet after a purchase packet.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// The popup is recycled rather than destroyed, so its state lives in fields that Init resets. Init
/// must run before any click handler, because the handlers read m_Land, m_Player and m_ReciveData
/// without checking them.
/// </summary>
public sealed class GameUI_OwnerCard : GameUIPopupWithAuto
{
	/// <summary>
	/// Chosen in Init from the block type: NORMAL for city blocks, TOUR for tour blocks. A block of
	/// neither type leaves the value from the previous Init in place.
	/// </summary>
	private enum eBUYTYPE
	{
		NORMAL = 0,
		TOUR,
	};
	/// <summary>
	/// Values stored in strRecData.State. OK is the only 0, and each check in this class treats
	/// State greater than 0 as a locked slot, so any new lock reason must stay above 0.
	/// </summary>
	private enum eSTATE
    {
		OK = 0,
		ONEMOREVISIT,
		NOMONEY,
		ALREADYBUY,
		NOTYETBUYPRE,
    } 
    /// <summary>
    /// One purchasable level. Level is matched against each slot's UIUserData.m_Tag, Price and
    /// DcPrice feed the totals, and State holds an eSTATE value. List.Find returns a zeroed struct
    /// when no record matches a tag, which reads as an OK state with price 0.
    /// </summary>
    struct strRecData
    {
        public int Level;
        public long Price;
        public long DcPrice;
        public int State;
    }
    /// <summary>
    /// nTotalSalePrice is added to only in SetRecvData and reset only in Init, while
    /// UpdateBuildSelect keeps its discount in nTotalDcPrice, so the two discount totals are
    /// separate.
    /// </summary>
    private long nTotalSalePrice = 0;     // 할인
    private long nTotalBuyPrice = 0;     // 건설비
    private long nTotalTollPrice = 0; // 통행료
    private long nTotalDcPrice = 0; // 할인 가격

    /// <summary>
    /// When true, OnClickClose hands the popup to InGamePoolManager.Recycle; otherwise to
    /// GameObjectExtensions.Recycle.
    /// </summary>
    public bool UsePoolManager = false;
    private CBuildingPriceInfo buildingInfo = null;

    /// <summary>
    /// Set only in Init. It decides whether SetRecvData configures slots and whether
    /// UpdateBuildSelect reads per-slot checks or just the first record.
    /// </summary>
    private eBUYTYPE m_BuyType = eBUYTYPE.NORMAL;
    public GameObject BlockCity;
	public GameObject BlockTour;
	public UISprite Flag;
	public UILabel BlockName;

    /// <summary>
    /// Both are set in Init and read by later methods without a null check, so Init with a non-null
    /// block has to run first.
    /// </summary>
    public CBlock m_Land { get; set; }
    public CPlayer m_Player { get; set; }
    /// <summary>
    /// Level slots in display order. Index 0, 1 and 2 are labelled house, condominium and landmark.
    /// Each slot's UIUserData m_Tag holds the level used to find its record, and its "check" key
    /// holds whether it is selected.
    /// </summary>
    public List<GameObject> SelectGo = new List<GameObject>();
    public UITexture m_LandMarkIcon;

    public UILabel BuildPriceTitle;
    public UILabel BuildPrice;
    public UILabel BuildPriceDC;
    public UILabel TollPriceTitle;
    public UILabel TollPrice;
    public UIButton BuyBtn;
    public UISprite BuyGold;
    public UISprite BuySoldier;
    public UILabel BuyTitle;
    public UILabel BuyPrice;
    public UISprite TourIcon;
    public UILabel TourText;

    /// <summary>
    /// Reset by Init and set once a LandBuyAction packet has gone out, so OnClickClose sends its
    /// level-0 packet only when no purchase packet was sent.
    /// </summary>
    private bool bSentToServer;
    /// <summary>
    /// Highest level the purchase will build; it feeds the toll lookup and the buy request.
    /// SetRecvData seeds it, OnClickBuild changes it, and UpdateBuildSelect replaces it with the
    /// highest selected tag, or 0 when no slot qualifies.
    /// </summary>
    private int SelectLevel = 1;

    /// <summary>
    /// Optional per-slot components aligned by index with SelectGo. Where an entry exists, the slot
    /// is driven through its properties; otherwise through child objects found by name.
    /// </summary>
    [SerializeField]
    private List<PurchaseBuildingItem> buildingItems = new List<PurchaseBuildingItem>();

    // ========================================================================= //
    protected override void OnEnable()
    {
        base.OnEnable();

		// Plays on every enable, not once per Init.
		dalmeTra.BlueMarbleM.Client.SoundManager.Instance.PlaySound("IN_CITY_BUY_POP_APPEAR", SoundInfoData.SoundType.FX);
    }
    protected override void OnPlayAuto()
    {
        // In auto play, confirms the purchase with whatever SelectLevel the last UpdateBuildSelect
        // left.
        OnClickBuyComplete();
    }
    protected override void Update()
    {
        base.Update();
        if (bRequest)
		{
			return;
		}
        if (m_Player == null || m_Land == null)
        {
            return;
        }
    }

	public void Init(CPlayer player, CBlock block, List<CActionPvpReadyToBuyLand.ResponseReadyToBuyLand.BuyData> buyList = null, int discount = 0)
	{
        // A null block leaves the popup untouched, including m_Player and the previous totals.
        if (block == null)
        {
            return;
        }

        AllowBackKey = true;
        // Cleared so this round can send its own LandBuyAction packet.
        bSentToServer = false;

        m_Player = player;
		m_Land = block;

		// Capital type 1 shows the gold cost icon; any other value shows the soldier icon.
		if (AppMGR.Instance.SettingInfo.CapitalType == 1)
        {
            BuyGold.gameObject.SetActive(true);
            BuySoldier.gameObject.SetActive(false);
        }else
        {
            BuyGold.gameObject.SetActive(false);
            BuySoldier.gameObject.SetActive(true);
        }

        // The totals must be zeroed before SetRecvData, which only adds to them.
        nTotalBuyPrice = 0;
        nTotalSalePrice = 0;
        nTotalTollPrice = 0;
        nTotalDcPrice = 0;
        if (m_Land.BlockType(H_BLOCK.TYPE_CITY))
        {
            m_BuyType = eBUYTYPE.NORMAL;
            BlockCity.SetActive(true);
            BlockTour.SetActive(false);
            // Only city blocks with landmark info get the landmark texture; the landmark slot gets
            // no icon in the loops below.
            if (m_LandMarkIcon != null && m_Land.BlockBuild.LandmarkInfo != null)
            {
                m_LandMarkIcon.mainTexture = ComUtils.AssetBundles.GetLandmarkIcon<Texture>(m_Land.BlockBuild.LandmarkInfo.ResOwnerCard);
                m_LandMarkIcon.MakePixelPerfect();
            }
		}else if(m_Land.BlockType(H_BLOCK.TYPE_TOUR))
        {
            m_BuyType = eBUYTYPE.TOUR;
            BlockCity.SetActive(false);
            BlockTour.SetActive(true);
        }
        // Runs after m_BuyType is set, because SetRecvData configures slots only in NORMAL mode.
        SetRecvData(buyList);

        if (BuyPrice != null)
        {
            // Provisional value from SetRecvData's totals; UpdateBuildSelect at the end of Init
            // overwrites it with nTotalBuyPrice minus nTotalDcPrice.
            BuyPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(nTotalBuyPrice - nTotalSalePrice, false);
        }

        if (BuildPriceDC != null)
        {
            // Hidden again further down in Init, then shown by UpdateBuildSelect only when its own
            // discount total is above zero.
            BuildPriceDC.gameObject.SetActive(nTotalSalePrice > 0 ? true: false);
            BuildPriceDC.text = SingletonGO<GuiMGR>.Instance.numberToStr(nTotalSalePrice);
        }

        if (BlockName != null)
            BlockName.text = m_Land.Name;

        if (Flag != null)
            Flag.spriteName = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(block.GetBaseInfo().Idx).FlagName;

        // BuildingStyle and the block's base Type, together with a level, pick the build resource
        // whose ResOwnerCard names the slot icon.
        int PointEconomic = AppMGR.Instance.SettingInfo.BuildingStyle;
        int Type = m_Land.GetBaseInfo().Type;
        if (m_BuyType == eBUYTYPE.NORMAL)
        {
            // Names and icons are set by slot index, not by tag. Index 0 shows the house, 1 the
            // condominium, 2 the landmark, and any later index is left as it is.
            for (int i = 0; i < SelectGo.Count; i++)
            {
                PurchaseBuildingItem buildingItem = null;
                if (buildingItems != null && buildingItems.Count > i)
                {
                    buildingItem = buildingItems[i];
                }
                if(buildingItem == null)
                {
                    CResBuildInfo resInfo = null;
                    UILabel labelName = null;
                    UISprite sprite = null;

                    // Used when no PurchaseBuildingItem exists. It searches every child, inactive
                    // ones included, for the first "Label(Name)" and "Sprite(Icon)".
                    Transform[] trans = SelectGo[i].GetComponentsInChildren<Transform>(true);
                    foreach (var tran in trans)
                    {
                        if (labelName == null && tran.name.Equals("Label(Name)"))
                        {
                            labelName = tran.GetComponent<UILabel>();
                        }
                        else if (sprite == null && tran.name.Equals("Sprite(Icon)"))
                        {
                            sprite = tran.GetComponent<UISprite>();
                        }
                        else
                        {
                            // Reached for each remaining child once the name label is found, so
                            // the same text and icon are written once per later child.
                            if (labelName != null)
                            {
                                switch (i)
                                {
                                    case 0:
                                        {
                                            labelName.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.HOUSE);
                                            resInfo = SingletonGO<TableMGR>.Instance.GetResBuild(PointEconomic, Type, (int)CBlock.eBuildLevel.LEVEL1);
                                            if (resInfo != null)
                                            {
                                                sprite.spriteName = resInfo.ResOwnerCard;
                                            }
                                            break;
                                        }
                                    case 1:
                                        {
                                            labelName.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.CONDOMINIUM);
                                            resInfo = SingletonGO<TableMGR>.Instance.GetResBuild(PointEconomic, Type, (int)CBlock.eBuildLevel.LEVEL2);
                                            if (resInfo != null)
                                            {
                                                sprite.spriteName = resInfo.ResOwnerCard;
                                            }
                                            break;
                                        }
                                    case 2:
                                        {
                                            labelName.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.LANDMARK);
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
                else
                {
                    switch (i)
                    {
                        case 0:
                            {
                                buildingItem.Name = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.HOUSE);
                                // SetIconSprite receives the same style, type and level that the
                                // child-lookup path passes to GetResBuild.
                                buildingItem.SetIconSprite(PointEconomic, Type, (int)CBlock.eBuildLevel.LEVEL1);
                                break;
                            }
                        case 1:
                            {
                                buildingItem.Name = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.CONDOMINIUM);
                                buildingItem.SetIconSprite(PointEconomic, Type, (int)CBlock.eBuildLevel.LEVEL2);
                                break;
                            }
                        case 2:
                            {
                                buildingItem.Name = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.LANDMARK);
                                break;
                            }
                    }
                }
            }
        }
        else if(m_BuyType == eBUYTYPE.TOUR)
        {
            // Number shown in the tour text: 4 when the block stands at LEVEL2, otherwise 2,
            // including any level not listed.
            int ncount = 2;
            switch (m_Land.CurBuildLevel)
            {
                case CBlock.eBuildLevel.LEVEL0:
                    ncount = 2;
                    break;
                case CBlock.eBuildLevel.LEVEL1:
                    ncount = 2;
                    break;
                case CBlock.eBuildLevel.LEVEL2:
                    ncount = 4;
                    break;
            }

            // The tour icon always uses the LEVEL2 build resource, whatever the current level.
            CResBuildInfo resInfo = SingletonGO<TableMGR>.Instance.GetResBuild(PointEconomic, Type, (int)CBlock.eBuildLevel.LEVEL2);
            if (resInfo != null)
            {
                TourIcon.spriteName = resInfo.ResOwnerCard;
            }
            TourIcon.MakePixelPerfect();
            TourText.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.OPEN1_TEXT), ncount);
        }
        BuyTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.PAYMENT);
        BuildPriceTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.MPOORT);
        TollPriceTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.TOLL);
        // Hidden here; UpdateBuildSelect, just below, decides the final visibility from
        // nTotalDcPrice.
        BuildPriceDC.gameObject.SetActive(false);
        // Must run last: it recomputes totals and toll from the per-slot flags and SelectLevel
        // that SetRecvData just set.
        UpdateBuildSelect();
    }

    /// <summary>
    /// Created once and cleared on each SetRecvData, so it holds only the current block's records.
    /// </summary>
    List<strRecData> m_ReciveData;
    /// <summary>
    /// Fills m_ReciveData, adds to nTotalBuyPrice and nTotalSalePrice, then locks or unlocks each
    /// slot in NORMAL mode. When the land is at LEVEL0 or LEVEL1, every record except Level 3 is
    /// summed. At LEVEL2 only the Level 3 record is summed, and at any other level nothing is.
    /// </summary>
    private void SetRecvData(List<CActionPvpReadyToBuyLand.ResponseReadyToBuyLand.BuyData> buyList)
    {
        if (m_ReciveData == null)
        {
            m_ReciveData = new List<strRecData>();
        }
        m_ReciveData.Clear();
        
        // Clears every slot's stored keys, "check" included, so flags from an earlier block do not
        // carry over.
        for (int i = 0; i < SelectGo.Count; i++)
        {
            UIUserData uiUserData = SelectGo[i].GetComponent<UIUserData>();
            if (uiUserData != null)
            {
                uiUserData.KeyValueClear();
            }
        }
        
        // Server path: records are copied as given. SelectLevel ends at the Level of the last
        // record with a positive price; with no such record it keeps its earlier value.
        if (buyList != null)
        {
            for (int i = 0; i < buyList.Count; i++)
            {
                strRecData recvData;
                recvData = new strRecData();
                recvData.Level = buyList[i].Level;
                recvData.Price = buyList[i].Price;
                recvData.DcPrice = buyList[i].DcPrice;
                recvData.State = buyList[i].State;
                m_ReciveData.Add(recvData);

                if (m_Land.CurBuildLevel == CBlock.eBuildLevel.LEVEL0 || m_Land.CurBuildLevel == CBlock.eBuildLevel.LEVEL1)
                {
                    if (recvData.Level != 3)
                    {
                        nTotalBuyPrice += recvData.Price;
                        nTotalSalePrice += recvData.DcPrice;
                    }
                    
                }else if( m_Land.CurBuildLevel == CBlock.eBuildLevel.LEVEL2 && recvData.Level == 3)
                {
                    nTotalBuyPrice += recvData.Price;
                    nTotalSalePrice += recvData.DcPrice;
                }
                if (recvData.Price > 0)
                {
                    SelectLevel = recvData.Level;
                }
            }
        }else
        {
            // Local path: prices come from CanBuy for LEVEL1 through LEVEL3, states are derived
            // here and discounts are always 0. nonsalePrice is the running cost of the levels
            // still buyable, so affordability is checked against the cumulative cost, not each
            // price alone.
            long nonsalePrice = 0;
            for (CBlock.eBuildLevel i = CBlock.eBuildLevel.LEVEL1; i <= CBlock.eBuildLevel.LEVEL3; ++i)
            {
                int nBuildPrice = -1;
                // CanBuy's return value is ignored; only the price written through the out
                // parameter is used.
                m_Land.CanBuy(m_Player , i , true, out nBuildPrice, false, 1);
                // After the loop, SelectLevel is left at the last level tried, LEVEL3.
                SelectLevel = (int)i;

                strRecData recvData;
                recvData = new strRecData();
                recvData.Level = SelectLevel;
                recvData.Price = nBuildPrice;
                recvData.DcPrice = 0;
                nonsalePrice += nBuildPrice;
                // Checks run in order and the first match wins: already built, then unaffordable,
                // then landmark needing LEVEL2 first, then a level more than one step above the
                // current one. Example: land at LEVEL0, money 100, LEVEL1 costs 60 and LEVEL2
                // costs 50. LEVEL1 keeps the sum at 60 and stays OK. LEVEL2 raises it to 110, over
                // 100, so it becomes NOMONEY and 50 is taken back. LEVEL3 skips the money test and
                // becomes NOTYETBUYPRE.
                if (m_Land.CurBuildLevel >= i)
                {
                    recvData.State = (int)eSTATE.ALREADYBUY;
                    // Levels already built are removed from the running sum so they do not count
                    // against the player's money.
                    nonsalePrice -= nBuildPrice;
                }
                else if ((nonsalePrice) > m_Player.CurrentMoney && m_Land.CurBuildLevel < CBlock.eBuildLevel.LEVEL3 && i < CBlock.eBuildLevel.LEVEL3)
                {
                    recvData.State = (int)eSTATE.NOMONEY;
                    nonsalePrice -= nBuildPrice;
                }
                else if (m_Land.CurBuildLevel < CBlock.eBuildLevel.LEVEL2 && i == CBlock.eBuildLevel.LEVEL3)
                {
                    recvData.State = (int)eSTATE.NOTYETBUYPRE;
                }
                else if (m_Land.CurBuildLevel < CBlock.eBuildLevel.LEVEL2 && i > m_Land.CurBuildLevel + 1 && i > CBlock.eBuildLevel.LEVEL1)
                {
                    recvData.State = (int)eSTATE.ONEMOREVISIT;
                }
                // These totals include every record's price whatever its state, so an unaffordable
                // level is still summed here; UpdateBuildSelect later recounts only unlocked,
                // selected levels.
                if (m_Land.CurBuildLevel == CBlock.eBuildLevel.LEVEL0 || m_Land.CurBuildLevel == CBlock.eBuildLevel.LEVEL1)
                {
                    if(recvData.Level != 3 )
                    {
                        nTotalBuyPrice += recvData.Price;
                        nTotalSalePrice += recvData.DcPrice;
                    }
                }
                else if (m_Land.CurBuildLevel == CBlock.eBuildLevel.LEVEL2 && recvData.Level == 3)
                {
                    nTotalBuyPrice += recvData.Price;
                    nTotalSalePrice += recvData.DcPrice;
                }
                m_ReciveData.Add(recvData);
                
            }
        }

        // Slot setup happens only in NORMAL mode and only when at least one record exists.
        if (m_ReciveData != null && m_ReciveData.Count > 0
            && m_BuyType == eBUYTYPE.NORMAL)
        {
            for (int i = 0; i < SelectGo.Count; i++)
            {
                PurchaseBuildingItem buildingItem = null;
                if (buildingItems != null && buildingItems.Count > i)
                {
                    buildingItem = buildingItems[i];
                }
                if (buildingItem == null)
                {
                    Transform[] trans = SelectGo[i].GetComponentsInChildren<Transform>(true);

                    UILabel label_lock = null;
                    UISprite sp_select = null;
                    UILabel label_lock_price = null;
                    UIButton uibutton = null;

                    // Takes the first child of each name. The button is the child whose name
                    // equals the slot object's own name, which can be the slot itself, since
                    // GetComponentsInChildren includes the root.
                    for (int j = 0; j < trans.Length; j++)
                    {
                        Transform ttt = trans[j];
                        if (label_lock == null && ttt.name.Equals("Label(Lock)"))
                        {
                            label_lock = ttt.GetComponent<UILabel>();
                        }
                        else if (label_lock_price == null && ttt.name.Equals("Label(Price)"))
                        {
                            label_lock_price = ttt.GetComponent<UILabel>();
                        }
                        else if (sp_select == null && ttt.name.Equals("Sprite(Select)"))
                        {
                            sp_select = ttt.GetComponent<UISprite>();
                        }
                        else if (uibutton == null && ttt.name.Equals(SelectGo[i].name))
                        {
                            uibutton = ttt.GetComponent<UIButton>();
                        }
                        else
                        {

                        }
                    }
                    UIUserData userData = SelectGo[i].GetComponent<UIUserData>();

                    // Matches the record by the slot's tag, not its index; no match gives a zeroed
                    // record, which counts as OK.
                    strRecData recvData = m_ReciveData.Find(item =>
                    {
                        return item.Level == userData.m_Tag;
                    });
                    // Any non-OK state locks the slot: the lock label is shown, the selection mark
                    // hidden, the button disabled and "check" cleared. The switch only picks the
                    // lock text.
                    if(recvData.State > 0)
                    {
                        label_lock.gameObject.SetActive(true);
                        sp_select.gameObject.SetActive(false);
                        uibutton.enabled = false;
                        userData.SetValue("check", false);
                        switch((eSTATE)recvData.State)
                        {
                            case eSTATE.ONEMOREVISIT:
                                {
                                    label_lock.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.ONEMOREVISIT);
                                    break;
                                }
                            case eSTATE.NOMONEY:
                                {
                                    label_lock.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.NOTENOUGHPRICE);
                                    break;
                                }
                            case eSTATE.ALREADYBUY:
                                {
                                    // An already built level shows the bought text in the price
                                    // label instead of a lock reason.
                                    label_lock_price.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.BUY);
                                    label_lock.text = string.Empty;
                                    break;
                                }
                            case eSTATE.NOTYETBUYPRE:
                                {
                                    label_lock.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.NOTYETBUYPRE);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Unlocked slots start checked, so UpdateBuildSelect counts them unless
                        // SelectLevel is below their tag.
                        label_lock.gameObject.SetActive(false);
                        sp_select.gameObject.SetActive(true);
                        uibutton.enabled = true;
                        userData.SetValue("check", true);
                    }

                    if (i == 0)
                    {
                        //0번은 항상 click불가능
                        uibutton.enabled = false;
                    }
                }
                else
                {
                    UIUserData userData = SelectGo[i].GetComponent<UIUserData>();

                    strRecData recvData = m_ReciveData.Find(item =>
                    {
                        return item.Level == userData.m_Tag;
                    });
                    // Same rules as the child-lookup branch, expressed through
                    // PurchaseBuildingItem properties; here a locked slot also hides its button.
                    if (recvData.State > 0)
                    {
                        buildingItem.EnableCheck = false;
                        buildingItem.ShowButton = false;
                        userData.SetValue("check", false);
                        switch ((eSTATE)recvData.State)
                        {
                            case eSTATE.ONEMOREVISIT:
                                {
                                    buildingItem.LockName = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.ONEMOREVISIT);
                                    break;
                                }
                            case eSTATE.NOMONEY:
                                {
                                    buildingItem.LockName = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.NOTENOUGHPRICE);
                                    break;
                                }
                            case eSTATE.ALREADYBUY:
                                {
                                    buildingItem.Price = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.BUY);
                                    buildingItem.LockName = string.Empty;
                                    break;
                                }
                            case eSTATE.NOTYETBUYPRE:
                                {
                                    buildingItem.LockName = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.NOTYETBUYPRE);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        buildingItem.LockName = string.Empty;
                        buildingItem.EnableCheck = true;
                        buildingItem.ShowButton = true;
                        userData.SetValue("check", true);
                    }

                    if (i == 0)
                    {
                        //0번은 항상 click불가능
                        buildingItem.ShowButton = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Toggles one slot. Checking it makes its tag the SelectLevel; unchecking sets SelectLevel one
    /// below its tag, but never below 1. UpdateBuildSelect then checks or unchecks the other slots
    /// so that the buyable levels up to SelectLevel are chosen. Clicks on a slot whose record has
    /// no positive price are ignored.
    /// </summary>
    public void OnClickBuild(GameObject go)
    {
        if (go == null)
            return;
        
        UIUserData userData = go.GetComponent<UIUserData>();
        if (userData != null)
        {
            strRecData recvData = m_ReciveData.Find(item =>
            {
                return item.Level == userData.m_Tag;
            });
            long nprice = recvData.Price;
            if(nprice <= 0)
            {
                return;
            }
            bool bcont = false;
            // A slot tagged 0 is not toggled but still triggers a refresh.
            if (userData.m_Tag > 0)
            {
                // A missing flag counts as unchecked, so the first click checks the slot.
                bcont = userData.GetValue("check") == null ? false : (bool)userData.GetValue("check");

                userData.SetValue("check", !bcont);
                if ((bool)userData.GetValue("check"))
                {
                    SelectLevel = userData.m_Tag;
                    bcont = false;
                    userData.SetValue("check", true);
                }
                else
                {
                    SelectLevel = userData.m_Tag - 1;

                    if (userData.m_Tag == 1)
                    {
                        SelectLevel = 1;
                    }
                    bcont = true;
                    userData.SetValue("check", false);
                }
            }
            UpdateBuildSelect();
        }
    }

    private void CheckLandMark()
    {
    }

    /// <summary>
    /// Recomputes the selection from SelectLevel. Each unlocked slot whose tag is above the land's
    /// current level and no higher than SelectLevel is checked, and its price and discount are
    /// added; higher tags are unchecked. SelectLevel then becomes the highest checked tag. Example:
    /// (int)CurBuildLevel 0, SelectLevel 2, tags 1 to 3 all OK, priced 60, 50 and 200. Tags 1 and 2
    /// are checked, nTotalBuyPrice becomes 110, tag 3 is unchecked, and SelectLevel stays 2.
    /// </summary>
    private void UpdateBuildSelect()
    {
        // nTotalSalePrice is not reset here; from this point the popup's discount comes from
        // nTotalDcPrice.
        nTotalBuyPrice = 0;
        nTotalDcPrice = 0;
        nTotalTollPrice = 0;

        if (m_BuyType == eBUYTYPE.NORMAL)
        {
            string strSelect = "Sprite(Select)";
            string strPrice = "Label(Price)";
            string strLock = "Label(Lock)";
            string strCheck = "check";

            // Highest selected tag seen so far. It stays 0 if no slot qualifies, and that 0 then
            // becomes SelectLevel.
            int btmpLev = 0;
            for (int i = 0; i < SelectGo.Count; i++)
            {
                UIUserData userData = SelectGo[i].GetComponent<UIUserData>();
                if (userData == null)
                    continue;
                // Slots tagged 0 or below take no part in the selection or the totals.
                if (userData != null && userData.m_Tag > 0)
                {
                    PurchaseBuildingItem buildingItem = null;
                    if (buildingItems != null && buildingItems.Count > i)
                    {
                        buildingItem = buildingItems[i];
                    }
                    if (buildingItem == null)
                    {
                        GameObject goSelect = null;
                        UILabel uilPrice = null;
                        GameObject goLock = null;
                        UIButton btBtn = null;

                        Transform[] trans = SelectGo[i].GetComponentsInChildren<Transform>(true);
                        for (int j = 0; j < trans.Length; j++)
                        {
                            if (goSelect == null && trans[j].name.Equals(strSelect))
                            {
                                goSelect = trans[j].gameObject;
                            }
                            else if (goLock == null && trans[j].name.Equals(strLock))
                            {
                                goLock = trans[j].gameObject;
                            }
                            else if (uilPrice == null && trans[j].name.Equals(strPrice))
                            {
                                uilPrice = trans[j].GetComponent<UILabel>();
                            }
                            else if (btBtn == null && trans[j].name.Equals(SelectGo[i].name))
                            {
                                btBtn = trans[j].GetComponent<UIButton>();
                            }
                        }

                        strRecData recvData = m_ReciveData.Find(item =>
                        {
                            return item.Level == userData.m_Tag;
                        });

                        // The price text is set first and replaced by the bought text for levels
                        // already built.
                        uilPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(recvData.Price);
                        // Locked slots keep their state from SetRecvData and add nothing to the
                        // totals.
                        if (recvData.State > 0)
                        {
                            goSelect.SetActive(false);
                            if (recvData.State == (int)eSTATE.ALREADYBUY)
                            {
                                uilPrice.text = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.BUY);
                            }
                        }
                        else
                        {
                            bool bcont = false;
                            if (userData.GetValue(strCheck) != null)
                            {
                                bcont = (bool)userData.GetValue(strCheck);
                            }
                            // SelectLevel overrides the stored flag: tags above it are forced off,
                            // and tags between the current level and it are forced on, so the
                            // chosen levels run upward from the next level to SelectLevel.
                            if (userData.m_Tag > SelectLevel)
                            {
                                bcont = false;
                            }
                            else if (userData.m_Tag <= SelectLevel && userData.m_Tag > (int)m_Land.CurBuildLevel)
                            {
                                bcont = true;
                            }

                            CBlock.eBuildLevel tagLevel = (CBlock.eBuildLevel)userData.m_Tag;
                            // A slot with no positive price shows the lock and cannot be pressed.
                            if (recvData.Price <= 0)
                            {
                                goLock.SetActive(true);
                                goSelect.SetActive(false);
                                btBtn.isEnabled = false;
                            }
                            else if (bcont && tagLevel > m_Land.CurBuildLevel && SelectLevel > (int)m_Land.CurBuildLevel)
                            {
                                // Tracks the highest checked tag.
                                if (btmpLev < userData.m_Tag)
                                    btmpLev = userData.m_Tag;

                                goSelect.SetActive(true);
                                nTotalBuyPrice += recvData.Price;
                                nTotalDcPrice += recvData.DcPrice;
                                userData.SetValue(strCheck, true);
                                btBtn.isEnabled = true;
                            }
                            else if (!bcont && (tagLevel - 1) == m_Land.CurBuildLevel && SelectLevel == (int)m_Land.CurBuildLevel)
                            {
                                // Reached when the slot just above the current level is unchecked
                                // and SelectLevel has dropped to the current level. btmpLev then
                                // records one below this tag, or 1 for tag 1, rather than 0.
                                btmpLev = userData.m_Tag - 1;
                                if (userData.m_Tag == 1)
                                {
                                    btmpLev = 1;
                                }

                                goSelect.SetActive(false);
                                userData.SetValue(strCheck, false);
                                btBtn.isEnabled = true;
                            }
                            else
                            {
                                goSelect.SetActive(false);
                                userData.SetValue(strCheck, false);
                                btBtn.isEnabled = true;
                            }
                        }
                    }
                    else
                    {
                        // Same selection rules as the child-lookup branch, driven through
                        // PurchaseBuildingItem.
                        strRecData recvData = m_ReciveData.Find(item =>
                        {
                            return item.Level == userData.m_Tag;
                        });
                        buildingItem.Price = SingletonGO<GuiMGR>.Instance.numberToStr(recvData.Price);
                        if (recvData.State > 0)
                        {
                            buildingItem.EnableCheck = false;
                            if (recvData.State == (int)eSTATE.ALREADYBUY)
                            {
                                buildingItem.Price = SingletonGO<StrMGR>.Instance.GetString((int)TextForm.TF_HOUSE, (int)eStrHouseString.BUY);
                            }
                        }
                        else
                        {
                            bool bcont = false;
                            if (userData.GetValue(strCheck) != null)
                            {
                                bcont = (bool)userData.GetValue(strCheck);
                            }
                            if (userData.m_Tag > SelectLevel)
                            {
                                bcont = false;
                            }
                            else if (userData.m_Tag <= SelectLevel && userData.m_Tag > (int)m_Land.CurBuildLevel)
                            {
                                bcont = true;
                            }

                            CBlock.eBuildLevel tagLevel = (CBlock.eBuildLevel)userData.m_Tag;
                            if (recvData.Price <= 0)
                            {
                                buildingItem.EnableCheck = false;
                                buildingItem.EnabledButton = false;
                            }
                            else if (bcont && tagLevel > m_Land.CurBuildLevel && SelectLevel > (int)m_Land.CurBuildLevel)
                            {
                                if (btmpLev < userData.m_Tag)
                                    btmpLev = userData.m_Tag;

                                buildingItem.EnableCheck = true;
                                nTotalBuyPrice += recvData.Price;
                                nTotalDcPrice += recvData.DcPrice;
                                userData.SetValue(strCheck, true);
                                buildingItem.EnabledButton = true;
                            }
                            else if (!bcont && (tagLevel - 1) == m_Land.CurBuildLevel && SelectLevel == (int)m_Land.CurBuildLevel)
                            {
                                btmpLev = userData.m_Tag - 1;
                                if (userData.m_Tag == 1)
                                {
                                    btmpLev = 1;
                                }

                                buildingItem.EnableCheck = false;
                                userData.SetValue(strCheck, false);
                                buildingItem.EnabledButton = true;
                            }
                            else
                            {
                                buildingItem.EnableCheck = false;
                                userData.SetValue(strCheck, false);
                                buildingItem.EnabledButton = true;
                            }
                        }
                    }
                }
            }
            // Replaces SelectLevel with the outcome of this pass, so the toll and any later
            // purchase use the highest level actually selected.
            SelectLevel = btmpLev;
        } else if (m_BuyType == eBUYTYPE.TOUR)
        {
            // Tour mode has a single price, the first record, which must exist; the level is
            // always 1.
            nTotalBuyPrice += m_ReciveData[0].Price;
            nTotalDcPrice += m_ReciveData[0].DcPrice;
            SelectLevel = 1;
        }

        if (BuildPrice != null)
        {
            BuildPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(nTotalBuyPrice);
        }

        if (BuyPrice != null)
        {
            // The amount to pay is the build total less the discount; BuildPrice keeps the
            // undiscounted total.
            BuyPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(nTotalBuyPrice - nTotalDcPrice );
        }

        if (BuildPriceDC != null)
        {
            BuildPriceDC.gameObject.SetActive(nTotalDcPrice > 0 ? true : false);
            BuildPriceDC.text = "-" + SingletonGO<GuiMGR>.Instance.numberToStr(nTotalDcPrice);
        }
        // The toll shown is the fee at SelectLevel, cast straight to a build level.
        nTotalTollPrice = m_Land.GetTollFee((CBlock.eBuildLevel)SelectLevel);
        if (TollPrice != null)
        {
            TollPrice.text = SingletonGO<GuiMGR>.Instance.numberToStr(nTotalTollPrice);
        }
    }

	/// <summary>
	/// With a GameController instance, the purchase is only sent as a LandBuyAction packet with the
	/// slot id and SelectLevel. The money check and RequestToBuy below run only without that
	/// instance.
	/// </summary>
	public void OnClickBuyComplete()
	{
		dalmeTra.BlueMarbleM.Client.SoundManager.Instance.PlaySound("IN_CITY_BUY_POP_BTN", SoundInfoData.SoundType.FX);

		GameController gScript = GameController.Instance;
		if (gScript != null)
		{
			PacketSend.LandBuyAction(m_Land.GetSlotId(), SelectLevel);
			// Set before OnClickClose so that it does not follow the purchase with a level-0
			// packet.
			bSentToServer = true;
			OnClickClose();
			return;
		}

		// Compares the undiscounted nTotalBuyPrice with the player's money; a negative total is
		// also refused.
		if (nTotalBuyPrice < 0 || nTotalBuyPrice > m_Player.CurrentMoney)
		{
			string str = SingletonGO<StrMGR>.Instance.GetString(34); //"보유 자금이 부족합니다.";
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(str, 0);
			return;
		}

		// The buyer is the land's owner when it has one, otherwise the player the popup was opened
		// for.
		CPlayer player = m_Land.Owner;
		if (player == null)
			player = m_Player;

		// Passes the undiscounted total.
		m_Land.RequestToBuy(player, nTotalBuyPrice, (CBlock.eBuildLevel)SelectLevel, false);
		OnClickClose();
    }

    /// <summary>
    /// Cancelling is the same as closing, including the level-0 packet when a GameController
    /// instance exists.
    /// </summary>
    public void CancelConstructByType()
    {
        OnClickClose();
    }

    /// <summary>
    /// Every exit ends here, including the back key and cancel. With a GameController instance and
    /// no packet sent yet, it sends LandBuyAction with level 0 before the popup is recycled.
    /// </summary>
    public void OnClickClose()
    {
        if (GameController.Instance != null)
        {
            if (bSentToServer == false)
            {
                PacketSend.LandBuyAction(m_Land.GetSlotId(), 0);
                bSentToServer = true;
            }
        }

        // The object is recycled, not destroyed, so Init must restore its state before it is shown
        // again.
        if( UsePoolManager )
        {
            InGamePoolManager.Recycle(gameObject);
        }
        else
        {
            GameObjectExtensions.Recycle(gameObject);
        }
    }

    /// <summary>
    /// The back key is allowed from Init on and behaves like closing.
    /// </summary>
    protected override void BackButton()
    {
        OnClickClose();
    }
}
