/*
 * Sets up in-app purchasing through ASCSDKInterface and passes purchase results to
 * BillingController or to a caller's callback. InitializePurchasing copies the serialized bill
 * data into ASCPayParams, initializes the SDK, attaches login, logout, pay and video handlers, and
 * then logs in. Readiness is judged only by whether any products were copied. BuyProductID looks
 * up a product by id and calls Pay. The IStoreListener methods store the Unity IAP controller and
 * extensions and report purchase results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Linq;

public class Purchaser : Singleton<Purchaser>, IStoreListener
{
	public class IAPItemEntry
	{
		public string id;

		public string MarketPriceAndCurrency;

		public IAPItemEntry(string id, string MarketPriceAndCurrency)
		{
			this.id = id;
			this.MarketPriceAndCurrency = MarketPriceAndCurrency;
		}
	}

	public AbstractItem[] items;

	/// <summary>
	/// Assigned only in OnInitialized; it is static, so every instance shares it.
	/// </summary>
	public static IStoreController m_StoreController;

	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// Holds successful purchases that arrive while no purchase popup can receive them, so they can
	/// be handled later.
	/// </summary>
	public List<string> restoredProducts = new List<string>();

	public AbstractIapBehaviour behaviour;

	/// <summary>
	/// Replaced on each BuyProductID call, including with null, and never cleared, so
	/// ProcessPurchase uses whichever callback was set last.
	/// </summary>
	internal Action<string, bool> _callback;

	/// <summary>
	/// Doubles as the readiness flag: IsInitialized is true once this holds at least one product.
	/// </summary>
	public List<ASCPayParams> AscBillProducts = new List<ASCPayParams>();

	[SerializeField]
	private AscBillData[] _ascBillData;

	private bool _ascLogin;

	private List<IAPItemEntry> entries;

	/// <summary>
	/// Set when Unity IAP initialization fails and never reset here.
	/// </summary>
	public static bool FirstInitFailed;

	private static Action<bool> awn;

	/// <summary>
	/// Publishes this object as the singleton instance as soon as it is constructed, before Start
	/// runs.
	/// </summary>
	public Purchaser()
	{
		Singleton<Purchaser>.Instance = this;
	}

	public void Start()
	{
		if (!IsInitialized())
		{
			InitializePurchasing();
		}
	}

	public List<IAPItemEntry> GetBuyableItems()
	{
		return null;
	}

	public void InitializePurchasing()
	{
		if (!IsInitialized())
		{
			// With an empty _ascBillData, no products are added, IsInitialized stays false, and
			// every later call repeats the SDK setup.
			AscBillData[] ascBillData = _ascBillData;
			foreach (AscBillData ascBillData2 in ascBillData)
			{
				ASCPayParams aSCPayParams = new ASCPayParams();
				aSCPayParams.productId = ascBillData2.productId;
				aSCPayParams.productName = ascBillData2.productName;
				aSCPayParams.productDesc = ascBillData2.productDesc;
				aSCPayParams.price = ascBillData2.price;
				aSCPayParams.buyNum = ascBillData2.buyNum;
				aSCPayParams.coinNum = ascBillData2.coinNum;
				aSCPayParams.serverId = ascBillData2.serverId;
				aSCPayParams.serverName = ascBillData2.serverName;
				aSCPayParams.roleId = ascBillData2.roleId;
				aSCPayParams.roleName = ascBillData2.roleName;
				aSCPayParams.roleLevel = ascBillData2.roleLevel;
				aSCPayParams.payNotifyUrl = ascBillData2.payNotifyUrl;
				aSCPayParams.vip = ascBillData2.vip;
				AscBillProducts.Add(aSCPayParams);
			}
			// The handlers are attached before Login so that the login result has somewhere to go.
			ASCSDKInterface.Instance.Init();
			ASCSDKInterface.Instance.OnLoginSuc = (ASCSDKInterface.LoginSucHandler)delegate(ASCLoginResult result)
			{
				OnASCLoginSuc(result);
			};
			ASCSDKInterface.Instance.OnLogout = (ASCSDKInterface.LogoutHandler)delegate
			{
				OnASCLogout();
			};
			// These use +=, so each repeated setup adds another subscription.
			ASCSDKInterface.Instance.OnPayCallBack += BillingController.instance.OnFinishTransaction;
			ASCSDKInterface.Instance.OnVideoCallBack += ASCSDKManager.Instance.VideoCallback;
			ASCSDKInterface.Instance.Login();
		}
	}

	private void OnFinishBuy(bool success, string item)
	{
		// If a loading screen is showing or no DonatPopup exists, a success is queued in
		// restoredProducts. A failure in that case is dropped.
		if (!LoadingScreen.IS_LOADING_NOW && Singleton<DonatPopup>.Instance != null)
		{
			BillingController.instance.OnFinishTransaction(item, success);
		}
		else if (success)
		{
			Debug.LogError("Add " + item);
			restoredProducts.Add(item);
		}
	}

	public bool IsInitialized()
	{
		return AscBillProducts.Count > 0;
	}

	public bool BuyProductID(string productId, Action<string, bool> callback = null)
	{
		// The callback is stored before the readiness check, so it is kept even when this method
		// returns false.
		_callback = callback;
		if (IsInitialized())
		{
			// If several products share an id, the first one copied from _ascBillData is used.
			ASCPayParams aSCPayParams = AscBillProducts.FirstOrDefault((ASCPayParams element) => element.productId.Equals(productId));
			if (aSCPayParams != null)
			{
				ASCSDKInterface.Instance.Pay(aSCPayParams);
				return true;
			}
			Debug.LogError("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase" + productId);
			return false;
		}
		Debug.Log("BuyProductID FAIL. Not initialized.");
		return false;
	}

	public bool RestorePurchases()
	{
		if (!IsInitialized())
		{
			return false;
		}
		// Restoring is attempted only on iPhone and macOS players. It relies on the extension
		// provider that OnInitialized stored.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			IAppleExtensions extension = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			extension.RestoreTransactions(delegate(bool result)
			{
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
			return true;
		}
		Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		return false;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		FirstInitFailed = true;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A stored callback takes the place of BillingController. Either way, the purchase is
		// reported as complete.
		if (_callback != null)
		{
			_callback(args.purchasedProduct.definition.id, true);
		}
		else
		{
			BillingController.instance.OnFinishTransaction(args);
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// Failures always go to BillingController, even when a callback was given to BuyProductID.
		BillingController.instance.OnFinishTransaction(product.definition.id, false);
		Debug.Log($"OnPurchaseFailed: FAIL. Product: '{product.definition.storeSpecificId}', PurchaseFailureReason: {failureReason}");
	}

	private void OnASCLoginSuc(ASCLoginResult result)
	{
		// A switched account counts as a successful login, the same as a normal login. Only a
		// failed result clears the flag.
		if (!result.isSuc)
		{
			_ascLogin = false;
		}
		else if (result.isSwitchAccount)
		{
			_ascLogin = true;
		}
		else
		{
			_ascLogin = true;
		}
	}

	private void OnASCLogout()
	{
		_ascLogin = false;
	}
}
