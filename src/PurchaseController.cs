/*
 * Drives the purchase dialog. A shop button hands it an item through SetShopItem and then shows it
 * with Disp. Purchase checks the saved money against the price, then deducts the price and saves
 * ownership. It then refreshes the ShopManager's list and money display and hides the dialog. If
 * the money falls short, it shows an error dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour {
	private ShopItem shopItem;
	public Text nameText;
	public Text contentText;
	public Image shopItemImage;
	public GameObject errorDialog;

	// Use this for initialization
	void Start () {
		errorDialog.SetActive (false);
	}

	void Update() {
		// While the error dialog is visible, any left click or tap closes both the error dialog
		// and the purchase dialog.
		if (errorDialog.activeSelf) {
			if (Input.GetMouseButtonDown(0)) {
				errorDialog.SetActive(false);
				gameObject.SetActive(false);
			}
		}
	}

	public void SetShopItem (ShopItem s){
		shopItem = s;
		nameText.text = shopItem.name;
		contentText.text = s.content;
		// The check is an exact type match, so only objects whose runtime type is BackGround use
		// the thumbnail folder.
		if (shopItem.GetType () == typeof(BackGround)) {
			shopItemImage.sprite = Resources.Load<Sprite> ("BackGround/Thumbnail/" + shopItem.id);
		}else {
			shopItemImage.sprite = Resources.Load<Sprite> ("ShopItem/" +  shopItem.id);
		}
	}



	public void Disp(){
		gameObject.SetActive (true);
	}

	public void Close(AudioClip clip){
		GetComponent<AudioSource>().PlayOneShot(clip);
		StartCoroutine(Hide());

	}

	/// <summary>
	/// Deactivating this object also stops its AudioSource, so the 0.3 s delay lets the click sound
	/// play first.
	/// </summary>
	private System.Collections.IEnumerator Hide() {
		yield return new WaitForSeconds(0.3f);

		transform.gameObject.SetActive(false);
	}

	public void Purchase(AudioClip clip){
		int currentPossesionMoney = PlayerPrefs.GetInt (Const.prefPossesionMoney);
		GetComponent<AudioSource>().PlayOneShot(clip);
		// A missing money key reads as 0, so with no saved money any item priced above 0 opens the
		// error dialog.
		if (currentPossesionMoney >= shopItem.price) {
			currentPossesionMoney -= shopItem.price;
			PlayerPrefs.SetInt (Const.prefPossesionMoney,currentPossesionMoney);
			// Only background purchases rebuild the list, and this removes the background just
			// bought because owned backgrounds are skipped.
			if (shopItem.GetType () == typeof(BackGround)){
				InventoryControl.SaveOwnBackGround((BackGround)shopItem);
				FindObjectOfType<ShopManager> ().ReloadList ();
			}else{
				InventoryControl.SaveOwnShopItem(shopItem);
			}

			FindObjectOfType<ShopManager> ().DispPossesionMoney ();
			StartCoroutine(Hide());
		} else {
			errorDialog.SetActive (true);
		}
	}



}
