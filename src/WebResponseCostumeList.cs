/*
 * Reads costume info and purchasable costume products from a server response under the costumes
 * and products keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseCostumeList {
    public CostumeInfo costumes;
    public List<Product> products;

    public static WebResponseCostumeList Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseCostumeList>(source.Value.ToString());
    }
}
