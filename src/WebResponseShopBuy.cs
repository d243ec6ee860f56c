/*
 * Deserializes a shop purchase response: created oparts and characters, items, mail items,
 * costumes, black-shop product and shop updates, flexible product updates, mileage and bonus-pay
 * counts. Create parses it and, for four bundle products, forwards each product's purchase count
 * as targeting data. Everything else is left to callers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebResponseShopBuy
{
    [Serializable]
    public class OopartData
    {
        public List<Oopart> created;
    }

    [Serializable]
    public class CharData
    {
        public List<UserCharCard> created;
    }

	/// <summary>
	/// Inside this class the name resolves to this nested type, which holds only updated; the
	/// top-level class of the same name is not used here.
	/// </summary>
	[Serializable]
	public class BlackShopProductData
	{
		public List<BlackShopProduct> updated;
	}
	[Serializable]
	public class BlackShopInfoData
	{
		public BlackShopInfo updated;
	}
	public BlackShopProductData blackshopproduct;
	public BlackShopInfoData blackshop;
	public OopartData oparts;
	public CharData chars;
	public List<Item> items;
	public CostumeInfo costumes;
	
	public List<Item> mailItems;

    [Serializable]
    public class FlexibleProductData
    {
        public List<FlexibleProduct> updated;
    }
    public FlexibleProductData uproducts;

    [Serializable]
    public class MileageData
    {
        public Mileage current;
    }
    public MileageData mileage;

    [Serializable]
    public class UserBonusPay
    {
        public int CharPay;
        public int OpartsPay;
    }
    /// <summary>
    /// JsonUtility matches fields by exact name, so this capitalised field reads only a key spelled
    /// BonusCheck.
    /// </summary>
    public UserBonusPay BonusCheck;


    public static WebResponseShopBuy Create(WebResponse.ResponseData source)
	{
		WebResponseShopBuy instance = JsonUtility.FromJson<WebResponseShopBuy>(source.Value.ToString());

        // Runs only when the raw response has a uproducts key and its updated list was filled.
        if (source.Value.ContainsKey("uproducts") && instance.uproducts.updated != null)
        {
            for (int i = 0; i < instance.uproducts.updated.Count; i++)
            {
                // Product indices 4001, 4101, 4201 and 4301 map in that order to buypack1 through
                // buypack4; other products send nothing.
                if (instance.uproducts.updated[i].ProductIdx == 4001)
                {
                    UnityHelper.MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("buypack1", instance.uproducts.updated[i].BuyCnt);
                }
                else if (instance.uproducts.updated[i].ProductIdx == 4101)
                {
                    UnityHelper.MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("buypack2", instance.uproducts.updated[i].BuyCnt);
                }
                else if (instance.uproducts.updated[i].ProductIdx == 4201)
                {
                    UnityHelper.MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("buypack3", instance.uproducts.updated[i].BuyCnt);
                }
                else if (instance.uproducts.updated[i].ProductIdx == 4301)
                {
                    UnityHelper.MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("buypack4", instance.uproducts.updated[i].BuyCnt);
                }
            }
        }

        return instance;
	}
}
