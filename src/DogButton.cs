using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One owned dog in the collection list; a click opens that dog's detail panel.
/// </summary>
public class DogButton : MonoBehaviour {

	public Text nameText;
	private Dog dog;
	private DogDetailPanel detailPanel;

	public void SetDog (Dog d){
		dog = d;
		nameText.text = dog.name;
	}

	public void SetDetailPanel (DogDetailPanel panel){
		detailPanel = panel;
	}

	public void Click (){
		detailPanel.SetDog (dog);
		detailPanel.Disp ();
	}
}
