/*
 * Loads currency codes paired with display text and returns the first row whose code matches
 * exactly, case included, or null.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("CurrencyCode")]
public class CurrencyCodeData : BaseResourceData<List<CurrencyCodeData.CurrencyCodeInfo>>
{
    [System.Serializable]
    public class CurrencyCodeInfo
    {
        public string CurrencyCode;// 통화코드
        public string CurrencyString;// 표시 문구
    }

    public CurrencyCodeData(string name) : base(name, typeof(CurrencyCodeInfo))
    {
    }

    public CurrencyCodeInfo FindFromCurrencyCode(string currencyCode)
    {
        // String == treats a null argument as matching only a row whose code is also null.
        return Value.Find(item => item.CurrencyCode == currencyCode);

    }

}
