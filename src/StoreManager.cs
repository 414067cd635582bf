/*
 * Keeps the player's cash, saved in PlayerPrefs, and handles buying cash packs through Google Play
 * in-app billing. The first instance becomes the static Instance and survives scene loads, and
 * later copies destroy themselves. Awake loads the saved cash, or StartingCash if none is saved,
 * and every change is saved immediately. Buy locks the menu through Loading and sets a status
 * Message. Billing events then add the pack's funds or report failure, and a two-second coroutine
 * unlocks the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour {
	public static StoreManager Instance;

	public int StartingCash;
	public int Cash;
	/// <summary>
	/// Added once in the first instance's Awake, after the saved cash is read.
	/// </summary>
	public int AddedCash;
	/// <summary>
	/// When set, Awake deletes every PlayerPrefs key, not just cash, before reading anything.
	/// </summary>
	public bool Clear;
	
	public string CashString {
		get { return "$" + Cash.ToString("#0"); }
	}
	
	public string Message;
	public string PurchasingMessage;
	public string PurchaseCompleteMessage;
	public string PurchaseFailedMessage;
	public string BillingNotSupportedMessage;

	/// <summary>
	/// Parallel to AndroidItemIdentifiers: the amount at index i is granted for the identifier at
	/// index i.
	/// </summary>
	public List<int> ItemFunds;

	public int FundsOnShare = 5000;

	[Header("Android IAP")]
	
	public bool AndroidBillingSupported = false;
	public string AndroidPublicKey;
	public List<string> AndroidItemIdentifiers;

	private void Awake() {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);

			if (Clear) {
				PlayerPrefs.DeleteAll();
			}

			// The default applies only when no cash key exists, such as on first launch or after
			// Clear.
			Cash = PlayerPrefs.GetInt(PlayerPrefsKeys.Cash, StartingCash);
			// AddFunds also writes the total back, so the loaded amount is saved even when
			// AddedCash is 0.
			AddFunds(AddedCash);
		} else {
			Destroy(gameObject);
		}
	}

	private void Start() {
		// Handlers are attached before init so that a billing-supported event raised early is not
		// missed, which would leave AndroidBillingSupported false.
		GoogleIABManager.billingSupportedEvent += onBillingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += onPurchaseFailedEvent;
		GoogleIAB.init(AndroidPublicKey);
	}
	
	/// <summary>
	/// No sign check is made, so a negative amount lowers cash.
	/// </summary>
	public void AddFunds(int funds) {
		Cash += funds;

		PlayerPrefs.SetInt(PlayerPrefsKeys.Cash, Cash);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// When cash is short, returns false and changes nothing, e.g. cash 100 with funds 150 fails,
	/// while funds 100 leaves 0.
	/// </summary>
	public bool RemoveFunds(int funds) {
		if (Cash < funds) {
			return false;
		}

		Cash -= funds;

		PlayerPrefs.SetInt(PlayerPrefsKeys.Cash, Cash);
		PlayerPrefs.Save();
		
		return true;
	}
	
	public void Buy(int index) {
		Menu.Instance.Loading = true;
		Message = PurchasingMessage;

		if (AndroidBillingSupported) {
			// index picks the product here, and on success the returned sku maps back to the same
			// index in ItemFunds.
			GoogleIAB.purchaseProduct(AndroidItemIdentifiers[index]);
		} else {
			Message = BillingNotSupportedMessage;
			StartCoroutine(DelayLoading());
		}
	}

	private void onBillingSupportedEvent() {
		AndroidBillingSupported = true;
	}

	private void onPurchaseSucceededEvent(string sku) {
		// An sku that is not in the list gives IndexOf -1, which the List indexer rejects with an
		// exception.
		AddFunds(ItemFunds[AndroidItemIdentifiers.IndexOf(sku)]);
		Message = PurchaseCompleteMessage;
		StartCoroutine(DelayLoading());
	}

	private void onPurchaseFailedEvent(string error) {
		Message = PurchaseFailedMessage;
		StartCoroutine(DelayLoading());
	}
	
	/// <summary>
	/// Keeps the status Message on screen and the menu locked for two seconds before unlocking it;
	/// Message itself is not cleared.
	/// </summary>
	private IEnumerator DelayLoading() {
		yield return new WaitForSeconds(2);
		
		Menu.Instance.Loading = false;
	}
}
