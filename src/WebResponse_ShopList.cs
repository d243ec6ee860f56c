/*
 * Declares the shop data model and two shop-related responses. Item carries a type, index and
 * count plus item-type constants, and Product describes a shop row. FlexibleProduct,
 * BlackShopInfo, BlackShopProduct and Mileage hold per-user shop, black-shop and mileage state.
 * WebResponseShopList gathers products, rental offers, banners, gacha counts, mileage, black-shop
 * data and per-user product data from one JSON response, and WebResponseGetMileage reads only
 * mileage. Each type is a plain field bag filled by JsonUtility, so field names must match the
 * JSON keys exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Item
{
    public int ItemType;
    public int ItemIdx;
    public int ItemCount;

    // Values from UI_PackageListPopup's switch over the same rows (same groups, same case order); callers need only each group's membership.
    public const int ITEM_TYPE_GEM = 81, ITEM_TYPE_GEM_3X = 82, ITEM_TYPE_GEM_5X = 83, ITEM_TYPE_GOLD = 1, ITEM_TYPE_DICE = 31, ITEM_TYPE_LIGHTDICE = 41,
        ITEM_TYPE_HEART = 71, ITEM_TYPE_MILEAGE = 91, ITEM_TYPE_LUCKY = 801, ITEM_TYPE_STAT_INIT = 1031, ITEM_TYPE_STAT_INIT_HALF = 1041;
    public const int ITEM_TYPE_AD_BUFF = 101, ITEM_TYPE_AD_BUFF_3X = 201, ITEM_TYPE_AD = 301;
    /// <summary>
    /// These take their values from H_ITEM_TYPE, whose members must be compile-time constants for
    /// these const declarations to build.
    /// </summary>
    public const int ITEM_TYPE_CHAR_CARD = H_ITEM_TYPE.CHAR, ITEM_TYPE_OOPARTS_CARD = H_ITEM_TYPE.OOPARTS, ITEM_TYPE_COSTUME = H_ITEM_TYPE.COSTUME;
}

[Serializable]
public class BlackShopData
{
    /// <summary>
    /// Both current and updated are single objects, not lists.
    /// </summary>
    public BlackShopInfo current;
    public BlackShopInfo updated;
}

/// <summary>
/// WebResponseShopList.blackshopproduct uses this top-level type, which carries both current and
/// updated lists.
/// </summary>
[Serializable]
public class BlackShopProductData
{
    public List<BlackShopProduct> current;
    public List<BlackShopProduct> updated;
}
[Serializable]
public class Product
{
    public int ProductIdx;
    public int ProductNameIdx;
    public int ProductDescIdx;
    public string ProductImg;
    public int ShopType;
    public int TabType;
    public int CollaboIdx;
    public int SaleType;
    public int MaxBuyCnt;
    public int CurBuyCnt;
    public int Purchasable;
    public int OpenTime;
    public int ItemType;
    public int ItemIdx;
    public int ItemCnt;
    public int ItemBonus;
    public int ItemBonusCnt;
    public int AddItemType;
    public int AddItemIdx;
    public int AddItemCnt;
    public List<Item> Items;
    public int UseItemIdx;
    public int UseItemType;
    public int UseItemCnt;
    /// <summary>
    /// UseItemCntUS and FinalItemCntUS are doubles next to their int counterparts, so fractional
    /// values survive parsing.
    /// </summary>
    public double UseItemCntUS;
    public int Discount;
    public int FinalItemCnt;
    public double FinalItemCntUS;
    public int OrderIdx;
    public int OnOff;
    public string PayCode;
    public int Rarity;
    public int Label;
    /// <summary>
    /// OpenDate and CloseDate are ints here but strings in Recomproducts and BlackShopInfo; each
    /// JSON value has to fit its field's type.
    /// </summary>
    public int OpenDate;
    public int CloseDate;
    public int IsEvent;
	public int BuyCnt;
    public bool IsProb;
    public double paymentIdx;
}

public class WebResponseShopList
{
    [Serializable]
    public class RentalProducts
    {
        public int RentalIdx;
        public int ItemType;
        public int ItemIdx;
        public int OrderIdx;
        /// <summary>
        /// Three options sit in parallel fields numbered 1 to 3, each a RentalDay value with its
        /// own UseItem type, index and count.
        /// </summary>
        public int RentalDay1;
        public int UseItemType1;
        public int UseItemIdx1;
        public int UseItemCnt1;
        public int RentalDay2;
        public int UseItemType2;
        public int UseItemIdx2;
        public int UseItemCnt2;
        public int RentalDay3;
        public int UseItemType3;
        public int UseItemIdx3;
        public int UseItemCnt3;
    }
    [Serializable]
    public class Recomproducts
    {
        public int BannerType;
        public string BannerImgUrl;
        public int ShopType;
        public int TabType;
        public string OpenDate;
        public string CloseDate;
    }

    [Serializable]
    public class BonusCheckData
    {
        public int Charcnt;
        public int Opartscnt;
    }

    [Serializable]
    public class GachaCnt
    {
        public int ProductIdx;
        public int BuyCnt;
    }

    /// <summary>
    /// Field names such as GachaCnts and userGachas are the JSON keys themselves, case included.
    /// </summary>
    public List<GachaCnt> GachaCnts;

    [Serializable]
    public class AccumulateGachaData
    {
        public int GachaType;
        public int GachaIdx;
        public int GachaCnt;
    }

    public List<AccumulateGachaData> userGachas;

    public List<Product> products;

    /// <summary>
    /// Each response type declares its own MileageData wrapper, matching a JSON shape of mileage
    /// with the Mileage under current.
    /// </summary>
    [Serializable]
    public class MileageData
    {
        public Mileage current;
    }
    public List<RentalProducts> rentalProducts;
    public List<Recomproducts> recomproducts;

    public MileageData mileage;

    public BlackShopData blackshop;
    public BlackShopProductData blackshopproduct;

    [Serializable]
    public class UserProductData
    {
        public List<FlexibleProduct> current;
    }

    public UserProductData uproducts;

    /// <summary>
    /// 상점 목록 처리하기 ㅎ
    /// </summary>
    public static WebResponseShopList Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseShopList>(source.Value.ToString());
    }

    /// <summary>
    /// 상점 목록 처리하기.
    /// </summary>
    public static WebResponseShopList Update(WebResponse.ResponseData source)
    {
        // Same parse as Create; it returns a new object and does not merge into an earlier one.
        return JsonUtility.FromJson<WebResponseShopList>(source.Value.ToString());
    }

    
}

public class WebResponseGetMileage
{
    [Serializable]
    public class MileageData
    {
        public Mileage current;
    }

    public MileageData mileage;

    /// <summary>
    /// 마일리지 정보 처리하기.
    /// </summary>
    public static WebResponseGetMileage Create(WebResponse.ResponseData source)
    {
        return JsonUtility.FromJson<WebResponseGetMileage>(source.Value.ToString());
    }
}

[Serializable]
public class FlexibleProduct
{
	public int ProductIdx;
	public int Purchasable;
	public int OpenTime;
	public int BuyCnt;
}

[Serializable]
public class BlackShopInfo
{
    public int Opened;
    public int State;
    public int Blocktoday;
    public int zemopenCnt;
    public int PayCnt;
    public int OpenCnt;
    public int ShopIdx;
    public string OpenDate;
    public string CloseDate;
    public int TryCnt;
}

[Serializable]
public class BlackShopProduct
{
    public int bProductIdx;
    public int ShopIdx;
    public int OrderIdx;
    public int ItemType;
    public int ItemIdx;
    public int ItemCnt;
    public int UseItemType;
    public int UseItemIdx;
    public int UseItemCnt;
    public int Discount;
    public int FinalItemCnt;
    public int Rarity;
    public int BuyCnt;
}

[Serializable]
public class Mileage
{
    public int GetMileage;
    public int UseMileage;
    public int RemainSec;
    /// <summary>
    /// GetRewardLevel and UseRewardLevel are int lists copied as-is from the JSON.
    /// </summary>
    public List<int> GetRewardLevel;
    public List<int> UseRewardLevel;
}
