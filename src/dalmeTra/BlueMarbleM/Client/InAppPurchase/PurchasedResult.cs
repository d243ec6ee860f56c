using UnityEngine.Purchasing;

namespace dalmeTra.BlueMarbleM.Client.InAppPurchase
{
    /// <summary>
    /// The outcome of one purchase as a store reports it. A value (struct): NativeListener keeps one
    /// in a field that it resets and fills without creating it.
    /// </summary>
    public struct PurchasedResult
    {
        public bool Success;
        public string ProductId;
        public string Receipt;
        public string Signature;
        public string TransactionID;
        public string Error;
        public PurchaseFailureReason PurchaseFailureReason;
    }
}
