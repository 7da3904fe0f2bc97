using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateRoomControl : MonoBehaviour
{
	public GameObject roomObj;
	public GameObject content;

	// Use this for initialization
	void Start ()
	{
		// One room entry is built per kept dog, so an empty list leaves the content container with
		// no children.
		List<Dog> ownedDogs = InventoryControl.GetKeepDogs ();
		foreach (Dog d in ownedDogs) {
			GameObject go = Instantiate (roomObj);
			go.GetComponent<StartGame> ().setRoomId (d.id);
			// Passing false keeps the prefab's local layout, so the entry is sized by the content
			// container rather than by its world position.
			go.transform.SetParent (content.transform, false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
