/*
 * Shows one dog's detail view. SetDog stores the dog and loads its ranked items into the
 * ItemsController. Disp reads that dog, spawns its prefab, and fills the name, personality, tap
 * count and attached meters. While the panel is active, a press outside objects tagged
 * NoTouchControl triggers the dog's animation and sound. Close hides the panel and destroys the
 * spawned dog, and the tutorial panel opens half a second after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class DogDetailPanel : MonoBehaviour {

	private Dog dog;
	private GameObject dogObj;
	private Animator anim;
	public GameObject backPanel;
	private AudioSource audioS;
	public Text dNametxt;
	public Text personarityTxt;
	public Text tapCountTxt;
	public ItemsController itemsCtrl;
	public Image[] attachedMeters;
	public GameObject tutorialPanel;

	void Start () {
		StartCoroutine (DispTutorial ());
	}

	IEnumerator DispTutorial (){
		yield return new WaitForSeconds (0.5f);
		tutorialPanel.SetActive (true);
	}


	/// <summary>
	/// Raycasts every UI element under pos through the current EventSystem and returns true as soon
	/// as one hit carries the NoTouchControl tag, so presses on such controls don't animate the
	/// dog.
	/// </summary>
	bool IsPointerOverCloseButton(Vector2 pos)
	{
		PointerEventData pointer = new PointerEventData(EventSystem.current);
		pointer.position = pos;
		List<RaycastResult> RaycastResults = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointer, RaycastResults);
		foreach (RaycastResult result in RaycastResults)
		{
			if (result.gameObject.tag == "NoTouchControl")
			{ return true; }
		}
		return false;
	}

	// Update is called once per frame
	void Update () {
		// Pressing sets the action trigger and the loop flag and plays the dog's sound; releasing
		// clears loop, so the animation keeps looping only while the button is held.
		if (Input.GetMouseButtonDown (0)) {
			if (!IsPointerOverCloseButton(Input.mousePosition)){
				anim.SetTrigger ("action");
				anim.SetBool ("loop",true);
				audioS.Play ();
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			anim.SetBool ("loop",false);
		}
	}

	public void SetDog(Dog d){
		dog = d;
		Dictionary<Item, int> items = InventoryControl.GetOwnItems ();
		List<Item> keys =   new List<Item>(items.Keys);
		List<Item> keepItems = keys.FindAll (c => c.ownerId == d.id);
		Item[] itemRanks = new Item[3];
		int[] itemCounts = new int[3];
		// Slot i holds the dog's item of rank i+1; a rank the dog has no item for leaves a null
		// entry and count 0, which ItemButton shows as an empty gray slot.
		for (int i = 0; i < 3; i++) {
			Item item = keepItems.Find (c => c.rank == (i+1));
			if (item != null) {
				itemRanks [i] = item;
				itemCounts [i] = items [item];
			}
		}
		itemsCtrl.SetItems(itemRanks,itemCounts);
	}

	public void Disp(){
		backPanel.SetActive (true);
		dogObj = Instantiate (Resources.Load<GameObject> ("Dog/" + dog.id));
		dogObj.transform.SetParent (this.transform,false);
		dogObj.transform.localPosition = new Vector2 (0f, 1.15f);

		dNametxt.text = dog.name;
		personarityTxt.text = dog.personality;
		DogTapCount dogTap = InventoryControl.GetDogTapCount ();
		// Meters are first reset as for a tap count of 0, so a dog with no saved tap record shows
		// empty meters.
		DispAttachedMeter (0);
		if (dogTap != null) {
			DogAndTap tap = dogTap.dogTaps.Find (c => c.dogId == dog.id);
			if (tap != null) {
				tapCountTxt.text = tap.tap.ToString("#,##0");
				DispAttachedMeter (tap.tap);
			} else {
				tapCountTxt.text = "0";
			}
		} else {
			tapCountTxt.text = "0";
		}
		anim = dogObj.GetComponent<Animator> ();
		audioS = dogObj.GetComponent<AudioSource> ();
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// Splits the tap count over consecutive meters bounded by Const.AttachedMeterTable: meter 0
	/// covers 0 up to entry 0, and meter k covers entry k-1 up to entry k. With entries 100 and
	/// 300, tap 150 gives meter 0 a ratio of 1.5 and meter 1 (150-100)/200 = 0.25. Each meter whose
	/// fill reaches 1 shows its first child.
	/// </summary>
	private void DispAttachedMeter(int tap){
		foreach (Image meter in attachedMeters) {
			meter.fillAmount = 0f;
		}
		attachedMeters [0].fillAmount = (float)tap / (float)Const.AttachedMeterTable[0];
		if (tap > Const.AttachedMeterTable[0]) {
			attachedMeters [1].fillAmount = (float)(tap - Const.AttachedMeterTable[0]) / (float)(Const.AttachedMeterTable[1] - Const.AttachedMeterTable[0]);
		}
		if (tap > Const.AttachedMeterTable[1]) {
			attachedMeters [2].fillAmount = (float)(tap - Const.AttachedMeterTable[1]) / (float)(Const.AttachedMeterTable[2] - Const.AttachedMeterTable[1]);
		}
		if (tap > Const.AttachedMeterTable[2]) {
			attachedMeters [3].fillAmount = (float)(tap - Const.AttachedMeterTable[2]) / (float)(Const.AttachedMeterTable[3] - Const.AttachedMeterTable[2]);
		}
		if (tap > Const.AttachedMeterTable[3]) {
			attachedMeters [4].fillAmount = (float)(tap - Const.AttachedMeterTable[3]) / (float)(Const.AttachedMeterTable[4] - Const.AttachedMeterTable[3]);
		}

		foreach (Image meter in attachedMeters) {
			if (meter.fillAmount >= 1f) {
				meter.transform.GetChild (0).gameObject.SetActive (true);
			} else {
				meter.transform.GetChild (0).gameObject.SetActive (false);
			}
		}
	}

	public void Close(){
		backPanel.SetActive (false);
		Destroy (dogObj);
		this.gameObject.SetActive (false);
	}
}
