/*
 * Runs the remove-ads offer: the buy button shows only while the product is unowned, openPurchase
 * fills a panel with its icon and price, and PuchaseNow starts the purchase. Success and failure
 * arrive through IAPManager events, which are handled only while this is enabled with the button
 * visible.
 */
using UnityEngine;
using SIS;
using UnityEngine.UI;

public class RemoveAdsScript : MonoBehaviour {

	public string Product_id; 
	public GameObject btnRemoveAds;
	public GameObject pnlPurchaseResult;
	public GameObject pnlRemoveAds;
	public Image imgIcon;
	public Text txtPrice;
	public Text txtConfirmation;
	IAPObject obj;

	// Use this for initialization
	void Start ()
	{
		obj = IAPManager.GetIAPObject(Product_id);
		// A purchase count below 1 means not owned.
		btnRemoveAds.SetActive(DBManager.GetPurchase(Product_id)<1);
	}

	void OnEnable()
	{
		if(!btnRemoveAds.activeSelf)
			return;

		IAPManager.purchaseSucceededEvent += PurchaseSuccessful;
		IAPManager.purchaseFailedEvent += PurchaseFailed;
	}

	void OnDisable()
	{
		// The null check covers the button being destroyed before this object during teardown.
		if(btnRemoveAds==null || !btnRemoveAds.activeSelf)
			return;

		IAPManager.purchaseSucceededEvent -= PurchaseSuccessful;
		IAPManager.purchaseFailedEvent -= PurchaseFailed;

	}

	void PurchaseSuccessful(string id)
	{
		// Contains also matches any id that includes Product_id. The failure handler below reports
		// every error without checking an id.
		if(id.Contains(Product_id))
		{
			pnlRemoveAds.SetActive(false);
			btnRemoveAds.SetActive(false);
			pnlPurchaseResult.SetActive(true);
			txtConfirmation.text = "Ads have been Removed \nFrom Game.";
		}
	}

	void PurchaseFailed(string error)
	{
		pnlRemoveAds.SetActive(false);
		pnlPurchaseResult.SetActive(true);
		txtConfirmation.text = error;
	}

	public void PuchaseNow()
	{
		IAPManager.PurchaseProduct(Product_id);
	}

	public void openPurchase()
	{
		pnlRemoveAds.SetActive(true);
		imgIcon.sprite	 = obj.icon;
		txtPrice.text = obj.realPrice;
	}
}
