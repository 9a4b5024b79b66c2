// Stand-in for the store's billing service (namespace UnityEngine.Purchasing). Holds only what the
// game's IAPManager calls. The store answers every purchase unpaid; only a test's own call to
// PayNextPurchase makes the next one pay.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }

    public class Product
    {
        public string id;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class Store
    {
        static bool payNext;

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void PayNextPurchase() => payNext = true;

        public static void InitiatePurchase(IStoreListener listener, string productId)
        {
            var product = new Product { id = productId };
            if (payNext)
            {
                payNext = false;
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
