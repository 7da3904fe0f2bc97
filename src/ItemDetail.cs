/*
 * Fills the item detail popup and hides it on the next mouse press anywhere. Items whose ownerId
 * equals Const.shopItemKey take their sprite from ShopItem/, others from Item/.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDetail : MonoBehaviour {

	public Text nameTxt;
	public Text contentTxt;
	public Text countTxt;
	public Image itemImage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			this.gameObject.SetActive (false);
		}
	}

	public void DispItemDetail(Item item,int count){
		nameTxt.text = item.name;
		contentTxt.text = item.content;
		countTxt.text = count.ToString();
		if (item.ownerId == Const.shopItemKey) {
			itemImage.sprite = Resources.Load<Sprite> ("ShopItem/"+item.id);
		} else {
			itemImage.sprite = Resources.Load<Sprite> ("Item/"+item.id);
		}
	}
}
