/*
 * Stands in for the player and the screen around Engine. Start registers the scenes, loads scene
 * 0, runs two frames and prints. Run turns one text command into a button click, a tap, a wait,
 * the back key or pause/resume, advances frames as needed and prints again; an unknown command
 * prints an error and skips the print. Print walks Engine.SceneObjects and writes one line for
 * each active button, enabled text, enabled collider and visible image.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part: registers the scenes and the assets, runs frames, takes the player's commands
/// and prints what the screen shows.
/// </summary>
public class Host {

	private TextWriter output;

	/// <summary>
	/// Program stops reading input once this turns true, and "wait" stops running frames early.
	/// </summary>
	public bool Quit { get { return Engine.quit; } }

	public Host (TextWriter output) {
		this.output = output;
		// Engine writes to the same writer, so its own output interleaves with the printed
		// screens.
		Engine.output = output;
	}

	public void Start () {
		Scenes.Register ();
		SceneManager.LoadScene (0);
		// The first frame builds scene 0, the second starts it.
		Engine.Frame ();
		Engine.Frame ();
		Print ();
	}

	public void Run (string command) {
		string[] a = command.Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) {
			return;
		}
		float x, y;
		int n = 1;
		// "click NAME" leaves n at 1, and "click NAME 2" picks the second match. A third token
		// that is not an int drops through to the unknown-command branch, and tokens after a valid
		// third one are ignored.
		if (a [0] == "click" && a.Length >= 2 && (a.Length == 2 || int.TryParse (a [2], out n))) {
			Button button = FindButton (a [1], n);
			if (button == null) {
				// The number appears in the message only when it is above 1.
				output.WriteLine ("no button " + a [1] + (n > 1 ? " " + n : ""));
				return;
			}
			button.onClick.Invoke ();
			Engine.Frame ();
		} else if (a [0] == "tap" && a.Length == 3 && Number (a [1], out x) && Number (a [2], out y)) {
			Engine.Tap (new Vector2 (x, y));
		} else if (a [0] == "wait" && a.Length == 2 && Number (a [1], out x)) {
			// Each second is 30 frames: "wait 1.5" runs 45 frames. "wait 0.01" rounds to 0 frames
			// but still prints the screen.
			for (int i = Mathf.RoundToInt (x * 30f); i > 0 && !Quit; i--) {
				Engine.Frame ();
			}
		} else if (a [0] == "back" && a.Length == 1) {
			// One more frame, so a scene the key loads has started.
			Engine.Back ();
			Engine.Frame ();
		} else if ((a [0] == "pause" || a [0] == "resume") && a.Length == 1) {
			// Both commands pass a flag to the same call, true for pause and false for resume.
			Engine.Pause (a [0] == "pause");
			Engine.Frame ();
		} else {
			// Returns before Print, so a bad command shows no screen.
			output.WriteLine ("unknown command: " + command.Trim ());
			return;
		}
		Print ();
	}

	private static bool Number (string s, out float f) {
		// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
		return float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	// The n-th (1-based) active button of that name.
	private Button FindButton (string name, int n) {
		foreach (GameObject go in Engine.SceneObjects ()) {
			Button b = go.GetComponent<Button> ();
			// n is counted down only for active buttons with that name. An n of 0 or less goes
			// negative and never reaches 0, so "click X 0" reports "no button X".
			if (b != null && go.name == name && go.activeInHierarchy && --n == 0) {
				return b;
			}
		}
		return null;
	}

	public void Print () {
		output.WriteLine ("--");
		foreach (GameObject go in Engine.SceneObjects ()) {
			if (!go.activeInHierarchy) {
				continue;
			}
			if (go.GetComponent<Button> () != null) {
				output.WriteLine ("[" + go.name + "]");
			}
			Text text = go.GetComponent<Text> ();
			if (text != null && text.enabled) {
				output.WriteLine (go.name + ": " + text.text.Replace ("\n", "\\n"));
			}
			BoxCollider2D box = go.GetComponent<BoxCollider2D> ();
			if (box != null && box.enabled) {
				Animator anim = go.GetComponent<Animator> ();
				// TrimEnd drops the trailing space left when the object has no Animator.
				output.WriteLine ((go.name + " " + Point (go) + " " + (anim != null ? anim.Describe () : "")).TrimEnd ());
			}
			Image img = go.GetComponent<Image> ();
			// Images with neither a sprite nor a partial fill are skipped. A bar at 0.25 fill with
			// no sprite prints "- 25%".
			if (img != null && img.enabled && (img.sprite != null || img.fillAmount < 1f)) {
				output.WriteLine (go.name + " " + Point (go) + " " + (img.sprite != null ? img.sprite.name : "-") + " " + Mathf.RoundToInt (img.fillAmount * 100f) + "%");
			}
		}
	}

	private static string Point (GameObject go) {
		Vector2 p = Engine.ScreenPoint (go);
		// Both coordinates are rounded to whole pixels.
		return "(" + Mathf.RoundToInt (p.x) + ", " + Mathf.RoundToInt (p.y) + ")";
	}
}
