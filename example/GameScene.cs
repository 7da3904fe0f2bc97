/*
 * Builds the game scene (scene 1) in code. It wires a GameMaster to everything one round needs:
 * six holes, the background dogs, the timer bar, the countdown text, and the main and result
 * panels. The main panel holds the room buttons, whose StartGame components begin a round, plus
 * the fever controls and the view-mode switch. Templates such as PointText, HitEffect and
 * RoomButton are built with no parent and passed through Prefab, then handed to the components
 * that use them. GameMaster.Finish later shows the hidden ResultPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	static void Game () {
		MakeCamera ();
		Common ();
		Obj ("AdfurikunMovieReward").AddComponent<AdfurikunMovieRewardUtility> ();
		GameMaster gm = Obj ("GameMaster").AddComponent<GameMaster> ();
		gm.shuffleController = Obj ("ShuffleController").AddComponent<ShuffleController> ();
		GameObject fanfare = Obj ("Fanfare");
		fanfare.AddComponent<AudioSource> ();
		gm.fanfare = fanfare.AddComponent<FanfareManager> ();
		// The fanfare and cheer clips live on FanfareManager and share the AudioSource added to
		// the same object just above; GameMaster.Finish calls PlayFanfare.
		gm.fanfare.fanfareClip = C ("fanfare");
		gm.fanfare.cheerClip = C ("cheer");

		//the "+N" over a tapped dog, and the hit effect
		GameObject pointText = Prefab (UI ("PointText", null, 0, 0, 200, 100));
		// The Animator and Text go on the child "Point", not on the PointText root. Its (0, 0) is
		// relative to the prefab root, which itself sits at (0, 0).
		GameObject point = UI ("Point", pointText.transform, 0, 0, 200, 100);
		point.AddComponent<Animator> ();
		point.AddComponent<Text> ();
		GameObject hitEffect = Prefab (new GameObject ("HitEffect"));
		hitEffect.AddComponent<ParticleSystem> ();

		//the six holes, in world units
		gm.dogs = new GameObject[6];
		for (int i = 0; i < gm.dogs.Length; i++) {
			GameObject hole = Obj ("Hole" + (i + 1));
			// Integer division picks the row and the remainder picks the column, giving two rows
			// of three. For example, i = 0 gives (-2.5, 1), i = 2 gives (2.5, 1), and i = 4 gives
			// (0, -3).
			hole.transform.localPosition = new Vector3 (-2.5f + 2.5f * (i % 3), 1f - 4f * (i / 3), 0f);
			DogControl dc = hole.AddComponent<DogControl> ();
			dc.pointTextObj = pointText;
			dc.hitEffectObj = hitEffect;
			dc.ngClip = C ("ng");
			Animator anim = hole.AddComponent<Animator> ();
			// Both the Down and the Action states get a DownEnd event, Down at 0.3 and Action at
			// 0.5, so either motion ends in the same handler.
			anim.SetEvent ("Down", 0.3f, "DownEnd");
			anim.SetEvent ("Action", 0.5f, "DownEnd");
			hole.AddComponent<AudioSource> ().clip = C ("pet");
			BoxCollider2D bc = hole.AddComponent<BoxCollider2D> ();
			bc.size = new Vector2 (1.5f, 1.5f);
			// The collider starts disabled. Host.Print lists a hole, with its position and
			// Animator state, only while this collider is enabled, so an idle hole is absent from
			// the output.
			bc.enabled = false;
			gm.dogs [i] = hole;
		}

		Transform canvas = MakeCanvas ();
		gm.canvus = canvas.gameObject;
		gm.dogBgs = new GameObject[3];
		for (int i = 0; i < gm.dogBgs.Length; i++) {
			// The three background dogs step diagonally up the screen: (200, 400), (540, 900) and
			// (880, 1400). They have no sprite, so Host.Print skips them.
			gm.dogBgs [i] = Img ("BgDog" + (i + 1), canvas, 200 + 340 * i, 400 + 500 * i, 200, 200, null).gameObject;
			gm.dogBgs [i].AddComponent<DogBgControl> ();
		}
		// The bar is centred on the screen's width and spans x 90 to 990. Print shows its sprite
		// and fill percentage, which lets the remaining time be read off the output.
		gm.timer = Img ("TimerBar", canvas, 540, 1820, 900, 40, "timer_bar").gameObject.AddComponent<Timer> ();
		// The text starts empty. GameMaster.Start hides it, and GameStartCol shows it only while
		// it counts 3, 2, 1.
		gm.countDownText = Txt ("CountDown", canvas, 540, 1100, "");

		// The main panel starts active. GameMaster.GameStart hides it as soon as a room is chosen,
		// which also hides the room list and the fever controls built under it.
		GameObject main = Panel ("MainPanel", canvas, null, true);
		gm.mainPanel = main;
		// The room template is built at (0, 0) with no parent. The button and its label both sit
		// 150 below the template's root.
		GameObject room = Prefab (Btn ("RoomButton", null, 0, -150, "click"));
		Txt ("RoomLabel", room.transform, 0, -150, "");
		// The listener is attached to the template itself, so it exists on the template before
		// CreateRoomControl receives it as roomObj.
		On (room, room.AddComponent<StartGame> ().GameStart);
		CreateRoomControl rooms = UI ("RoomList", main.transform, 540, 1200, 1000, 700).AddComponent<CreateRoomControl> ();
		rooms.roomObj = room;
		rooms.content = UI ("RoomContent", rooms.transform, 540, 1200, 1000, 700);
		// GameMaster.GameStart treats the room id "random" as a random kept dog for each hole.
		GameObject random = Btn ("RandomRoom", rooms.content.transform, 540, 1350, "click");
		Txt ("RandomRoomLabel", random.transform, 540, 1350, "");
		On (random, random.AddComponent<StartGame> ().GameStart);

		FeverControl fc = Obj ("FeverControl", main.transform).AddComponent<FeverControl> ();
		fc.IdleText = Txt ("FeverPoint", main.transform, 540, 640, "");
		fc.feverTimerBar = Img ("FeverBar", main.transform, 540, 560, 800, 60, "fever_bar");
		// The fever bar and the fever-off bar share one rectangle. Only one should be active at a
		// time, so the off bar starts hidden.
		fc.FeverOffBar = Img ("FeverOffBar", main.transform, 540, 560, 800, 60, "fever_off_bar").gameObject;
		fc.FeverOffBar.SetActive (false);
		fc.feverMovie = Btn ("FeverMovieButton", main.transform, 900, 460, "click");
		On (fc.feverMovie, fc.DispFeverPanel);
		fc.SetFeverText = Txt ("FeverText", main.transform, 540, 460, "フィーバー！");
		// The off label is a child of the on label and starts disabled. Print skips disabled Text,
		// so only "フィーバー！" is listed at first.
		fc.UnSetFeverText = Txt ("FeverOffText", fc.SetFeverText.transform, 540, 460, "フィーバーオフ");
		fc.UnSetFeverText.enabled = false;
		// No clip is given here, so this button gets no AudioSource, unlike FeverMovieButton.
		fc.UnSetFeverButton = Btn ("FeverSwitchButton", fc.SetFeverText.transform, 900, 460);
		fc.UnSetFeverButtonsChildrenImage = Img ("FeverSwitchIcon", fc.UnSetFeverButton.transform, 860, 460, 60, 60, null);
		fc.onSprite = S ("fever_on");
		fc.onSpriteInChildren = S ("fever_on_icon");
		// The chained assignment both stores the off sprite in FeverControl and shows it on the
		// button. The switch therefore starts in its off look, as does the icon on the next line.
		fc.UnSetFeverButton.GetComponent<Image> ().sprite = fc.offSprite = S ("fever_off");
		fc.UnSetFeverButtonsChildrenImage.sprite = fc.offSpriteInChildren = S ("fever_off_icon");
		On (fc.UnSetFeverButton, fc.UnSetFever);
		// The fever panel starts hidden. FeverMovieButton opens it through DispFeverPanel.
		fc.feverPanel = Panel ("FeverPanel", main.transform, null, false);
		fc.feverBonusText = Txt ("FeverBonus", fc.feverPanel.transform, 540, 1100, "");
		On (Btn ("FeverWatchButton", fc.feverPanel.transform, 540, 800), fc.PlayMovie);
		On (Btn ("FeverClose", fc.feverPanel.transform, 540, 600), fc.Close);

		GameObject view = Panel ("ViewPanel", canvas, null, false);
		ViewModeController vmc = Obj ("ViewModeController", canvas).AddComponent<ViewModeController> ();
		vmc.mainModePanel = main;
		vmc.viewModePanel = view;
		// The lambda passes along the button's own AudioSource. That source exists only because
		// Btn was given the "click" clip; without the clip, GetComponent would return null.
		AudioSource toView = Btn ("ViewModeButton", main.transform, 180, 200, "click").GetComponent<AudioSource> ();
		On (toView.gameObject, () => vmc.ChangeViewMode (toView));
		AudioSource toMain = Btn ("ViewBackButton", view.transform, 180, 200, "click").GetComponent<AudioSource> ();
		On (toMain.gameObject, () => vmc.ChangeMainMode (toMain));
		// Scene 0 is the title scene in Scenes.Register.
		LoadButton ("BackButton", main.transform, 0, 900, 200);

		//result, shown by GameMaster.Finish
		GameObject result = Panel ("ResultPanel", canvas, null, false);
		gm.resultPanel = result;
		DispScore ds = UI ("Result", result.transform, 540, 1200, 800, 600).AddComponent<DispScore> ();
		ds.highTxt = Txt ("NewRecord", ds.transform, 540, 1450, "しんきろく！").gameObject;
		ds.highParticle = UI ("HighParticle", ds.transform, 540, 1450, 100, 100).AddComponent<ParticleSystem> ();
		ds.Score = Txt ("Score", ds.transform, 540, 1300, "");
		ds.BestScore = Txt ("BestScore", ds.transform, 540, 1200, "");
		ds.TotalScore = Txt ("TotalScore", ds.transform, 540, 1100, "");
		LoadButton ("ResultBackButton", result.transform, 0, 200, 500);
		// PlayAgain loads scene 1, which rebuilds this same scene for a new round.
		LoadButton ("PlayAgainButton", result.transform, 1, 540, 500);
		GameObject share = Btn ("ShareButton", result.transform, 880, 500, "click");
		share.GetComponent<Image> ().sprite = S ("share");
		ShareManager sm = share.AddComponent<ShareManager> ();
		// ShareManager takes arrays, and each array here holds a single element: the share
		// button's Image and its label.
		sm.shareButtonImage = new Image[] { share.GetComponent<Image> () };
		sm.shareButtonText = new Text[] { Txt ("ShareLabel", share.transform, 880, 500, "シェア") };
		On (share, sm.PushShare);

		// Both tutorials cover the whole canvas with their own sprite and start hidden. They are
		// added last, so they come after every other canvas child.
		fc.feverTutorial = Panel ("FeverTutorial", canvas, "tutorial_fever", false);
		fc.decoTutorial = Panel ("DecoTutorial", canvas, "tutorial_deco", false);
	}
}
