/*
 * Handles in-app purchasing through Unity IAP for one non-consumable product. Start calls
 * InitializePurchasing, which registers the product with its Google Play id and starts
 * asynchronous initialization. OnInitialized later stores the controller and extension provider in
 * static fields, and IsInitialized requires both before any purchase or restore. A buy shows the
 * activity indicator; ProcessPurchase or OnPurchaseFailed hides it when the store answers, and the
 * buy path hides it itself on failure. A bought or restored non-consumable removes the banner ad
 * and persists that through Utilities.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using PrideVex;
using SmartLocalization;

public class Purchaser : Singleton<Purchaser>, IStoreListener {

	public Container mycontainer;
	/// <summary>
	/// Static, so store state outlives this component and is shared by every Purchaser; Start skips
	/// initialization once it is set.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	public int purchase_control = 0;
	/// <summary>
	/// Set by RestorePurchases so that ProcessPurchase can tell a restored non-consumable from a
	/// new one and show the restore alert.
	/// </summary>
	public static bool is_restoring = false;

	// All the product ids
	private static string kProductIDConsumable = "consumable";
	private static string kProductIDNonConsumable = "nonconsumable";
	private static string kProductIDSubscription = "subscription";

	// Product names
	private static string kProductNameAppleConsumable = "com.unity3d.test.services.purchasing.consumable";
	private static string kProductNameAppleNonConsumable = "spiral_iap_ra";
	private static string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";

	private static string kProductNameGooglePlayConsumable = "com.unity3d.test.services.purchasing.consumable";
	private static string kProductNameGooglePlayNonConsumable = "spiral_iap_ra";
	private static string kProductNameGooglePlaySubscription = "com.unity3d.test.services.purchasing.subscription";

	void Start ()
	{
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}

	public void InitializePurchasing ()
	{
		if (IsInitialized ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());


		// Only the non-consumable product is added, with its store-specific id mapped to Google
		// Play.
		builder.AddProduct (kProductIDNonConsumable, ProductType.NonConsumable, new IDs () {		
     	    { kProductNameGooglePlayNonConsumable, GooglePlay.Name }
		});
       

		// Returns before the store is ready; the outcome arrives in OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize (this, builder);



	}


	private bool IsInitialized ()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void BuyConsumable ()
	{
		BuyProductID (kProductIDConsumable);
	}


	public void BuyNonConsumable ()
	{
		BuyProductID (kProductIDNonConsumable);
	}


	public void BuySubscription ()
	{
		BuyProductID (kProductIDSubscription);
	}
		
	/// <summary>
	/// The indicator is shown first; each failure branch hides it, while a started purchase leaves
	/// it for ProcessPurchase or OnPurchaseFailed to hide.
	/// </summary>
	void BuyProductID (string productId)
	{
		ShowActivity ();
		try {
			if (IsInitialized ()) {
				Product product = m_StoreController.products.WithID (productId);

				if (product != null && product.availableToPurchase) {
					Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
					m_StoreController.InitiatePurchase (product);
				} else {
					HideActivity ();
					Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			} else {
				HideActivity ();
				Debug.Log ("BuyProductID FAIL. Not initialized.");
			}
		} catch (Exception e) {
			HideActivity ();
			Debug.Log ("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	public void RestorePurchases ()
	{
		ShowActivity ();
		// Raised before the initialization check; the Apple restore callback and ProcessPurchase
		// clear it.
		is_restoring = true;
		if (!IsInitialized ()) {
			HideActivity ();
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log ("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			// Restored items come back through ProcessPurchase; this callback only clears the flag
			// and hides the indicator.
			apple.RestoreTransactions ((result) => {
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				is_restoring = false;
				HideActivity ();
			});
		} else {
			HideActivity ();
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	//
	// --- IStoreListener
	//

	public void  OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");

		// Setting both makes IsInitialized true, which enables BuyProductID and RestorePurchases.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// This path only logs; the controller stays null, so purchases keep taking the
		// not-initialized branch.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}


	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		HideActivity ();
		// Ids are compared ordinally with the constants, so the case must match exactly.
		if (string.Equals (args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal)) {

			Debug.Log (string.Format ("ProcessPurchase1: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		} else if (string.Equals (args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal)) {

			// The flag is cleared before the localized alert, so one restore shows it once.
			if (is_restoring) {
				is_restoring = false;
				Utilities.ShowAlert (
					LanguageManager.Instance.GetTextValue ("SmartLocalization.IapTitle"),
					LanguageManager.Instance.GetTextValue ("SmartLocalization.IapBody"));
			}
			// If the banner is not removed yet (in the recovery scenario), destroy it now 
			if (!Utilities.bannerRemoved)
				Heyzap.HZBannerAd.Destroy ();
			// Persists the flag in PlayerPrefs so later runs can read it back with
			// Utilities.Check.
			Utilities.RemoveBanner ();
			Debug.Log (string.Format ("ProcessPurchase2: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		} else if (string.Equals (args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("ProcessPurchase3: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		} else {
			is_restoring = false;
			Debug.Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Every branch returns Complete, unrecognized ids included, which marks the transaction as
		// finished for Unity IAP.
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// Hides the indicator that BuyProductID left showing and logs the store-specific id with the
	/// reason.
	/// </summary>
	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		HideActivity ();
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));
	}

	public void ShowActivity ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator ();
	}

	public void HideActivity ()
	{
		Handheld.StopActivityIndicator ();
	}
}
