/*
 * Each time the object is enabled, shows the description, price and icon of one randomly chosen
 * product from productId that has not yet been bought.
 */
using SIS;
using UnityEngine;
using UnityEngine.UI;

public class MyOfferScript : MonoBehaviour
{


    public string[] productId;
    public Text DescriptionField;
    public Text PriceField;
    public Image IconField;
    IAPObject obj;


    public void Start()
    {
        obj = IAPManager.GetIAPObject("coin_pack1");

    }
    public void OnEnable()
    {
        UpdateOffer();
    }

    public void UpdateOffer()
    {
         if (productId.Length > 0)
        {
            // A product with a purchase count above zero causes a fresh draw by recursion; an
            // empty productId leaves the fields unchanged.
            obj = IAPManager.GetIAPObject(productId[Random.Range(0, productId.Length)]);
            if (DBManager.GetPurchase(obj.id) > 0)
            {
                UpdateOffer();
            }
            else
            {
                DescriptionField.text = obj.description;
                PriceField.text = obj.realPrice;
                IconField.sprite = obj.icon;
            }
        }
    }
}
