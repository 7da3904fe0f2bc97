/*
 * Represents one row in the shop list. It shows an item's name, image and formatted price, and
 * when tapped it passes the item to the PurchaseController and opens that dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemButton : MonoBehaviour {
	private PurchaseController purchaseCtrl;
	private ShopItem shopItem;
	public Text nameText;
	public Text priceText;
	public Image shopItemImage;


	public void SetPurchaseCtrl(PurchaseController pctrl){
		purchaseCtrl = pctrl;
	}
	public void SetShopItem (ShopItem s){
		shopItem = s;
		nameText.text = shopItem.name;
		if (s.GetType () == typeof(BackGround)) {
			shopItemImage.sprite = Resources.Load<Sprite> ("BackGround/Thumbnail/" + shopItem.id);
		}else {
			shopItemImage.sprite = Resources.Load<Sprite> ("ShopItem/" +  shopItem.id);
		}
		// The price gets thousands separators and no decimals. For example, 12500 shows as
		// "12,500".
		priceText.text = shopItem.price.ToString ("#,##0");
	}

	public void ClickShopItem(){
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
		// SetPurchaseCtrl must have been called first, as ShopManager does when it builds each
		// row.
		purchaseCtrl.SetShopItem (shopItem);
		purchaseCtrl.Disp ();
	}

}
