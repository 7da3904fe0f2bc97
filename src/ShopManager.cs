/*
 * Builds the shop list under the content object by making one ShopItemButton per item, each linked
 * to the shared purchase dialog. It also shows the saved money. ReloadList rebuilds the rows after
 * a background purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ShopManager : MonoBehaviour {
	public GameObject shopItemButton;
	public GameObject content;
	public PurchaseController purchaseCtrl;
	public Text possesionMoneyTxt;

	// Use this for initialization
	void Awake () {
		DispShopItem ();
		DispBackGround ();
		DispPossesionMoney ();
	}

	//ショップアイテムを表示する
	private void DispShopItem() {
		var keepDogs = InventoryControl.GetKeepDogs();

		// An item whose effect raises love level is listed only when its effectParam matches the
		// id of a kept dog.
		foreach (var s in Const.shopItems) {

			//飼っていない犬の愛情度アップアイテムは表示しない（愛情度）
			if (s.itemEffect == ShopItem.ITEM_EFFECT.LOVE_LEVEL && keepDogs.FindIndex(c => c.id == s.effectParam) < 0) {
				continue;
			}

			var button = Instantiate (shopItemButton);
			button.GetComponent<ShopItemButton> ().SetShopItem (s);
			button.GetComponent<ShopItemButton> ().SetPurchaseCtrl (purchaseCtrl);
			button.transform.SetParent (content.transform, false);
		}
	}

	//背景画像を表示
	private void DispBackGround() {
		var haveIds = InventoryControl.GetOwnBackGroundIds ();
		// Backgrounds already owned are left out, so each background can be bought only once
		// through this list.
		foreach (var b in Const.backgroundItems) {
			if (haveIds.Contains (b.id)) {
				continue;
			}
			var button = Instantiate (shopItemButton);
			button.GetComponent<ShopItemButton> ().SetShopItem (b);
			button.GetComponent<ShopItemButton> ().SetPurchaseCtrl (purchaseCtrl);
			button.transform.SetParent (content.transform, false);
		}
	}

	public void DispPossesionMoney(){
		possesionMoneyTxt.text = PlayerPrefs.GetInt (Const.prefPossesionMoney, 0).ToString ("#,##0");
	}

	public void ReloadList(){
		// Destroy takes effect at the end of the frame, so the old rows are still children while
		// the new ones are added.
		foreach (Transform child in content.transform) {
		    Destroy (child.gameObject);
		}
		DispShopItem ();
		DispBackGround ();
	}
}
