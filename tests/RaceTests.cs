/*
 * Runs a new Host on a string of commands for each test and matches substrings of what it prints.
 * The expectations depend on Show's exact format: the frame time with two decimals, the entries in
 * the order Show builds them, and only changed entries printed.
 */
using System.IO;
using Xunit;

public class RaceTests
{
	static string Run(string input)
	{
		StringWriter o = new StringWriter();
		new Host(o).Run(new StringReader(input));
		return o.ToString();
	}

	/// <summary>
	/// Splitting on s gives one more piece than there are occurrences: "a=on b=on" split on "=on"
	/// gives three pieces, so the count is 2.
	/// </summary>
	static int Count(string o, string s) => o.Split(s).Length - 1;

	[Fact]
	public void Countdown()
	{
		string o = Run("wait 6");
		// A time of 0.04 is the second frame.
		Assert.Contains("0.04 timeScale=0.1 animasyonCamera=off arabaCamera=on", o);
		Assert.Contains("1.06 i=3 sound=ses2", o);
		Assert.Contains("2.08 i=2 sound=ses2", o);
		Assert.Contains("3.10 i=1 sound=ses2", o);
		Assert.Contains("4.12 i=GO GO GO timeScale=1 sound=ses1", o);
		Assert.Contains("5.14 i= sleepTimeout=-1", o);
	}

	[Fact]
	public void SkipButton()
	{
		string o = Run("click geriSayimButton\nwait 6");
		// The click runs before any frame, so its line carries 0.00.
		Assert.Contains("0.00 timeScale=0.1 animasyonCamera=off arabaCamera=on", o);
		Assert.Equal(3, Count(o, "sound=ses2"));
	}

	[Fact]
	public void ClockAndWarning()
	{
		string o = Run("click geriSayimButton\nwait 180");
		Assert.Contains("0.02 sureYazi=180 second", o);
		Assert.Equal(1, Count(o, "Son10Saniye=on"));
		// The trailing space makes "sureYazi=12 " match "sureYazi=12 second" but not "sureYazi=120
		// second".
		Assert.InRange(o.IndexOf("Son10Saniye=on"), o.IndexOf("sureYazi=12 "), o.IndexOf("sureYazi=11 "));
		Assert.InRange(o.LastIndexOf("Son10Saniye=off"), o.IndexOf("sureYazi=9 "), o.IndexOf("sureYazi=8 "));
	}

	[Fact]
	public void FinishOnce()
	{
		string o = Run("click geriSayimButton\nwait 190\nkey escape\nwait 5");
		Assert.Contains("183.72 timeScale=0.1\n", o);
		// EndsWith also shows that nothing more was printed during the last wait.
		Assert.EndsWith("186.72 timeScale=1 OyunButtonlar=off ustBar=off arabaSesler=off finalObje=on\n", o);
		Assert.Equal(1, Count(o, "OyunButtonlar=off"));
	}

	[Fact]
	public void PauseStopsClock()
	{
		string paused = "timeScale=0 OyunButtonlar=off ustBar=off arabaSesler=off PauseButtonlar=on\n";
		// The key runs one frame and prints at 6.02; the click runs none and prints at 6.00.
		Assert.EndsWith("6.02 " + paused, Run("wait 6\nkey escape\nwait 3"));
		Assert.EndsWith("6.00 " + paused, Run("wait 6\nclick Pause\nwait 3"));
	}

	[Fact]
	public void ResumeOncePerPress()
	{
		string o = Run("wait 6\nkey escape 1\nwait 1\nkey escape\nwait 5");
		// Escape held down for 50 frames still shows the pause buttons only once.
		Assert.Equal(1, Count(o, "PauseButtonlar=on"));
		Assert.Contains("8.02 i=3 timeScale=0.1 OyunButtonlar=on ustBar=on arabaSesler=on PauseButtonlar=off sound=ses2", o);
		Assert.Contains("11.08 i=go timeScale=1 sound=ses2", o);
		Assert.Contains("12.10 i=\n", o);
	}

	[Fact]
	public void MainMenu()
	{
		string o = Run("wait 6\nkey escape\nclick MainMenu\nwait 1");
		// The "wait 1" prints nothing, because the lobby request sets done and Run stops reading.
		Assert.EndsWith("6.02 timeScale=1 PauseButtonlar=off loading=on level=lobby\nlobby loaded: the main menu is another scene; the run ends\n", o);
	}

	[Fact]
	public void RetryRebuilds()
	{
		string o = Run("wait 8\nclick Retry\nwait 6");
		// The first 8.00 line comes from the click's Show, the second from the rebuilt scene's
		// Show, compared against the old scene's last snapshot.
		Assert.Contains("8.00 OyunButtonlar=off ustBar=off arabaSesler=off loading=on level=0\n8.00 sureYazi= animasyonCamera=on arabaCamera=off OyunButtonlar=on ustBar=on arabaSesler=on loading=off", o);
		Assert.Contains("9.06 i=3", o);
		Assert.Equal(2, Count(o, "sureYazi=180 second"));
	}

	[Fact]
	public void CrashCamera()
	{
		// The first Show prints fov=67.0, so a count of 1 means the zemin hit never changed the
		// field of view.
		Assert.Equal(1, Count(Run("wait 6\nhit zemin 2\nwait 1"), "fov="));
		string o = Run("wait 6\nhit wall 1\nwait 1");
		Assert.Contains("6.22 sureYazi=177 second fov=71.4 height=0.22", o);
		Assert.Contains("6.60 fov=67.6 height=0.14\n6.62 fov=67.0\n", o);
	}

	[Fact]
	public void Sparks()
	{
		string o = Run("hit wall 3\nstay wall 2\nstay zemin 4\nhit zemin 1");
		Assert.Contains("sparks=3", o);
		Assert.Contains("sparks=5", o);
		// Three counts: 0 at the start, then 3 and 5; the zemin commands change nothing.
		Assert.Equal(3, Count(o, "sparks="));
	}
}
