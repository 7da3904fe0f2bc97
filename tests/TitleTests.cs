/*
 * Drives the title screen through Player and checks three things: the printed screen text, the
 * saved PlayerPrefs.json and static fields read back by reflection. Building a second Player on
 * the same save folder acts as the next launch, so these tests check what must carry over between
 * runs. The set callback fixes a platform, a badge count or a paused time scale before the host's
 * Start runs.
 */
using System.IO;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstStartTurnsSoundOnAndKeepsTheFirstDog ()
	{
		var p = new Player ();
		Assert.Contains ("SoundLabel: 音なし", p.screen);
		Assert.Contains ("sound: home", p.screen);
		Assert.Contains ("GoogleAnalytics: Dog / Get / ポチ / 1", p.screen);
		Assert.Contains ("\"Setting:BGM\": 1.0", p.Prefs ());
		// The dog list is a JSON string nested inside the prefs JSON, which is why its quotes
		// appear escaped.
		Assert.Contains ("{\\\"dogIds\\\":[\\\"1\\\"]}", p.Prefs ());
		Assert.Equal (1f, p.Get ("UnityEngine.AudioListener", "volume"));
		// This second launch reuses the first save, so the sound setting and the one-entry dog
		// list must survive unchanged.
		var again = new Player (p.save);
		Assert.Contains ("SoundLabel: 音なし", again.screen);
		Assert.Contains ("{\\\"dogIds\\\":[\\\"1\\\"]}", again.Prefs ());
	}

	[Fact]
	public void SoundButtonSwitchesAndTheNextStartShowsIt ()
	{
		var p = new Player ();
		string o = p.Do ("click SoundButton");
		Assert.Contains ("SoundButton (900, 1780) red_off", o);
		Assert.Contains ("SoundLabel: 音あり", o);
		Assert.Contains ("SoundIcon (800, 1780) red_on", o);
		// One click turns sound off. The saved BGM value and the listener volume both become 0.
		Assert.Contains ("\"Setting:BGM\": 0.0", p.Prefs ());
		Assert.Equal (0f, p.Get ("UnityEngine.AudioListener", "volume"));
		// The next launch reads back the saved 0. Its click turns volume back to 1, and the
		// sprites switch from the red set to the blue set.
		var q = new Player (p.save);
		Assert.Contains ("SoundLabel: 音あり", q.screen);
		Assert.Equal (0f, q.Get ("UnityEngine.AudioListener", "volume"));
		o = q.Do ("click SoundButton");
		Assert.Contains ("SoundButton (900, 1780) blue_off", o);
		Assert.Contains ("SoundLabel: 音なし", o);
		Assert.Contains ("SoundIcon (800, 1780) blue_on", o);
		Assert.Equal (1f, q.Get ("UnityEngine.AudioListener", "volume"));
	}

	[Fact]
	public void SettingsPanelStartsHiddenAndOpensAndCloses ()
	{
		var p = new Player ();
		Assert.DoesNotContain ("[SettingClose]", p.screen);
		Assert.Contains ("[SettingClose]", p.Do ("click SettingButton"));
		Assert.DoesNotContain ("[SettingClose]", p.Do ("click SettingClose"));
	}

	[Fact]
	public void TitleTutorialShowsOnlyOnTheFirstStart ()
	{
		var p = new Player ();
		Assert.Contains ("TitleTutorial (540, 960) tutorial_title", p.screen);
		Assert.DoesNotContain ("TitleTutorial", p.Do ("click TutorialClose"));
		Assert.DoesNotContain ("TitleTutorial", new Player (p.save).screen);
	}

	[Fact]
	public void TitleButtonsOpenEachScreenAndBackWithAdsAndTheBackKey ()
	{
		var p = new Player ();
		string all = "";
		// Collects every command's output so the check after the loop can confirm no exception
		// text was printed anywhere.
		string Do (string c) { string o = p.Do (c); all += o; return o; }
		foreach (string b in new[] { "GameButton", "CollectionButton", "ShopButton" }) {
			string o = Do ("click " + b);
			Assert.Contains ("sound: click", o);
			Assert.DoesNotContain ("interstitial", o);
			Assert.Contains ("[" + b + "]", Do ("wait 0.2"));
			Assert.Contains ("[BackButton]", Do ("wait 0.1"));
			o = Do ("click BackButton");
			// Leaving a screen through BackButton shows an interstitial, while entering one,
			// checked above, shows none.
			Assert.Contains ("Adfurikun: interstitial 0 shown", o);
			Assert.Contains ("sound: home", o);
			Assert.Contains ("[" + b + "]", Do ("wait 0.3"));
		}
		Assert.DoesNotContain ("Exception:", all);
		// Adds a PossesionMoney entry of 50 to the saved ints before the next launch reads the
		// file.
		File.WriteAllText (Path.Combine (p.save, "PlayerPrefs.json"), p.Prefs ().Replace ("\"ints\": {", "\"ints\": {\"PossesionMoney\": 50,"));
		// Left paused, the button still loads; the key held two frames goes back to the title only.
		p = new Player (p.save, x => x.Set ("UnityEngine.Time", "timeScale", 0f));
		Assert.Contains ("Adfurikun: interstitial 0 shown", p.Do ("click CollectionButton"));
		Assert.Contains ("[BackButton]", p.Do ("wait 0.3"));
		for (int i = 0; i < 2; i++) {
			p.Set ("UnityEngine.Engine", "back", true);
			p.Do ("wait 0.03");
		}
		Assert.Contains ("[GameButton]", p.Do ("wait 0.1"));
		// The held key only went back to the title. A back command given on the title is what sets
		// quit.
		Assert.Equal (false, p.Get ("UnityEngine.Engine", "quit"));
		p.Do ("back");
		Assert.Equal (true, p.Get ("UnityEngine.Engine", "quit"));
	}

	[Fact]
	public void BannerIsLoadedOnceAndLaterResumesShowAnInterstitial ()
	{
		var p = new Player ();
		Assert.Contains ("GoogleMobileAds: banner loaded", p.screen);
		Assert.Contains ("GoogleMobileAds: interstitial loaded", p.screen);
		p.Do ("pause");
		// The first resume shows no ad and the second does, so ads start from the second resume.
		Assert.DoesNotContain ("interstitial", p.Do ("resume"));
		p.Do ("pause");
		Assert.Contains ("Adfurikun: interstitial 1 shown", p.Do ("resume"));
		p.Do ("click ShopButton");
		p.Do ("wait 0.3");
		p.Do ("click BackButton");
		// Going to a screen and back after start-up prints no further "loaded" line.
		Assert.DoesNotContain ("loaded", p.Do ("wait 0.3"));
	}

	[Fact]
	public void PortalButtonPlaysTheMovieOnceThenOpensThePortal ()
	{
		var p = new Player (null, x => x.Set ("SessionM", "unclaimedAchievementCount", 3));
		Assert.Contains ("BadgeCount: 3", p.screen);
		string o = p.Do ("click RakutenButton") + p.Do ("click RakutenButton") + p.Do ("wait 0.3");
		// Split gives a length of 2 only when the text occurs once, so two taps played the movie a
		// single time.
		Assert.Equal (2, o.Split ("movie interstitial played").Length);
		Assert.Contains ("GoogleAnalytics: Rakuten / ShowPortal / Badge / 3", o);
		// At 0.7 s after the taps no portal has opened, and it opens by 0.9 s.
		Assert.DoesNotContain ("portal", o + p.Do ("wait 0.4"));
		Assert.Contains ("SessionM: portal opened (region Japan)", p.Do ("wait 0.2"));
		// After a failed play the next tap plays again.
		p.Set ("AdfurikunMovieInterstitialUtility", "fail", true);
		Assert.DoesNotContain ("portal", p.Do ("click RakutenButton") + p.Do ("wait 1"));
		p.Set ("AdfurikunMovieInterstitialUtility", "fail", false);
		Assert.Contains ("SessionM: portal opened", p.Do ("click RakutenButton") + p.Do ("wait 1"));
	}

	[Fact]
	public void BadgeShowsNinetyNinePlusAboveNinetyNineAndHidesAtZero ()
	{
		var p = new Player (null, x => x.Set ("SessionM", "unclaimedAchievementCount", 100));
		Assert.Contains ("BadgeCount: 99+", p.screen);
		p.Set ("SessionM", "unclaimedAchievementCount", 99);
		// Each short wait lets the badge refresh: 99 drops the plus, and 0 hides the badge text
		// entirely.
		Assert.DoesNotContain ("99+", p.Do ("wait 0.1"));
		Assert.Contains ("BadgeCount: 99", p.screen);
		p.Set ("SessionM", "unclaimedAchievementCount", 0);
		Assert.DoesNotContain ("Badge", p.Do ("wait 0.1"));
	}

	[Fact]
	public void OtherPlatformsShowGoogleInterstitialsButNotOnTheResumeAfterOne ()
	{
		// Set parses the string into the field's enum type.
		var p = new Player (null, x => x.Set ("UnityEngine.Application", "platform", "IPhonePlayer"));
		var o = new string[4];
		for (int i = 0; i < 4; i++) {
			p.Do ("pause");
			o [i] = p.Do ("resume");
		}
		// Of four pause and resume pairs, only the 2nd and 4th show an ad, and each one shown is
		// followed by a new load.
		Assert.DoesNotContain ("nterstitial", o [0]);
		Assert.Contains ("GoogleMobileAds: interstitial shown\nGoogleMobileAds: interstitial loaded", o [1]);
		Assert.DoesNotContain ("nterstitial", o [2]);
		Assert.Contains ("GoogleMobileAds: interstitial shown", o [3]);
	}

	[Fact]
	public void NoResumeAdAfterTheFeverMovieNorResumeAdOrBackKeyDuringARound ()
	{
		var p = new Player ();
		// This first pair uses up the resume that shows no ad, so the later resumes would
		// otherwise show one.
		p.Do ("pause");
		p.Do ("resume");
		p.Do ("click GameButton");
		p.Do ("wait 0.3");
		p.Do ("click FeverMovieButton");
		p.Do ("click FeverWatchButton");
		Assert.Contains ("movie reward played", p.Do ("wait 0.5"));
		p.Do ("pause");
		Assert.DoesNotContain ("interstitial", p.Do ("resume"));
		p.Do ("click RandomRoom");
		p.Do ("wait 0.5");
		p.Do ("pause");
		Assert.DoesNotContain ("interstitial", p.Do ("resume"));
		// During a round, back keeps the timer showing, and no title appears after it.
		Assert.Contains ("TimerBar", p.Do ("back"));
		Assert.DoesNotContain ("[GameButton]", p.Do ("wait 0.5"));
	}
}
