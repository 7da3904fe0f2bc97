/*
 * Fills the dog list at scene start. For each dog in Const.dogs, in order, a kept dog gets a
 * DogButton wired to the detail panel and any other dog a placeholder button, and three more
 * placeholders follow at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class DogListManager : MonoBehaviour {

	public GameObject dogButton;
	public GameObject content;
	public DogDetailPanel dogDetailPanel;
	public GameObject notGetButton;

	void Awake () {
		List<Dog> keepDogs = InventoryControl.GetKeepDogs ();
		foreach (Dog dog in Const.dogs) {
			if (keepDogs.IndexOf (dog) >= 0) {
				GameObject btn = Instantiate (dogButton);
				btn.GetComponent<DogButton> ().SetDog (dog);
				btn.GetComponent<DogButton> ().SetDetailPanel (dogDetailPanel);
				btn.transform.SetParent (content.transform, false);
			} else {
				GameObject btn = Instantiate (notGetButton);
				btn.transform.SetParent (content.transform, false);
			}
		}
		for (int i = 0; i < 3; i++) {
			GameObject btn = Instantiate (notGetButton);
			btn.transform.SetParent (content.transform, false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
