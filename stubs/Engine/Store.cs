// Stand-in for the app store's purchasing SDK (Unity IAP, namespace UnityEngine.Purchasing): only the
// members DDIap calls. It knows the registered products and answers unpaid: no purchase can be made
// here, so no product ever has a receipt. Written for this project; not the SDK's code.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>The kinds of product the game registers.</summary>
    public enum ProductType
    {
        Consumable
    }

    /// <summary>A store back end given to the configuration builder.</summary>
    public interface IPurchasingModule
    {
    }

    /// <summary>The store back end of the platform.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule sModule;

        private StandardPurchasingModule()
        {
        }

        /// <summary>The one module.</summary>
        public static StandardPurchasingModule Instance()
        {
            if (sModule == null)
            {
                sModule = new StandardPurchasingModule();
            }

            return sModule;
        }
    }

    /// <summary>A product's store id and kind.</summary>
    public class ProductDefinition
    {
        public ProductDefinition(string aId, ProductType aType)
        {
            id = aId;
            type = aType;
        }

        public string id { get; }

        public ProductType type { get; }
    }

    /// <summary>A registered product as the store reports it.</summary>
    public class Product
    {
        internal Product(ProductDefinition aDefinition)
        {
            definition = aDefinition;
        }

        public ProductDefinition definition { get; }

        /// <summary>Whether the product is paid: never here, as nothing can be bought.</summary>
        public bool hasReceipt
        {
            get { return false; }
        }
    }

    /// <summary>The store's products.</summary>
    public class ProductCollection
    {
        private readonly List<Product> mProducts;

        internal ProductCollection(List<Product> aProducts)
        {
            mProducts = aProducts;
        }

        public Product[] all
        {
            get { return mProducts.ToArray(); }
        }

        /// <summary>The product with that store id, or null.</summary>
        public Product WithID(string aId)
        {
            return mProducts.Find(aProduct => aProduct.definition.id == aId);
        }
    }

    /// <summary>The products to set up.</summary>
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> mProducts = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule aModule)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>Adds a product (once per id).</summary>
        public ConfigurationBuilder AddProduct(string aId, ProductType aType)
        {
            if (!mProducts.Exists(aDefinition => aDefinition.id == aId))
            {
                mProducts.Add(new ProductDefinition(aId, aType));
            }

            return this;
        }

        internal List<ProductDefinition> products
        {
            get { return mProducts; }
        }
    }

    /// <summary>What the store hands over once set up.</summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    /// <summary>The store's platform extensions (none here).</summary>
    public interface IExtensionProvider
    {
    }

    /// <summary>Told by the store when it is set up.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    /// <summary>Sets up the store.</summary>
    public static class UnityPurchasing
    {
        private sealed class StoreController : IStoreController
        {
            public ProductCollection products { get; set; }
        }

        private sealed class ExtensionProvider : IExtensionProvider
        {
        }

        /// <summary>
        /// Sets up the builder's products, every one unpaid, and hands the controller to the
        /// listener at once.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> tempProducts = new List<Product>();
            foreach (ProductDefinition tempDefinition in builder.products)
            {
                tempProducts.Add(new Product(tempDefinition));
            }

            listener.OnInitialized(new StoreController { products = new ProductCollection(tempProducts) }, new ExtensionProvider());
        }
    }
}
