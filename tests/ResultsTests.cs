// The results screen and its house ad: the grade, its texts and saved best, the stars, the buttons, the banner.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	// Both students up at the pick-up and down at the drop-off, then the bus parks at the school.
	static void DriveLevelOne()
	{
		Play.Level(1);
		foreach (string stop in new[] { "PickUpStop", "DropOffStop" })
		{
			Play.Park(stop, stop == "PickUpStop" ? 30 : 60);
			Play.Do("tap DoorToggle", "run 5", "tap DoorToggle");
			Play.Leave(stop);
		}
		Play.Park("School", 90);
	}

	// On level 4 the rival bus takes both students; the bus runs the red light or not, then waits and parks at the school.
	static void LoseTheStudentsAndWait(bool runTheRed, int seconds)
	{
		Play.Do("run 8", "place Car 45 0.5 -3 90");
		if (runTheRed) Play.Do("enter Car TrafficLightTrigger");
		Play.Do("run " + seconds);
		Play.Park("School", 90);
		Play.Do("run 4");
	}

	static tk2dTextMesh Text(string name) { return Play.Get<tk2dTextMesh>(name); }
	static float Scale(string name) { return GameObject.Find(name).transform.localScale.x; }

	[Fact]
	public void AFaultlessLevelOneEarnsThreeStarsAndNextLoadsLevelTwo()
	{
		DriveLevelOne();
		Play.Do("run 4");
		// Level 1's clock stands until the tutorial's last tip, so no time is used.
		Assert.Equal("0s", Text("UseTimeText").text);
		Assert.Equal("(157/177)", Text("UseTimeRangeText").text);
		Assert.Equal("2/2", Text("StudentNumText").text + Text("StudentNumRangeText").text);
		Assert.Equal("No", Text("TrafficText").text);
		Assert.Equal(3, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(1, Scale("Star3"));
		Assert.Equal(1.6f, Play.Get<AudioSource>("StarSound").pitch);
		Assert.Equal(1, Scale("WinNext"));
		Assert.True(Play.Get<AudioSource>("WinSound").isPlaying);
		Play.Do("tap WinNext", "run 0.1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(2, GameData.currentLevel);
	}

	[Fact]
	public void EachStarCountsAndALowerGradeNeverOverwritesTheSavedOne()
	{
		Play.Level(4);
		LoseTheStudentsAndWait(true, 10);
		GameWinMenu menu = Play.Get<GameWinMenu>("WinMenu(Clone)");
		Assert.Equal(1, menu.grade);
		Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
		Assert.Equal(new float[] { 1, 0, 0 }, new[] { "Star1", "Star2", "Star3" }.Select(Scale));
		Assert.Equal("0", Text("StudentNumText").text);
		Assert.Equal(Color.red, Text("StudentNumText").color);
		Assert.Equal("Yes", Text("TrafficText").text);
		int dark = menu.darkStarSpriteId;
		int[] stars = menu.resultStars.Select(s => s.spriteId).ToArray();

		// The first run's missed marks are dimmed, its earned one is not.
		Assert.Equal(dark, stars[1]);
		Assert.NotEqual(dark, stars[0]);

		// Again, now with no more than winGold (20) seconds left, but no violation: one star, dimming the time's own
		// mark and not the star that pops in, and a saved 2 stays.
		PlayerPrefs.SetInt("Level4", 2);
		Play.Do("tap WinRetry", "run 1");
		LoseTheStudentsAndWait(false, 172);
		menu = Play.Get<GameWinMenu>("WinMenu(Clone)");
		Assert.Equal(1, menu.grade);
		Assert.Equal(Color.red, Text("UseTimeText").color);
		Assert.Equal(dark, menu.resultStars[0].spriteId);
		Assert.Equal(1, Scale("Star1"));
		Assert.Equal("LightStar", Play.Get<tk2dSprite>("Star1").CurrentSpriteName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level4"));
	}

	[Fact]
	public void TheResultsBannerShowsTheDownloadedAdAndATapOpensItsLink()
	{
		DriveLevelOne();
		GameObject banner = GameObject.Find("Banner");
		// The ad comes over real HTTP on loopback, which can take a second of real time on a busy machine while
		// frames take milliseconds: frames run until it is in, for at most 2 minutes of game time.
		for (int i = 0; i < 240 && banner.GetComponent<UITexture>() == null; i++) Play.Do("run 0.5");
		UITexture texture = banner.GetComponent<UITexture>();
		Assert.NotNull(texture);
		Assert.Same(banner.GetComponent<houseadnew>().tempmat, texture.material);
		Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, ((Texture2D)texture.material.mainTexture).data.Take(4));
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Play.Do("tap Banner");
			for (int i = 0; i < 240 && !output.ToString().Contains("OpenURL"); i++) Play.Do("run 0.5");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Application.OpenURL: " + AdServer.StoreLink, output.ToString());
	}
}
