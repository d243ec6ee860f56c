/*
 * Reads the black shop state and its product data from a server response, keyed blackshop and
 * blackshopproduct in lowercase.
 */
using UnityEngine;

public class WebResponseBlackShopOpenPay {
    public BlackShopData blackshop;
    public BlackShopProductData blackshopproduct;

    public static WebResponseBlackShopOpenPay Create(WebResponse.ResponseData source) {
        WebResponseBlackShopOpenPay data = JsonUtility.FromJson<WebResponseBlackShopOpenPay>(source.Value.ToString());
        return data;
    }
}
