// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: no store is reached, and every
// purchase is declined unless a test's own call sets approve.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    // The products that the store is set up with; this store sells whatever is asked for.
    public class ConfigurationBuilder
    {
        public ConfigurationBuilder AddProduct(string id, ProductType type) { return this; }
    }

    public static class UnityPurchasing
    {
        public static bool approve;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new Store { listener = listener });
        }

        class Store : IStoreController
        {
            public IStoreListener listener;

            public void InitiatePurchase(string productId)
            {
                Product product = new Product { definition = new ProductDefinition { id = productId } };
                if (approve) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
