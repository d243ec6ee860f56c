/*
 * Reads just the costume product list from a server response into Product entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseCostumeProductList {
    public List<Product> products;
    public static WebResponseCostumeProductList Create(WebResponse.ResponseData source) {
        return JsonUtility.FromJson<WebResponseCostumeProductList>(source.Value.ToString());
    }
}
