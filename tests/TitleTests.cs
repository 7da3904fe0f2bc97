using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstStartTurnsSoundOnAndKeepsTheFirstDog ()
	{
		var p = new Player ();
		Assert.Contains ("SoundLabel: 音なし", p.screen);
		Assert.Contains ("sound: home", p.screen);
		Assert.Contains ("\"Setting:BGM\": 1.0", p.Prefs ());
		Assert.Contains ("{\\\"dogIds\\\":[\\\"1\\\"]}", p.Prefs ());
		Assert.Equal (1f, p.Get ("UnityEngine.AudioListener", "volume"));
		var again = new Player (p.save);
		Assert.Contains ("SoundLabel: 音なし", again.screen);
		Assert.Contains ("{\\\"dogIds\\\":[\\\"1\\\"]}", again.Prefs ());
	}
}
