// Stand-in for the Google Analytics v3 Unity plugin: events are printed, not sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public void LogEvent (string category, string action, string label, long value) {
		Debug.Log ("GoogleAnalytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
