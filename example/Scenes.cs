// The player's scene and prefab builders: the plainest objects that the game's scripts look up, read or are wired
// to, with their names, tags, components and fields. Art is blank: sprites, meshes and sounds hold values only.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps each scene and prefab name that the scripts load to the builder that makes it, so these
	/// strings have to match the ones the scripts pass.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Loading", Loading);
		EngineHost.RegisterScene("ParkingLots", ParkingLots);
		EngineHost.RegisterScene("StartSurface", StartSurface);
		EngineHost.RegisterScene("ChooseLevel", ChooseLevel);
		EngineHost.RegisterScene("Help", Help);
		// LightMappingScene holds only one object, named LightMapping, carrying its control
		// script.
		EngineHost.RegisterScene("LightMappingScene", () => Make<LightMappingSceneControl>("LightMapping"));
		EngineHost.RegisterScene("CityTest", CityTest);
		// Level1 through Level + totalLevel all share the one Level builder: with totalLevel 3 the
		// loop registers Level1, Level2 and Level3, and with 0 or less it registers none.
		for (int level = 1; level <= GameData.totalLevel; level++)
			EngineHost.RegisterScene("Level" + level, Level);
		EngineHost.RegisterPrefab("Prefab/WinMenu", WinMenu);
		EngineHost.RegisterPrefab("Prefab/TimeReduce", TimeReduce);
		EngineHost.RegisterPrefab("housead", HouseAd);
	}

	// Building blocks.
	static GameObject Make(string name, Object parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// parent may be null, a GameObject or any Component, and its transform is used either way;
		// any other Object fails the Component cast and throws InvalidCastException.
		if (parent != null) go.transform.parent = parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform;
		// As laid out in a scene: the local values are the builder's, whatever the parent's.
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
	/// <summary>
	/// Returns the new component, not the object, so callers reach the object through gameObject or
	/// transform.
	/// </summary>
	static T Make<T>(string name, Object parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Make(name, parent, x, y, z).AddComponent<T>();
	}
	/// <summary>
	/// A UI item here always carries a sprite on the same object; adding the tk2dUIItem does not
	/// add one.
	/// </summary>
	static tk2dUIItem Item(string name, Object parent = null, float x = 0, float y = 0, float z = 0)
	{
		tk2dUIItem item = Make<tk2dUIItem>(name, parent, x, y, z);
		item.gameObject.AddComponent<tk2dSprite>();
		return item;
	}
	static tk2dSprite Sprite(string name, Object parent = null, float x = 0, float y = 0, float z = 0)
	{
		return Make<tk2dSprite>(name, parent, x, y, z);
	}
	static tk2dTextMesh Text(string name, Object parent = null, float x = 0, float y = 0, float z = 0)
	{
		return Make<tk2dTextMesh>(name, parent, x, y, z);
	}
	static AudioSource Sound(string name, Object parent) { return Make<AudioSource>(name, parent); }
	/// <summary>
	/// The two state sprites are children of the item, named after it with On and Off, and IsOn is
	/// assigned only once both are wired; toggles take no z, so they sit at local z 0.
	/// </summary>
	static tk2dUIToggleButton Toggle(string name, Object parent, bool isOn, float x = 0, float y = 0)
	{
		tk2dUIItem item = Item(name, parent, x, y);
		tk2dUIToggleButton toggle = item.gameObject.AddComponent<tk2dUIToggleButton>();
		toggle.onStateGO = Sprite(name + "On", item).gameObject;
		toggle.offStateGO = Sprite(name + "Off", item).gameObject;
		toggle.IsOn = isOn;
		return toggle;
	}
	static BoxCollider Box(GameObject go, bool isTrigger, float sx = 1, float sy = 1, float sz = 1)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = isTrigger;
		box.size = new Vector3(sx, sy, sz);
		return box;
	}
	/// <summary>
	/// The MainCamera tag is what lets Camera.main find this camera; its AudioSource is the one the
	/// menu tests mute and unmute through Camera.main.audio.
	/// </summary>
	static Camera MainCamera()
	{
		Camera camera = Make<Camera>("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.orthographicSize = 1;
		camera.gameObject.AddComponent<AudioSource>();
		return camera;
	}
	/// <summary>
	/// Each point becomes a child transform Node0, Node1 and so on, added to splineNodesArray in
	/// the order given; the spline has no parent, so local points equal world points until it is
	/// reparented, and no points leaves the node list empty.
	/// </summary>
	static Spline Path(string name, params Vector3[] points)
	{
		Spline spline = Make<Spline>(name);
		for (int i = 0; i < points.Length; i++)
			spline.splineNodesArray.Add(Make("Node" + i, spline, points[i].x, points[i].y, points[i].z).transform);
		return spline;
	}
	/// <summary>
	/// The object is left inactive; GameData.InstantiateLoading later clones it, which is why a
	/// LoadingPlayerPrefs(Clone) shows up in the scene.
	/// </summary>
	static GameObject LoadingPrefs(Object parent)
	{
		GameObject prefs = Make("LoadingPlayerPrefs", parent);
		prefs.AddComponent<LoadingWidgetInstance>();
		prefs.SetActive(false);
		return prefs;
	}

	static void Loading()
	{
		// The stripe is a child of the widget, so it goes whenever the widget does; the loading
		// test sees its width grow to at most 200.
		LoadingWidgetControl widget = Make<LoadingWidgetControl>("LoadingWidget");
		widget.stripe = Make<tk2dTiledSprite>("LoadingStripe", widget);
		widget.stripe.dimensions = new Vector2(200, 20);
	}

	// The bootstrap scene keeps the "Traffic" object, with TrafficTest and the NPC car it holds, alive.
	static void ParkingLots()
	{
		// The car starts at z 20, on the first node of a straight path running 100 units along x.
		TrafficTest traffic = Make<TrafficTest>("Traffic");
		ObstacleCarControl car = Make<ObstacleCarControl>("TrafficCar", traffic, 0, 0, 20);
		car.path = Path("TrafficCarPath", new Vector3(0, 0, 20), new Vector3(100, 0, 20));
		// Reparenting puts the path under Traffic with the car; Unity keeps the world position on
		// reparent, and Traffic sits at the origin anyway.
		car.path.transform.parent = traffic.transform;
		traffic.npcCars.Add(car.gameObject);
		ParkingLotsControl control = Make<ParkingLotsControl>("ParkingLots");
		// reserveListName and reserveList line up by index: one name, Traffic, and one empty slot
		// for its object.
		control.reserveListName = new string[] { "Traffic" };
		control.reserveList = new GameObject[1];
	}

	static void StartSurface()
	{
		MainCamera();
		StartSurfaceControl control = Make<StartSurfaceControl>("StartSurface");
		// The buttons wait off screen for their slide-in.
		control.b_StartGame = Item("b_StartGame", null, -3, -0.1f, 9.5f);
		control.b_Help = Item("b_Help", null, -3, -0.4f, 9.5f);
		control.b_MoreGame = Item("b_MoreGame", null, -3, -0.65f, 9.5f);
		// The settings button sits top right, at the same x as the panel it opens.
		control.b_Setting = Item("b_Setting", null, 1.2f, 0.8f, 9.5f);
		control.loadingPlayerPrefs = LoadingPrefs(control);
		SettingControl settings = Make<SettingControl>("SettingPanel", null, 1.2f, 0.4f, 9.5f);
		// The panel starts with y scale 0, collapsed; tapping b_Setting tweens it to 1 and back
		// again, as the menu tests check.
		settings.transform.localScale = new Vector3(1, 0, 1);
		// SoundOff and BgmOff are the off marks; the tests find them by name only while the
		// matching option is off.
		settings.sound = Sprite("SoundOff", settings);
		settings.b_sound = Item("b_sound", settings);
		settings.Bgm = Sprite("BgmOff", settings);
		settings.b_bgm = Item("b_bgm", settings);
		settings.b_Goback = Item("b_SettingBack", settings);
		control.musicObj = settings.gameObject;
		// Its picture and text start at scale zero and appear while the box animation plays after
		// OpenBox.
		StartSurfaceButtonControl prize = Make<StartSurfaceButtonControl>("PrizeBox", null, 1, -0.6f, 9);
		prize.t_Pic = Sprite("PrizePicture", prize);
		prize.t_txt = Sprite("PrizeText", prize);
		prize.animator = prize.gameObject.AddComponent<tk2dSpriteAnimator>();
	}

	// Three pages of ten level buttons; a button's name ends in its level after 7 characters.
	static void ChooseLevel()
	{
		MainCamera();
		ChooseLevelControl control = Make<ChooseLevelControl>("ChooseLevel");
		control.stripe = Sprite("Stripe", control);
		control.b_Goback = Item("b_Goback", control, -1.2f, 0.8f);
		control.loadingPlayerPrefs = LoadingPrefs(control);
		SelectLevelMove move = Make<SelectLevelMove>("LevelPages");
		move.pages = new GameObject[3];
		for (int page = 0; page < 3; page++)
		{
			// Each page is a child of LevelPages, shifted along x by pageInterval times its index,
			// so moving the parent brings one page into view.
			move.pages[page] = Make("Page" + (page + 1), move, move.pageInterval * page);
			for (int i = 0; i < 10; i++)
			{
				// Levels run 1 to 30 across the pages: page index 1 with i 4 gives 1 * 10 + 4 + 1
				// = 15.
				int level = page * 10 + i + 1;
				// Columns come from i % 5, at x -1.2, -0.6, 0, 0.6 and 1.2; the first five buttons
				// sit on the upper row at y 0.3, the next five at y -0.3.
				LevelButtonControl button = Make<LevelButtonControl>("Button_" + level, move.pages[page], -1.2f + 0.6f * (i % 5), i < 5 ? 0.3f : -0.3f);
				// Unlike Item, this tk2dUIItem gets no sprite of its own; the button's look comes
				// from the child sprites below.
				button.button = button.gameObject.AddComponent<tk2dUIItem>();
				button.lockLevel = Sprite("Lock_" + level, button);
				button.one = Sprite("One_" + level, button);
				// One_ and Ten_ show the level's digits; for level 10 the tests see Ten_10 set to
				// Num1.
				button.ten = Sprite("Ten_" + level, button);
				button.star1 = Sprite("Star1_" + level, button);
				button.star2 = Sprite("Star2_" + level, button);
				button.star3 = Sprite("Star3_" + level, button);
				button.goItems = new tk2dSprite[] { Sprite("Go_" + level, button), Sprite("GoRing_" + level, button) };
			}
		}
		control.pages = move.pages;
		control.pagesParent = move.gameObject;
	}

	static void Help()
	{
		MainCamera();
		HelpControl help = Make<HelpControl>("Help");
		help.b_Goback = Item("b_Goback", help, -1.2f, 0.8f);
		help.b_prePage = Item("b_prePage", help, -1.2f, 0);
		help.b_nextPage = Item("b_nextPage", help, 1.2f, 0);
		help.titles = new tk2dSprite[] { Sprite("Title1", help), Sprite("Title2", help) };
		// HelpPages is the strip that moves: the tests see it at x 0, -3.5 and -7 for pages one to
		// three.
		help.pagesParent = Make("HelpPages", help);
		help.helpPages = new GameObject[3];
		help.dots = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// Pages sit pageInterval apart along x under the strip, while the dots are children of
			// help itself, so they stay put as the strip moves.
			help.helpPages[i] = Make("HelpPage" + (i + 1), help.pagesParent.transform, help.pageInterval * i);
			help.dots[i] = Sprite("Dot" + (i + 1), help, -0.2f + 0.2f * i, -0.8f);
			help.dots[i].SetSprite(i == 0 ? "LightDot" : "DarkDot");
		}
		// The scroll view sits at z 1 and reuses the very back button object that HelpControl
		// holds.
		Help_new scroll = Make<Help_new>("HelpScroll", null, 0, 0, 1);
		scroll.b_Goback = help.b_Goback;
		scroll.scrollButton = Item("ScrollButton", scroll, -1.3f, 0);
		// ScrollBar is a top-level object, not a child of the scroll view, so it moves on its own,
		// opposite to the content; it starts at y 0.1.
		scroll.shuGang = Make("ScrollBar", null, -1.3f, 0.1f, 1);
		// The tests see the content's y held between 0 and 2.
		scroll.verticalLimit = new Vector2(0, 2);
	}

	// The vehicle test scene: a vehicle on four wheel colliders, driven by CityTest's keys and GUI buttons.
	static void CityTest()
	{
		// The vehicle starts one unit up with a Rigidbody, which Unity's WheelColliders need on
		// themselves or a parent.
		VehicleControl vehicle = Make<VehicleControl>("Vehicle", null, 0, 1, 0);
		vehicle.gameObject.AddComponent<Rigidbody>();
		// Front wheels sit at z 2 and rear ones at z -2, left at x -1 and right at x 1.
		vehicle.frontLeftWheel = Make<WheelCollider>("FrontLeftWheel", vehicle, -1, 0, 2);
		vehicle.frontRightWheel = Make<WheelCollider>("FrontRightWheel", vehicle, 1, 0, 2);
		vehicle.rearLeftWheel = Make<WheelCollider>("RearLeftWheel", vehicle, -1, 0, -2);
		vehicle.rearRightWheel = Make<WheelCollider>("RearRightWheel", vehicle, 1, 0, -2);
		Make<CityTest>("CityTest").vehicleControl = vehicle;
	}

	static GameObject WinMenu()
	{
		GameWinMenu menu = Make<GameWinMenu>("WinMenu");
		menu.nextButton = Item("WinNext", menu);
		menu.backButton = Item("WinBack", menu);
		menu.resetButton = Item("WinRetry", menu);
		menu.moreButton = Item("WinMore", menu);
		menu.starSound = Sound("StarSound", menu);
		menu.winSound = Sound("WinSound", menu);
		menu.lightCup = Sprite("LightCup", menu);
		menu.darkCup = Sprite("DarkCup", menu);
		menu.outOfRangeColor = Color.red;
		menu.useTimeText = Text("UseTimeText", menu);
		menu.useTimeRangeText = Text("UseTimeRangeText", menu);
		menu.studentNumText = Text("StudentNumText", menu);
		menu.studentNumRangeText = Text("StudentNumRangeText", menu);
		menu.trafficText = Text("TrafficText", menu);
		// The grade's three stars pop in; each criterion has its own mark beside its text, dimmed when it is missed.
		tk2dSprite[] stars = { Sprite("Star1", menu), Sprite("Star2", menu), Sprite("Star3", menu), Sprite("TimeMark", menu.useTimeText, 0.3f), Sprite("StudentMark", menu.studentNumText, 0.3f), Sprite("TrafficMark", menu.trafficText, 0.3f) };
		// Every star is set to LightStar before any id is read, so the lit id is taken from the
		// first result mark and the dark id is looked up by name in that same sprite collection.
		foreach (tk2dSprite star in stars) star.SetSprite("LightStar");
		menu.s1 = stars[0].gameObject;
		menu.s2 = stars[1].gameObject;
		menu.s3 = stars[2].gameObject;
		// resultStars keeps the order time, students, traffic; each mark is a child of its text,
		// 0.3 to its right.
		menu.resultStars = new[] { stars[3], stars[4], stars[5] };
		menu.lightStarSpriteId = menu.resultStars[0].spriteId;
		menu.darkStarSpriteId = menu.resultStars[0].GetSpriteIdByName("DarkStar");
		return menu.gameObject;
	}

	static GameObject TimeReduce()
	{
		TimeReduceControl popup = Make<TimeReduceControl>("TimeReduce");
		// The text mesh is on the popup's own object, reading -3s; its two local positions differ
		// only in y, 0.3 and 0.6, both at z 5.
		popup.text = popup.gameObject.AddComponent<tk2dTextMesh>();
		popup.text.text = "-3s";
		popup.initLocalPosition = new Vector3(0, 0.3f, 5);
		popup.targetLocalPosition = new Vector3(0, 0.6f, 5);
		return popup.gameObject;
	}

	// houseadnew names the object four levels above it "housead".
	static GameObject HouseAd()
	{
		GameObject root = Make("housead");
		// Camera, Panel and Anchor nest under the root, so Banner sits four levels below housead:
		// Anchor, Panel, Camera, then the root.
		GameObject anchor = Make("Anchor", Make("Panel", Make("Camera", root.transform).transform).transform);
		houseadnew banner = Make<houseadnew>("Banner", anchor.transform);
		banner.tempmat = new Material((Shader)null);
		return root;
	}
}
