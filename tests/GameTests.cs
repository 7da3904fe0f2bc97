/*
 * Plays rounds through the Player harness: each test writes a save as JSON and opens the game
 * scene. It then clicks, taps dogs that come up and waits, checking the printed screen and the
 * prefs file. Helpers build the tap and treat entries, tap the next Ready dog and wait for the
 * result panel.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Xunit;

public class GameTests
{
	// A save written before the start (PlayerPrefs ints and strings), then the game scene.
	static Player Game (object ints = null, object strings = null)
	{
		string dir = Directory.CreateTempSubdirectory ("game").FullName;
		// Missing ints or strings become empty objects, so the file always holds both keys.
		File.WriteAllText (Path.Combine (dir, "PlayerPrefs.json"), JsonConvert.SerializeObject (new { ints = ints ?? new { }, strings = strings ?? new { } }));
		var p = new Player (dir);
		p.Do ("click GameButton");
		p.Do ("wait 0.5");
		return p;
	}

	static string Taps (int n)
	{
		return JsonConvert.SerializeObject (new { dogTaps = new[] { new { dogId = "1", tap = n } } });
	}

	static string Love (int count, int useCount)
	{
		// useCount comes first because the fondness test looks for this exact text in the saved
		// prefs, so the key order must match what the game writes.
		return JsonConvert.SerializeObject (new { itemIds = new[] { new { useCount, itemId = "love1", count } } });
	}

	// Waits up to 10 s for a dog up (that hole when given) and taps it: the hole's name, then what the tap printed.
	static string TapUp (Player p, string hole = @"Hole\d")
	{
		// 50 polls of 0.2 s make the 10 s. The result starts with the hole's name, so
		// hit.Substring (0, 5) below gets Hole plus its digit, which lets a test wait on that hole
		// again.
		for (int i = 0; i < 50; i++) {
			var m = Regex.Match (p.Do ("wait 0.2"), "(" + hole + @") \((\d+), (\d+)\) Ready");
			if (m.Success) {
				return m.Groups [1] + p.Do ("tap " + m.Groups [2] + " " + m.Groups [3]);
			}
		}
		return null;
	}

	// Waits for the result panel; returns all that was printed on the way.
	static string End (Player p)
	{
		string o = "";
		// Waits at most 1200 times 0.03 s, 36 s in all, until a score is shown.
		for (int i = 0; i < 1200 && !Regex.IsMatch (p.screen, "Score: \\d"); i++) {
			o += p.Do ("wait 0.03");
		}
		return o;
	}

	[Fact]
	public void RoomListHasRandomAndOneRoomPerKeptDog ()
	{
		var p = Game (null, new { KeepDogs = "{\"dogIds\":[\"1\",\"3\"]}" });
		Assert.Contains ("[RandomRoom]\nRandomRoomLabel: ランダムべや\n[RoomButton(Clone)]\nRoomLabel: ポチべや\n[RoomButton(Clone)]\nRoomLabel: コタロウべや\n", p.screen);
		// The second room belongs to dog 3, so the tap is stored under dogId 3.
		p.Do ("click RoomButton(Clone) 2");
		Assert.NotNull (TapUp (p));
		Assert.Contains ("{\\\"dogId\\\":\\\"3\\\",\\\"tap\\\":1}", p.Prefs ());
	}

	[Fact]
	public void RoundScoresTapsUntilTheTimerEnds ()
	{
		var p = Game ();
		Assert.Contains ("CountDown: 3", p.Do ("click RoomButton(Clone)") + p.Do ("wait 0.5"));
		Assert.DoesNotContain ("[RandomRoom]", p.screen);
		string hit = TapUp (p);
		Assert.Contains ("sound: pet\nparticles: HitEffect(Clone)\n", hit);
		Assert.Contains (" Action\n", hit);
		// With no saved taps a hit is worth 1; two hits store 2 taps, score 2 and count one play.
		Assert.Contains ("Point: +1", p.Do ("wait 0.1"));
		Assert.NotNull (TapUp (p, hit.Substring (0, 5)));
		Assert.Contains ("\\\"tap\\\":2}", p.Prefs ());
		string end = End (p);
		Assert.Contains ("TimerBar (540, 1820) timer_bar 0%", end);
		Assert.DoesNotContain ("Ready", p.screen);
		Assert.Contains ("Score: 2\n", p.screen);
		Assert.Contains ("\"PlayCount\": 1,", p.Prefs ());
	}

	[Fact]
	public void BackgroundDogsShowAKeptDogAndWanderOnTheCanvas ()
	{
		var p = Game ();
		var spots = new HashSet<string> ();
		for (int i = 0; i < 40; i++) {
			var ms = Regex.Matches (p.Do ("wait 3"), @"(BgDog\d \((-?\d+), (-?\d+)\)) ani_1\d\d 100%");
			// Each 3 s sample must show all three background dogs inside the 1080 by 1920 canvas.
			// Over 40 samples, each dog must appear at more than one spot.
			Assert.Equal (3, ms.Count);
			foreach (Match m in ms) {
				spots.Add (m.Groups [1].Value);
				Assert.InRange (int.Parse (m.Groups [2].Value), 0, 1080);
				Assert.InRange (int.Parse (m.Groups [3].Value), 0, 1920);
			}
		}
		Assert.All (new[] { "BgDog1", "BgDog2", "BgDog3" }, d => Assert.True (spots.Count (s => s.StartsWith (d)) > 1));
	}

	[Fact]
	public void ResultShowsScoreBestAndCountsTheCoinsUp ()
	{
		// 151 saved taps make each hit worth 5, so two hits score 10, a record over the saved 4.
		// The coins are saved at once as 110, while the shown total counts up from 100.
		var p = Game (new { PossesionMoney = 100, HighScore = 4 }, new { DogTapCount = Taps (151) });
		p.Do ("click RoomButton(Clone)");
		TapUp (p);
		TapUp (p);
		string end = End (p);
		Assert.Contains ("sound: fanfare\n", end);
		Assert.Contains ("particles: HighParticle\nGoogleAnalytics: Game / Finish / Score / 10\n", end);
		Assert.Contains ("NewRecord: しんきろく！\nScore: 10\nBestScore: 10\nTotalScore: -\n", p.screen);
		Assert.Contains ("\"PossesionMoney\": 110,", p.Prefs ());
		Assert.Contains ("\"HighScore\": 10", p.Prefs ());
		Assert.Matches ("sound: cheer\n(.|\n)*TotalScore: 10[1-9]\n", p.Do ("wait 0.3"));
		Assert.Contains ("TotalScore: 110\n", p.Do ("wait 1"));
	}

	[Fact]
	public void FeverGaugeMovieBonusAndSwitch ()
	{
		var p = Game (new { FeverScore = 100, PlayCount = 2 });
		// 100 of 1000 fills 10%; one movie reward brings the gauge to 900, and a second turns
		// fever on.
		Assert.Contains ("FeverPoint: フィーバーポイント 100/1000\nFeverBar (540, 560) fever_bar 10%", p.screen);
		Assert.Contains ("[FeverWatchButton]", p.Do ("click FeverMovieButton"));
		string o = p.Do ("click FeverWatchButton") + p.Do ("wait 0.5");
		Assert.Contains ("Adfurikun: movie reward played\nsound: home", o);
		Assert.Contains ("フィーバーポイント 900/1000", p.screen);
		Assert.Contains ("\"FeverScore\": 900", p.Prefs ());
		p.Do ("click FeverMovieButton");
		p.Do ("click FeverWatchButton");
		Assert.Contains ("FeverText: フィーバー！", p.Do ("wait 0.5"));
		Assert.Contains ("FeverOffText: フィーバーオフ", p.Do ("click FeverSwitchButton"));
		Assert.Contains ("FeverText: フィーバー！", p.Do ("click FeverSwitchButton"));
		Assert.DoesNotContain ("FeverTutorial", p.screen);
		Assert.DoesNotContain ("DecoTutorial", p.screen);

		var once = Game (new { PlayCount = 1 });
		// A save with one play shows the fever tutorial and then fever, even from 0 points. The
		// deco tutorial shows for a save that owns an item, and not on a second start of that
		// save.
		Assert.Matches ("ポイント 0/1000(.|\n)*FeverTutorial", once.Do ("wait 0.3"));
		Assert.Contains ("FeverText: フィーバー！", once.Do ("wait 1.5"));
		var deco = Game (null, new { OwnItems = "{\"itemIds\":[{\"itemId\":\"1_1\",\"count\":1}]}" });
		Assert.Contains ("DecoTutorial", deco.Do ("wait 0.3"));
		var again = new Player (deco.save);
		again.Do ("click GameButton");
		Assert.DoesNotContain ("DecoTutorial", again.Do ("wait 1"));
	}

	[Fact]
	public void ShareHidesTheButtonsForTheCaptureThenShares ()
	{
		var p = Game ();
		p.Set ("UnityEngine.Application", "systemLanguage", "English");
		p.Do ("click RandomRoom");
		End (p);
		string o = p.Do ("click ShareButton");
		// The banner is hidden only while the screenshot is taken; the analytics event carries the
		// language set above and the play count.
		Assert.Contains ("sound: click\nAdfurikun: banner 0 hidden\nscreenshot: image.png\nAdfurikun: banner 0 shown\n", o);
		Assert.Contains ("ShareButton (880, 500) share 100%\nShareLabel: シェア", o);
		o = p.Do ("wait 1");
		Assert.Contains ("GoogleAnalytics: Share / English / PlayCount:1 / 1", o);
		Assert.Contains ("is so cute !\\n#犬 #ゲーム\\n\\n\" http://app.example/application/", o);
		Assert.Contains (" " + p.save + "/image.png", o);
	}

	[Fact]
	public void ViewModeSwapsThePanels ()
	{
		var p = Game ();
		Assert.Contains ("sound: click\n--\n", p.Do ("click ViewModeButton"));
		Assert.Contains ("[RandomRoom]", p.screen);
		// The panels swap after the 0.3 s transition, not on the click.
		Assert.DoesNotContain ("[RandomRoom]", p.Do ("wait 0.3"));
		Assert.Contains ("[ViewBackButton]", p.screen);
		p.Do ("click ViewBackButton");
		Assert.Contains ("[RandomRoom]", p.Do ("wait 0.3"));
		Assert.DoesNotContain ("[ViewBackButton]", p.screen);
	}

	[Fact]
	public void FondnessFromSavedTapsAndTheLoveItemSetsThePoints ()
	{
		foreach (var (taps, love, point, after) in new[] {
			(10, "", "+1", ""), (11, "", "+2", ""), (61, "", "+3", ""), (151, "", "+5", ""),
			(11, Love (1, 0), "+3", Love (0, 2)), (151, Love (1, 0), "+5", Love (0, 2)), (0, Love (1, 1), "+3", Love (1, 0)), (0, Love (0, 0), "+1", Love (0, 0)) }) {
			var p = Game (null, taps > 0 ? new { DogTapCount = Taps (taps), OwnShopItems = love } : (object)new { OwnShopItems = love });
			p.Do ("click RoomButton(Clone)");
			TapUp (p);
			Assert.Contains ("Point: " + point + "\n", p.Do ("wait 0.1"));
			End (p);
			Assert.Contains ("\"OwnShopItems\": " + JsonConvert.SerializeObject (after), p.Prefs ());
		}
	}

	[Fact]
	public void FeverRoundUsesThePointsAndKeepsEveryDogUpForTenSeconds ()
	{
		var off = Game (new { FeverScore = 1000 });
		off.Do ("click FeverSwitchButton");
		off.Do ("click RoomButton(Clone)");
		// Switched off, the full gauge is kept and no dog is up 3.5 s in. Switched on, the points
		// are spent at the start and all six dogs come up.
		Assert.DoesNotContain ("Ready", off.Do ("wait 3.5"));
		Assert.Contains ("\"FeverScore\": 1000", off.Prefs ());

		var p = Game (new { FeverScore = 1000 });
		p.Do ("click RoomButton(Clone)");
		Assert.DoesNotContain ("FeverScore", p.Prefs ());
		var up = Regex.Matches (p.Do ("wait 3.5"), @"\((\d+), (\d+)\) Ready");
		Assert.Equal (6, up.Count);
		string tap = "tap " + up [0].Groups [1] + " " + up [0].Groups [2];
		p.Do (tap);
		p.Do ("wait 0.1");
		p.Do (tap);
		// Two taps on one dog store 2 taps but keep it up; by 14 s after the start all six dogs
		// are down.
		Assert.Equal (6, Regex.Matches (p.Do ("wait 6"), " Ready").Count);
		Assert.Contains ("\\\"tap\\\":2}", p.Prefs ());
		Assert.DoesNotContain ("Ready", p.Do ("wait 4.4"));
	}

	[Fact]
	public void BestScoreIsKeptOnlyAboveZeroAndTheOldBest ()
	{
		var zero = Game ();
		zero.Do ("click RandomRoom");
		End (zero);
		// A score of 0 writes no HighScore, and a score of 1 under a saved 5 keeps 5 without a new
		// record.
		Assert.Contains ("Score: 0\nBestScore: 0\n", zero.screen);
		Assert.DoesNotContain ("NewRecord", zero.screen);
		Assert.DoesNotContain ("HighScore", zero.Prefs ());
		var low = Game (new { HighScore = 5 });
		low.Do ("click RandomRoom");
		TapUp (low);
		End (low);
		Assert.Contains ("Score: 1\nBestScore: 5\n", low.screen);
		Assert.DoesNotContain ("NewRecord", low.screen);
		Assert.Contains ("\"HighScore\": 5", low.Prefs ());
	}
}
