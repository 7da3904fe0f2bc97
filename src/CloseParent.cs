using UnityEngine;

/// <summary>
/// Close button of a panel: hides its parent and then runs the event set by the panel's owner.
/// </summary>
public class CloseParent : MonoBehaviour {

	private System.Action closeEvent;

	public void SetCloseEvent (System.Action action){
		closeEvent = action;
	}

	public void Close (){
		transform.parent.gameObject.SetActive (false);
		if (closeEvent != null) {
			closeEvent ();
		}
	}
}
