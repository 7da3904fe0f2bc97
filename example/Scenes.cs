/*
 * Register maps scene numbers to the builder methods and creates the shared assets. Each builder
 * then runs when its scene loads. The helpers stack on each other: Obj makes a plain object; UI
 * adds a RectTransform at a screen point; Txt, Img, Panel and Btn add their components on top of
 * UI. Prefab passes templates to Engine. S and C make sprites and clips that carry only a name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The four scenes built in code as the Unity scenes hold them, and the assets the scripts load.
/// UI positions are screen pixels (the canvas covers the screen); the holes are in world units.
/// </summary>
public static partial class Scenes {

	public static void Register () {
		// These numbers match the title's buttons, which load i + 1 (Game 1, Collection 2, Shop
		// 3), and the back buttons, which load 0.
		Engine.RegisterScene (0, Title);
		Engine.RegisterScene (1, Game);
		Engine.RegisterScene (2, Collection);
		Engine.RegisterScene (3, Shop);
		// Assets runs after the scenes are registered but before Host.Start loads scene 0, so
		// every path exists before any script looks one up.
		Assets ();
	}

	//Resources: a model for each dog and a blank sprite for each art path
	static void Assets () {
		foreach (Dog d in Const.dogs) {
			GameObject dog = new GameObject ("Dog" + d.id);
			// Each dog model is kept as a template and registered as "Dog/" plus the id. Its 3 by
			// 3 collider is larger than a hole's 1.5 by 1.5.
			Engine.Prefab (dog);
			dog.AddComponent<Animator> ();
			dog.AddComponent<AudioSource> ().clip = C ("voice" + d.id);
			dog.AddComponent<BoxCollider2D> ().size = new Vector2 (3f, 3f);
			Engine.Register ("Dog/" + d.id, dog);
			for (int i = 1; i <= 7; i++) {
				// The "00" format pads the frame number. For dog "1", i = 1 gives
				// "DogSprite/1/ani_101" and i = 7 gives "ani_107".
				Art ("DogSprite/" + d.id + "/ani_" + d.id + i.ToString ("00"));
			}
		}
		foreach (Item item in Const.items) {
			Art ("Item/" + item.id);
		}
		foreach (ShopItem item in Const.shopItems) {
			Art ("ShopItem/" + item.id);
		}
		foreach (BackGround bg in Const.backgroundItems) {
			Art ("BackGround/Thumbnail/" + bg.id);
		}
	}

	static void Art (string path) {
		// The sprite takes its name from the last path segment: "BackGround/Thumbnail/bg1" gives
		// "bg1". A path with no '/' gives index -1 + 1 = 0, so the whole path is used.
		Engine.Register (path, S (path.Substring (path.LastIndexOf ('/') + 1)));
	}

	static void Title () {
		MakeCamera ();
		Obj ("DefaultSettings").AddComponent<DefaultSettings> ();
		GameObject bgm = Obj ("BGMManager");
		bgm.AddComponent<AudioSource> ();
		bgm.AddComponent<BGMController> ().homeClip = C ("home");
		Common ();
		GoogleMobileAdManager admob = Obj ("GoogleMobileAdManager").AddComponent<GoogleMobileAdManager> ();
		admob.BannerAndroidAdId = "test-banner";
		admob.InterstitialAndroidAdId = "test-interstitial";
		AdfurikunMovieInterstitialUtility adfi = Obj ("AdfurikunMovieInterstitial").AddComponent<AdfurikunMovieInterstitialUtility> ();
		GameObject sessionObj = Obj ("SessionM");
		SessionM sessionM = sessionObj.AddComponent<SessionM> ();
		// The SessionM object starts inactive. OpenSessionM and the portal button still get a
		// reference to its component.
		sessionObj.SetActive (false);
		Obj ("OpenSessionM").AddComponent<OpenSessionM> ().sessionM = sessionM;
		Transform canvas = MakeCanvas ();

		GameObject rakuten = Btn ("RakutenButton", canvas, 540, 1780);
		PortalButtonClick portal = rakuten.AddComponent<PortalButtonClick> ();
		// The badge and its count sit at the button's top right. The count is a child of the badge
		// image, so hiding the image also hides the count.
		portal.badgeimage = Img ("Badge", rakuten.transform, 660, 1830, 60, 60, "badge");
		portal.badge = Txt ("BadgeCount", portal.badgeimage.transform, 660, 1830, "");
		portal.sessionM = sessionM;
		portal.adfi = adfi;
		On (rakuten, portal.click);

		GameObject sound = Btn ("SoundButton", canvas, 900, 1780);
		SoundControl sc = sound.AddComponent<SoundControl> ();
		sc.txt = Txt ("SoundLabel", sound.transform, 920, 1780, "");
		sc.img = Img ("SoundIcon", sound.transform, 800, 1780, 80, 80, null);
		sc.redButtonOn = S ("red_on");
		sc.redButtonOff = S ("red_off");
		sc.blueButtonOn = S ("blue_on");
		sc.blueButtonOff = S ("blue_off");
		On (sound, sc.Sound);

		string[] names = { "GameButton", "CollectionButton", "ShopButton" };
		for (int i = 0; i < names.Length; i++) {
			// The three buttons stack down the middle at y = 900, 700 and 500.
			GameObject b = Btn (names [i], canvas, 540, 900 - 200 * i, "click");
			LoadGame lg = b.AddComponent<LoadGame> ();
			lg.sceneNo = i + 1;
			On (b, lg.Load);
		}

		Setting setting = Obj ("Setting", canvas).AddComponent<Setting> ();
		On (Btn ("SettingButton", canvas, 180, 1780), setting.DispSetting);
		// The setting panel starts active.
		setting.SettingPanel = Panel ("SettingPanel", canvas, null, true);
		On (Btn ("SettingClose", setting.SettingPanel.transform, 540, 700), setting.CloseSetting);

		// The title tutorial starts shown. Its close button is built in TutorialClose.
		GameObject tutorial = Panel ("TitleTutorial", canvas, "tutorial_title", true);
		TutorialClose ("TutorialClose", tutorial, "Title");
	}

	// The close button of a tutorial panel, shown once.
	static GameObject TutorialClose (string name, GameObject panel, string tutorialName) {
		// The button is a child of the panel, which is what lets CloseParent hide the panel
		// through transform.parent.
		GameObject close = Btn (name, panel.transform, 540, 400);
		close.AddComponent<TutorialControl> ().tutorialName = tutorialName;
		On (close, close.AddComponent<CloseParent> ().Close);
		return close;
	}

	// Every scene's main camera, with the analytics under it.
	static void MakeCamera () {
		GameObject go = Obj ("Main Camera");
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera> ();
		// An orthographic size of 10 puts ±10 world units in view vertically. The holes at y = 1
		// and y = -3 lie well within that.
		cam.orthographicSize = 10f;
		go.AddComponent<GAManager> ();
		// GAManager looks up this child by the name "GAv3" on every log, so renaming it breaks
		// logging.
		Obj ("GAv3", go.transform).AddComponent<GoogleAnalyticsV3> ();
	}

	static Transform MakeCanvas () {
		// The canvas is centred at half its own size, so its rectangle runs from 0 to 1080 and 0
		// to 1920.
		return UI ("Canvas", null, 540, 960, 1080, 1920).transform;
	}

	// The back key, resume ads and the interstitial on the way back to the title.
	static void Common () {
		Obj ("MainController").AddComponent<MainController> ();
		Obj ("AdfurikunUtility").AddComponent<AdfurikunUtility> ();
	}

	static GameObject Obj (string name, Transform parent = null) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			// The false argument keeps the new object's local values as they are, rather than
			// keeping its world position.
			go.transform.SetParent (parent, false);
		}
		return go;
	}

	// A UI object centred on screen point (x, y); a prefab's parts are placed relative to its root.
	static GameObject UI (string name, Transform parent, float x, float y, float w, float h) {
		GameObject go = new GameObject (name);
		RectTransform rt = go.AddComponent<RectTransform> ();
		if (parent != null) {
			rt.SetParent (parent, false);
		}
		// The position is set after parenting and is a world position. That is why children take
		// absolute screen coordinates, and why a prefab at (0, 0) makes those coordinates
		// relative.
		rt.position = new Vector3 (x, y, 0f);
		rt.sizeDelta = new Vector2 (w, h);
		return go;
	}

	static Text Txt (string name, Transform parent, float x, float y, string text) {
		// Every text gets the same 600 by 80 box, whatever it holds.
		Text t = UI (name, parent, x, y, 600, 80).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Image Img (string name, Transform parent, float x, float y, float w, float h, string sprite) {
		Image img = UI (name, parent, x, y, w, h).AddComponent<Image> ();
		// With a null name the image has no sprite, and Host.Print skips it unless its fill is
		// below 1.
		if (sprite != null) {
			img.sprite = S (sprite);
		}
		return img;
	}

	static GameObject Panel (string name, Transform parent, string sprite, bool active) {
		// A panel is a full-screen image whose starting visibility is chosen by the caller.
		GameObject go = Img (name, parent, 540, 960, 1080, 1920, sprite).gameObject;
		go.SetActive (active);
		return go;
	}

	// A button (Image + Button), with an AudioSource holding the click sound when it plays one.
	static GameObject Btn (string name, Transform parent, float x, float y, string clip = null) {
		// Every button is a 300 by 120 image.
		GameObject go = Img (name, parent, x, y, 300, 120, null).gameObject;
		go.AddComponent<Button> ();
		if (clip != null) {
			go.AddComponent<AudioSource> ().clip = C (clip);
		}
		return go;
	}

	static void On (GameObject button, UnityAction action) {
		// The object must already have a Button, as every object made by Btn does.
		button.GetComponent<Button> ().onClick.AddListener (action);
	}

	// A button that loads a scene (LoadScene).
	static GameObject LoadButton (string name, Transform parent, int sceneNo, float x, float y) {
		GameObject b = Btn (name, parent, x, y, "click");
		LoadScene ls = b.AddComponent<LoadScene> ();
		ls.sceneNo = sceneNo;
		// The listener runs LoadScene.Load with the scene number stored on the same object.
		On (b, ls.Load);
		return b;
	}

	static GameObject Prefab (GameObject go) {
		Engine.Prefab (go);
		return go;
	}

	static Sprite S (string name) {
		// The sprite carries only its name, which is what Host.Print shows for an image.
		return new Sprite { name = name };
	}

	static AudioClip C (string name) {
		return new AudioClip { name = name };
	}
}
