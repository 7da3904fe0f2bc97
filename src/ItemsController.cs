/*
 * Hands the detail panel to each item button at Start and fills the buttons from SetItems; the
 * array passed in must have no more entries than there are buttons.
 */
using UnityEngine;

public class ItemsController : MonoBehaviour {

	public GameObject itemDetailPanel;
	private Item[] items = new Item[3];
	public ItemButton[] itemImageButton;

	// Use this for initialization
	void Start () {
		foreach (ItemButton btn in itemImageButton) {
			btn.SetDetailPanel (itemDetailPanel);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetItems(Item[] itms,int[] itemCounts){
		items = itms;
		int cnt = 0;
		foreach (Item item in items) {
			itemImageButton [cnt].SetItem (item, itemCounts[cnt]);
			cnt++;
		}
	}
}
