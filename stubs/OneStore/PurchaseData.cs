// Stand-in for OneStore's PurchaseData (the OneStore in-app billing SDK's purchase record, read with
// JsonUtility from the store's answer; src/.../InAppPurchaseOneStore.cs holds the rest of namespace
// OneStore). On this player the store answers nothing, so no purchase is ever read into it.
using System;

namespace OneStore
{
    [Serializable]
    public class PurchaseData
    {
        public string orderId;
        public string developerPayload;
    }
}
