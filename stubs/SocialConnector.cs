// Stand-in for the SocialConnector plugin (the phone's share sheet): the share is printed.
using UnityEngine;

public static class SocialConnector {

	// Line breaks in the text are printed as \n so the share stays on one line.
	public static void Share (string text, string url, string imagePath) {
		Debug.Log ("SocialConnector: share \"" + text.Replace ("\n", "\\n") + "\" " + url + " " + imagePath);
	}
}
