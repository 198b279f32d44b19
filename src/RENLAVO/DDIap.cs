using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace RENLAVO
{
    /// <summary>
    /// In-app purchases: the products are registered first, then Init() sets them up with the store.
    /// </summary>
    public class DDIap : IStoreListener
    {
        private static DDIap sIap;

        private readonly List<string> mConsumables = new List<string>();

        /// <summary>
        /// The one instance, made on first use.
        /// </summary>
        public static DDIap sInstance
        {
            get
            {
                if (sIap == null)
                {
                    sIap = new DDIap();
                }

                return sIap;
            }
        }

        /// <summary>
        /// The publisher's number for this app.
        /// </summary>
        public int pGlobalAppNum { get; set; }

        /// <summary>
        /// The store's controller once Init() has finished (null before): ask it about a product,
        /// e.g. pController.products.WithID(id).hasReceipt.
        /// </summary>
        public IStoreController pController { get; private set; }

        /// <summary>
        /// Registers a consumable product by its store id.
        /// </summary>
        public void RegComsumable可消耗(string aProductId)
        {
            if (!mConsumables.Contains(aProductId))
            {
                mConsumables.Add(aProductId);
            }
        }

        /// <summary>
        /// Sets up purchasing for the registered products with the store.
        /// </summary>
        public void Init()
        {
            ConfigurationBuilder tempBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (string tempId in mConsumables)
            {
                tempBuilder.AddProduct(tempId, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, tempBuilder);
        }

        /// <summary>
        /// The store calls this when it is ready; the controller is kept.
        /// </summary>
        public void OnInitialized(IStoreController aController, IExtensionProvider aExtensions)
        {
            pController = aController;
        }
    }
}
