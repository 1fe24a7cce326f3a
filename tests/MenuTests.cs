// Boot, title screen, settings, help, level select and loading a level, through the player's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// What the commands print: Application.OpenURL and Quit only print a line.
	static string Printed(params string[] lines)
	{
		// Console.Out is swapped for the run and restored in finally even if a command throws; the
		// result is everything printed meanwhile.
		TextWriter console = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try { Play.Do(lines); }
		finally { Console.SetOut(console); }
		return captured.ToString();
	}

	[Fact]
	public void BootOpensTheTitleKeepingTheReservedTrafficAlive()
	{
		// Boot starts from the bootstrap scene; half a second later the title is loaded and the
		// loading widget is gone.
		Play.Boot();
		Play.Do("run 0.5");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Assert.Null(GameObject.Find("LoadingWidget"));
		// Three seconds let the title buttons slide in; after moving on to Help, the reserved
		// Traffic and the ParkingLots object still exist.
		Play.Do("run 3", "tap b_Help", "run 0.1");
		Assert.Equal("Help", Application.loadedLevelName);
		Assert.NotNull(Play.Get<TrafficTest>("Traffic"));
		Assert.NotNull(GameObject.Find("ParkingLots"));
	}

	[Fact]
	public void TitleButtonsAnswerOnlyAfterSlidingIn()
	{
		Play.Boot();
		// A tap half a second in comes before the buttons have slid in and loads nothing.
		Play.Do("run 0.5", "tap b_StartGame", "run 0.5");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Play.Do("run 2");
		// Two seconds later More Game opens a store search, which OpenURL prints.
		Assert.Contains("Application.OpenURL: market://search?q=pub:ExampleStudio", Printed("tap b_MoreGame"));
		Play.Do("tap b_StartGame", "run 0.1");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeQuitsFromTheTitleOnlyOnAndroid()
	{
		Play.Title();
		// Escape on a Windows player prints no Quit; only Android quits.
		Play.Do("platform WindowsPlayer");
		Assert.DoesNotContain("Application.Quit", Printed("key Escape", "keyup Escape", "run 0.1"));
		Play.Do("platform Android");
		Assert.Contains("Application.Quit", Printed("key Escape", "keyup Escape", "run 0.1"));
	}

	[Fact]
	public void SettingPanelOpensAndTheTogglesShowTheirMarksAndMuteTheMusic()
	{
		Play.Title();
		Transform panel = GameObject.Find("SettingPanel").transform;
		// The second tap falls inside the 0.5 s tween, while the button is off.
		Play.Do("tap b_Setting", "run 0.2", "tap b_Setting", "run 0.4");
		// The ignored second tap leaves the panel fully open at y scale 1.
		Assert.Equal(1f, panel.localScale.y, 3);
		// Turning both off clears isOnSound, shows both off marks and mutes the camera's music
		// source.
		Play.Do("tap b_sound", "tap b_bgm");
		Assert.False(GameData.isOnSound);
		Assert.NotNull(GameObject.Find("SoundOff"));
		Assert.NotNull(GameObject.Find("BgmOff"));
		Assert.True(Camera.main.audio.mute);
		// Turning music back on hides BgmOff and unmutes, while sound stays off.
		Play.Do("tap b_bgm");
		Assert.Null(GameObject.Find("BgmOff"));
		Assert.False(Camera.main.audio.mute);
		Play.Do("tap b_Setting", "run 0.6");
		Assert.Equal(0f, panel.localScale.y, 3);
	}

	[Fact]
	public void SettingsAreSavedAsZeroOrOneAndReadBackOnTheNextLaunch()
	{
		Play.Title();
		Play.Do("tap b_Setting", "run 0.6", "tap b_sound", "tap b_bgm");
		// Settings are saved as floats, 0 for off and 1 for on; the default -1 makes a missing key
		// fail.
		Assert.Equal(0f, PlayerPrefs.GetFloat("SoundValue", -1));
		Assert.Equal(0f, PlayerPrefs.GetFloat("BgmValue", -1));
		Play.Do("tap b_sound");
		Assert.Equal(1f, PlayerPrefs.GetFloat("SoundValue", -1));

		// A new process: the statics start on, the saved prefs stay.
		Dictionary<string, object> saved = new Dictionary<string, object>(PlayerPrefs.All);
		Play.Boot();
		foreach (KeyValuePair<string, object> pref in saved) PlayerPrefs.SetFloat(pref.Key, (float)pref.Value);
		// After the title has read them back: sound on, music off and muted, SoundOff hidden,
		// BgmOff shown.
		Play.Do("run 3");
		Assert.True(GameData.isOnSound);
		Assert.False(GameData.isOnBgm);
		Assert.True(Camera.main.audio.mute);
		Assert.Null(GameObject.Find("SoundOff"));
		Assert.NotNull(GameObject.Find("BgmOff"));
	}

	[Fact]
	public void HelpPagesMoveTheStripAndTheLitDotAndBackReturnsToTheTitle()
	{
		Play.Title();
		Play.Do("tap b_Help", "run 0.1");
		Assert.Equal("Help", Application.loadedLevelName);
		// One page forward moves the strip to -3.5 within 0.3 s and lights the second dot.
		Play.Do("tap b_nextPage", "run 0.3");
		Assert.Equal(-3.5f, GameObject.Find("HelpPages").transform.position.x, 3);
		Assert.Equal("LightDot", Play.Get<tk2dSprite>("Dot2").CurrentSpriteName);
		Assert.Equal("DarkDot", Play.Get<tk2dSprite>("Dot1").CurrentSpriteName);
		Play.Do("tap b_prePage", "run 0.3");
		Assert.Equal(0f, GameObject.Find("HelpPages").transform.position.x, 3);
		Assert.Equal("LightDot", Play.Get<tk2dSprite>("Dot1").CurrentSpriteName);
		Play.Do("tap b_Goback", "run 0.1");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void HelpPagesStopAtEitherEnd()
	{
		Play.Title();
		Play.Do("tap b_Help", "run 0.1");
		Transform strip = GameObject.Find("HelpPages").transform;
		// Three forward taps end on the third page at x -7 with b_nextPage hidden there; three
		// back taps end at x 0 with b_prePage hidden.
		Play.Do("tap b_nextPage", "run 0.1", "tap b_nextPage", "run 0.1", "tap b_nextPage", "run 0.3");
		Assert.Equal(-7f, strip.position.x, 3);
		Assert.Equal("LightDot", Play.Get<tk2dSprite>("Dot3").CurrentSpriteName);
		Assert.Null(GameObject.Find("b_nextPage"));
		Play.Do("tap b_prePage", "run 0.1", "tap b_prePage", "run 0.1", "tap b_prePage", "run 0.3");
		Assert.Equal(0f, strip.position.x, 3);
		Assert.Equal("LightDot", Play.Get<tk2dSprite>("Dot1").CurrentSpriteName);
		Assert.Null(GameObject.Find("b_prePage"));
		Assert.NotNull(GameObject.Find("b_nextPage"));
		// Escape from Help also returns to the title.
		Play.Do("key Escape", "keyup Escape", "run 0.1");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void HelpScrollFollowsADragWithinItsLimits()
	{
		Play.Title();
		Play.Do("tap b_Help", "run 0.1");
		Transform page = GameObject.Find("HelpScroll").transform, bar = GameObject.Find("ScrollBar").transform;
		// 240 pixels a world unit; x 400 is right of the bar, so the drag moves the content.
		Play.Do("touch 400 240", "run 0.1", "touch 400 360", "run 0.1");
		Assert.Equal(0.5f, page.position.y, 3);
		Assert.Equal(-0.25f, bar.position.y, 3);
		// Another 120 px puts the content at 1 and the bar at 0.1 - 0.7 = -0.6.
		Play.Do("touch 400 480", "run 0.1");
		Assert.Equal(1f, page.position.y, 3);
		Assert.Equal(-0.6f, bar.position.y, 3);
		// A fresh drag of 480 px, 2 units, would reach 3 and is held at 2; then 1200 px down holds
		// it at 0, with the bar back at 0.1.
		Play.Do("lift", "run 0.1", "touch 400 0", "run 0.1", "touch 400 480", "run 0.1");
		Assert.Equal(2f, page.position.y, 3);
		Play.Do("touch 400 -720", "run 0.1");
		Assert.Equal(0f, page.position.y, 3);
		Assert.Equal(0.1f, bar.position.y, 3);
		// Left of x 136 the drag takes the bar, and the content moves the other way, 1/0.7 as far.
		Play.Do("lift", "run 0.1", "touch 100 240", "run 0.1", "touch 100 168", "run 0.1");
		Assert.Equal(-0.2f, bar.position.y, 3);
		Assert.Equal(0.3f / 0.7f, page.position.y, 3);
	}

	[Fact]
	public void LevelSelectSwipesBetweenPagesAndEscapeReturnsToTheTitle()
	{
		Play.Title();
		Play.Do("tap b_StartGame", "run 0.5");
		Transform pages = GameObject.Find("LevelPages").transform;
		// A 200 px swipe left moves to the second page at x -3.5 and a swipe right brings it back;
		// a further right swipe on the first page stays at 0.
		Play.Do("touch 600 240", "run 0.1", "touch 400 240", "run 0.1", "lift", "run 1");
		Assert.Equal(-3.5f, pages.position.x, 3);
		Play.Do("touch 400 240", "run 0.1", "touch 600 240", "run 0.1", "lift", "run 1");
		Assert.Equal(0f, pages.position.x, 3);
		Play.Do("touch 400 240", "run 0.1", "touch 600 240", "run 0.1", "lift", "run 1");
		Assert.Equal(0f, pages.position.x, 3);
		Play.Do("key Escape", "keyup Escape", "run 0.1");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonsAreLockedOpenOrStarredAsSaved()
	{
		Play.Title();
		// Saved stars: 3 for level 1, 1 for level 3 and 0 for level 4, with nothing saved for
		// levels 2 and 5.
		PlayerPrefs.SetInt("Level1", 3);
		PlayerPrefs.SetInt("Level3", 1);
		PlayerPrefs.SetInt("Level4", 0);
		Play.Do("tap b_StartGame", "run 0.5");
		string[] stars = Enumerable.Range(1, 3).Select(i => Play.Get<tk2dSprite>("Star" + i + "_1").CurrentSpriteName).ToArray();
		Assert.Equal(new[] { "LightStar", "LightStar", "LightStar" }, stars);
		stars = Enumerable.Range(1, 3).Select(i => Play.Get<tk2dSprite>("Star" + i + "_3").CurrentSpriteName).ToArray();
		Assert.Equal(new[] { "LightStar", "DarkStar", "DarkStar" }, stars);
		Assert.Equal("Num1", Play.Get<tk2dSprite>("Ten_10").CurrentSpriteName);
		// Level 2 is unplayed after a starred level, level 4 played without a star, level 5 unplayed after it.
		Assert.Equal(Vector3.zero, GameObject.Find("Lock_2").transform.localScale);
		Assert.Equal(Vector3.zero, GameObject.Find("Lock_4").transform.localScale);
		// A lock at scale zero is hidden; Lock_5 shows, so tapping Button_5 stays on ChooseLevel
		// while Button_4 starts loading level 4.
		Assert.Equal(Vector3.one, GameObject.Find("Lock_5").transform.localScale);
		Play.Do("tap Button_5", "run 0.1");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Play.Do("tap Button_4", "run 0.1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(4, GameData.currentLevel);
	}

	[Fact]
	public void LoadingALevelFillsTheBarInTwoHalvesThenTheLevelRemovesIt()
	{
		Play.Title();
		// The first frame builds "Loading"; the widget starts, empty, on the next.
		Play.Do("tap b_StartGame", "run 0.5", "tap Button_1", "run 0.034");
		List<float> widths = new List<float>();
		List<string> scenes = new List<string>();
		// Thirty frames of 0.034 s, about one second, record each new scene name and every stripe
		// width seen.
		for (int frame = 0; frame < 30; frame++)
		{
			Play.Do("run 0.034");
			if (scenes.LastOrDefault() != Application.loadedLevelName) scenes.Add(Application.loadedLevelName);
			GameObject stripe = GameObject.Find("LoadingStripe");
			if (stripe != null) widths.Add(stripe.GetComponent<tk2dTiledSprite>().dimensions.x);
		}
		Assert.Equal(new[] { "Loading", "LightMappingScene", "Level1" }, scenes.ToArray());
		// Widths never shrink, some fall in the first half and some in the second, and the widget
		// is gone once Level1 has built GameMain.
		Assert.Equal(widths.OrderBy(w => w), widths);
		Assert.Contains(widths, w => w > 0 && w < 100);
		Assert.Contains(widths, w => w > 100 && w <= 200);
		Assert.Null(GameObject.Find("LoadingWidget"));
		Assert.NotNull(GameObject.Find("GameMain"));
	}

	[Fact]
	public void AdSdkIsSetUpOnLaterLevelLoadsOnly()
	{
		// The count is read first, so only requests made from here on are counted: the first load
		// adds none, and a retry that reloads the level adds one.
		int requests = AdmobAd.Instance().InterstitialRequests;
		Play.Level(5);
		Assert.Equal(requests, AdmobAd.Instance().InterstitialRequests);
		Play.Do("tap PauseToggle", "tap PauseRetry", "run 1");
		Assert.Equal("Level5", Application.loadedLevelName);
		Assert.Equal(requests + 1, AdmobAd.Instance().InterstitialRequests);
		Assert.Equal("YOUR_ADMOB_AD_UNIT_ID", AdmobAd.Instance().AdUnitId);
	}
}
