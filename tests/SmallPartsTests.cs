// The small parts (flashing, pulsing, overlay, water, tree shadow, rename, ortho camera, load progress, prize box, painter, strings, GameData's loads).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SmallPartsTests
{
	[Fact]
	public void FlashingSpriteTogglesItsRendererAndStaysLitAfterStopping()
	{
		Play.Level(5);
		Renderer renderer = GameObject.Find("DoorFlash1").renderer;
		// Stopping and then starting runs the flash from its first phase: lit at 0.4 s, dark by
		// 0.6 s.
		Play.Do("send DoorFlash1 StopFlash", "send DoorFlash1 StartFlash", "run 0.4");
		Assert.True(renderer.enabled);
		Play.Do("run 0.2");
		Assert.False(renderer.enabled);
		// After StopFlash the renderer is left on.
		Play.Do("send DoorFlash1 StopFlash", "run 1");
		Assert.True(renderer.enabled);
	}

	[Fact]
	public void SchoolArrowPulsesBetweenItsScales()
	{
		Play.Level(5);
		Play.Do("send GameMain ShowSchoolArraw");
		Transform arrow = GameObject.Find("SchoolArrow").transform;
		float min = 1, max = 1;
		// About three seconds of 0.034 s frames cover whole pulses; the scale swings from about
		// 0.9 to about 1.1.
		for (int frame = 0; frame < 90; frame++)
		{
			Play.Do("run 0.034");
			min = Mathf.Min(min, arrow.localScale.x);
			max = Mathf.Max(max, arrow.localScale.x);
		}
		Assert.InRange(max, 1.09f, 1.12f);
		Assert.InRange(min, 0.88f, 0.91f);
	}

	[Fact]
	public void OverlaySwapsItsStepOnTheFirstTouchAndGoesOnTheSecond()
	{
		Play.Level(5);
		// The overlay shows on this level with the Display pref at 1; the first touch and lift
		// hide step 1 and show step 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Display"));
		Play.Do("touch 400 240", "run 0.034", "lift", "run 0.034");
		Assert.Equal(Vector3.zero, GameObject.Find("OverlayStep1").transform.localScale);
		Assert.Equal(Vector3.one, GameObject.Find("OverlayStep2").transform.localScale);
		Play.Do("touch 400 240", "run 0.034");
		Assert.Null(GameObject.Find("Overlay"));
	}

	[Fact]
	public void PoolWaterScrollsBothMapsWrappedBelowOne()
	{
		Play.Level(5);
		Material water = GameObject.Find("Pool").renderer.material;
		Vector2 before = water.GetTextureOffset("_MainTex");
		Play.Do("run 0.5");
		Vector2 after = water.GetTextureOffset("_MainTex");
		// Offsets move 1 per second on both axes and wrap, so they are compared through
		// Mathf.Repeat: 0.5 s gives 0.5.
		Assert.Equal(0.5f, Mathf.Repeat(after.x - before.x, 1), 3);
		Assert.Equal(0.5f, Mathf.Repeat(after.y - before.y, 1), 3);
		// The stored offset stays below 1, and the bump map shares it.
		Assert.InRange(after.x, 0f, 0.9999f);
		Assert.Equal(after, water.GetTextureOffset("_BumpMap"));
	}

	[Fact]
	public void TreeShadowTakesItsTargetRotation()
	{
		Play.Level(5);
		Assert.True(GameObject.Find("TreeShadow").transform.rotation == Quaternion.Euler(90, 30, 0));
	}

	[Fact]
	public void SignpostIsRenamedForTheLevel()
	{
		Play.Level(5);
		Assert.NotNull(GameObject.Find("Signpost_Level5"));
		Assert.Null(GameObject.Find("Signpost"));
	}

	[Fact]
	public void OrthoCameraShowsOneUnitADesignPixelFromTheBottomLeft()
	{
		Play.Level(5);
		Camera camera = Play.Get<Camera>("OrthoCamera");
		Assert.True(camera.orthographic);
		// 384 is half the 768 design height, and the camera sits at the centre (512, 384) of a
		// 1024 by 768 area, so world (0, 0) is the bottom-left corner and one unit is one design
		// pixel.
		Assert.Equal(384f, camera.orthographicSize);
		Assert.Equal(new Vector3(512, 384, -1500), camera.transform.position);
		Assert.Equal(new Vector2(1024, 768), OrthoCameraSetter.screenSize);
	}

	[Fact]
	public void ChangeSceneShowsTheLoadProgressThenOpensTheScene()
	{
		Play.Title();
		// changeSceneName is static and is set before the component is added; two frames in, the
		// text shows the progress as a float in the current culture.
		changeScene.changeSceneName = "Help";
		GameObject go = new GameObject("ChangeScene");
		tk2dTextMesh text = go.AddComponent<tk2dTextMesh>();
		go.AddComponent<changeScene>().text = text;
		Play.Do("run 0.067");
		Assert.InRange(float.Parse(text.text, CultureInfo.CurrentCulture), 0.01f, 0.99f);
		Play.Do("run 0.2");
		Assert.Equal("Help", Application.loadedLevelName);
	}

	[Fact]
	public void PrizeBoxOpensAndShowsItsTextAndPictureHalfwayThrough()
	{
		Play.Title();
		Transform text = GameObject.Find("PrizeText").transform, picture = GameObject.Find("PrizePicture").transform;
		Assert.Equal(Vector3.zero, picture.localScale);
		// The animator plays at once; the text is still hidden at 0.4 s, and both show by 1.6 s.
		Play.Do("send PrizeBox OpenBox", "run 0.4");
		Assert.True(Play.Get<tk2dSpriteAnimator>("PrizeBox").Playing);
		Assert.Equal(Vector3.zero, text.localScale);
		Play.Do("run 1.2");
		Assert.Equal(Vector3.one, text.localScale);
		Assert.Equal(Vector3.one, picture.localScale);
	}

	[Fact]
	public void PainterNamesItsGroupWithTheChildCountAndGoes()
	{
		Play.Boot();
		GameObject group = new GameObject("Trees: 7");
		new GameObject("Tree1").transform.parent = group.transform;
		new GameObject("Tree2").transform.parent = group.transform;
		ObjectPainter painter = new GameObject("Painter").AddComponent<ObjectPainter>();
		painter.groupParent = group.transform;
		// The group is renamed to its name up to the colon, or the whole name if there is none,
		// plus ': ' and the child count, so 7 becomes 2; the painter's object is destroyed.
		painter.EndPaintObject();
		Assert.Equal("Trees: 2", group.name);
		Assert.Null(GameObject.Find("Painter"));
		group.name = "Trees";
		Assert.Equal("Trees: 2", ObjectPainter.GetCountChildName(group));
	}

	[Fact]
	public void ToFormattedStringJoinsWithoutATrailingDelimiter()
	{
		// Delimiters go only between items, and an empty sequence gives an empty string.
		Assert.Equal("1, 2, 3", new[] { 1, 2, 3 }.ToFormattedString(", "));
		Assert.Equal("", new string[0].ToFormattedString(", "));
	}

	[Fact]
	public void WaitAndLoadLevelLoadsTheLoadingSceneAfterItsWait()
	{
		Play.Title();
		Play.Get<StartSurfaceControl>("StartSurface").StartCoroutine(GameData.WaitAndLoadLevel(1f));
		// Still on the title at 0.8 s, and on LoadLevelScene by 1.3 s.
		Play.Do("run 0.8");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Play.Do("run 0.5");
		Assert.Equal("LoadLevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingPrefabHandedOverByTheTitleIsInstantiated()
	{
		Play.Title();
		GameData.InstantiateLoading();
		List<GameObject> objects = EngineHost.SceneObjects();
		// The clone carries Unity's (Clone) suffix on the prefab's name.
		Assert.Contains(objects, go => go.name == "LoadingPlayerPrefs(Clone)");
	}
}
