// Stand-in for Unity IAP (billing; not rebuilt). It answers unpaid: every purchase fails as
// declined. Only tests set PaidInTests, which makes a purchase go through to ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum InitializationFailureReason
	{
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	/// <summary>A product's id in each store.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string> ();

		public void Add (string id, params string[] stores)
		{
			foreach (string store in stores)
				ids [store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator ()
		{
			return ids.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		/// <summary>
		/// Always true here; the real product reports what the store returned.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product> ();

		public Product WithID (string id)
		{
			return all.FirstOrDefault (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (IPurchasingModule module)
		{
			return new ConfigurationBuilder ();
		}

		/// <summary>On this Android store, the product's Google Play id is its store id.</summary>
		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs.Where (p => p.Key == GooglePlay.Name).Select (p => p.Value).FirstOrDefault () ?? id;
			products.all.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeId } });
			return this;
		}
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase (Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions (Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T> () where T : IStoreExtension;
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed (InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);

		void OnPurchaseFailed (Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		/// <summary>Only tests set this: purchases then go through instead of being declined.</summary>
		public static bool PaidInTests;

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;

			public ProductCollection products { get; internal set; }

			public void InitiatePurchase (Product product)
			{
				if (PaidInTests)
					listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				else
					listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T> () where T : IStoreExtension
			{
				// Returns the store itself for any extension; it implements only IAppleExtensions,
				// so asking for any other type throws InvalidCastException.
				return (T)(object)this;
			}

			/// <summary>Nothing was bought here, so nothing is restored.</summary>
			public void RestoreTransactions (Action<bool> callback)
			{
				callback (true);
			}
		}

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			// Calls OnInitialized at once, during Initialize, whereas Unity IAP answers later and
			// can call OnInitializeFailed instead.
			listener.OnInitialized (store, store);
		}
	}
}
