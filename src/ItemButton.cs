/*
 * One item slot. SetItem first resets the slot to gray with no image, then shows the item's sprite
 * from Resources Item/ when an item is given. DispDetail plays the click sound and opens the
 * shared detail panel, but only for a filled slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {

	private Item item;
	private int itemCount;
	public Image backImage;
	public Image itemImage;
	private GameObject itemDetail;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Initialize(){
		item = null;
		itemCount = 0;
		backImage.color = Color.gray;
		itemImage.sprite = null;
		itemImage.enabled = false;
	}

	public void SetItem(Item itm,int cnt){
		Initialize ();
		item = itm;
		itemCount = cnt;
		if (item != null) {
			backImage.color = Color.white;
			itemImage.sprite = Resources.Load<Sprite> ("Item/"+item.id);
			itemImage.enabled = true;

		}

	}

	public void SetDetailPanel(GameObject obj){
		itemDetail = obj;
	}

	public void DispDetail(){
		if (item != null) {
			GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource> ().clip);
			itemDetail.SetActive (true);
			itemDetail.GetComponent<ItemDetail> ().DispItemDetail (item,itemCount);
		}
	}
}
