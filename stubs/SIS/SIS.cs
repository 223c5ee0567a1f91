// Stand-in for the SIS in-app purchase kit (namespaces SIS and SIS.SimpleJSON). It is the billing
// stand-in: funds, player data and purchase counts are kept in PlayerPrefs, nothing is ever paid
// for, and only a test's own call to SetPurchase can record a purchase.
using System;
using System.Linq;
using UnityEngine;

namespace SIS.SimpleJSON
{
	public class JSONNode
	{
		public virtual string Value => "";
		public int AsInt => int.TryParse(Value, out int value) ? value : 0;
	}

	public class JSONData : JSONNode
	{
		readonly string data;
		public JSONData(int value) => data = value.ToString();
		public JSONData(string value) => data = value;
		public override string Value => data;
	}
}

namespace SIS
{
	using SIS.SimpleJSON;

	public static class DBManager
	{
		public static int GetFunds(string currency) => PlayerPrefs.GetInt("funds_" + currency);
		public static void SetFunds(string currency, int amount) => PlayerPrefs.SetInt("funds_" + currency, amount);
		public static JSONNode GetPlayerData(string key) => new JSONData(PlayerPrefs.GetString("data_" + key));
		public static void SetPlayerData(string key, JSONNode data) => PlayerPrefs.SetString("data_" + key, data.Value);
		public static int GetPurchase(string id) => PlayerPrefs.GetInt("purchase_" + id);
		public static bool isPurchased(string id) => GetPurchase(id) > 0;
		public static void SetPurchase(string id, int amount) => PlayerPrefs.SetInt("purchase_" + id, amount);
	}

	[Serializable]
	public class IAPObject
	{
		public string id, description, realPrice;
		public Sprite icon;
	}

	// The shop's product list, Resources/IAPProducts.
	public class IAPProducts : ScriptableObject
	{
		public IAPObject[] products;
	}

	public static class IAPManager
	{
		public static event Action<string> purchaseSucceededEvent, purchaseFailedEvent;

		public static IAPObject GetIAPObject(string id)
			=> ((IAPProducts)Resources.Load("IAPProducts", typeof(IAPProducts))).products.FirstOrDefault(p => p.id == id);

		// No store is reached: every purchase is refused.
		public static void PurchaseProduct(string id)
		{
			Engine.Print("Purchase refused: " + id);
			purchaseFailedEvent?.Invoke("Purchase failed: the store is not available.");
		}
	}
}
