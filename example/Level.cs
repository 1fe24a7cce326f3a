// The player's builder for "Level1" to "Level30": one plain town for all. The road and the station path run along
// +x; the pick-up stop, the drop-off stop and the school stand beside it at x 30, 60 and 90, facing +x. From level 4
// the rival bus drives the station path too.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the whole level in code: the HUD and controls under GameMain, the bus, the station
	/// path with its stops and students, the town, then the mini map and the tutorial.
	/// </summary>
	static void Level()
	{
		int level = GameData.currentLevel;
		GameMain main = Make<GameMain>("GameMain");
		Camera uiCamera = Make<Camera>("UICamera", main, 0, 0, -10);
		uiCamera.orthographicSize = 1;
		// GameMain keeps the UI camera as a GameObject, and MiniMap reads the Camera back from it,
		// so this line has to run before MiniMap is called.
		main.uiCamare = uiCamera.gameObject;
		main.uiManager = Make<tk2dUIManager>("tk2dUIManager", main);
		main.bgmSound = Sound("BgmSound", main);
		main.closeDoor = Sound("CloseDoorSound", main);
		main.openDoor = Sound("OpenDoorSound", main);
		main.alarm = Sound("AlarmSound", main);
		main.loadingPlayerPrefs = LoadingPrefs(main);
		main.Timetext = Text("Timetext", main, 0, 0.9f);
		main.ranTheRedLight = Make<RanTheRedLight>("RanTheRedLight", main, 0, 0.5f);
		main.ranTheRedLight.gameObject.AddComponent<tk2dTextMesh>();
		main.theWrongSide = Make<TheWrongSide>("TheWrongSide", main, 0, 0.4f);
		main.theWrongSide.gameObject.AddComponent<tk2dTextMesh>();
		main.theYellowLine = Make<TheYellowLine>("TheYellowLine", main, 0, 0.3f);
		main.theYellowLine.gameObject.AddComponent<tk2dTextMesh>();
		main.glasses = Make("Glasses", main);
		main.tips = new GameObject[] { Make("TipFrame", main), Make("DogTip", main), Make("HumanTip", main), Make("LightTip", main) };
		main.schoolArrow = Make<FlashControlScale>("SchoolArrow", main, 0, 0.7f).gameObject;

		// Controls: gas, brake, gearbox (on is forward), change view, door (on is closed), pause (on is running), wheel.
		main.gasButton = Item("GasButton", main, 1.2f, -0.6f);
		// The gas controller sits on the gas button's own object and uses that button as its touch
		// zone and its sprite.
		main.gasbtnCon = main.gasButton.gameObject.AddComponent<GasBtnCon>();
		main.gasbtnCon.uiCamera = uiCamera;
		main.gasbtnCon.touchZone = main.gasButton;
		main.gasbtnCon.gasBtnSp = main.gasButton.GetComponent<tk2dSprite>();
		Tips gasTips = Make<Tips>("GasTips", main, 0, -4, 0);
		// Scaled to zero, the hand tip takes up no space until something scales it up.
		gasTips.transform.localScale = Vector3.zero;
		gasTips.shou = Sprite("Hand", gasTips);
		main.gasbtnCon.tips = gasTips.gameObject;
		main.breakeButton = Make<tk2dButton>("BrakeButton", main, 0.9f, -0.7f);
		main.breakeButton.gameObject.AddComponent<tk2dSprite>();
		// Going by these flags, the bus starts in forward gear, with view change off, the doors
		// closed and the game running.
		main.TierodButton = Toggle("GearboxToggle", main, true, 0.6f, -0.7f);
		main.TierodButtonSp = Sprite("GearboxSprite", main.TierodButton);
		main.changeViewButton = Toggle("ChangeViewToggle", main, false, 1.2f, 0.6f);
		main.doorToggle = Toggle("DoorToggle", main, true, 1.2f, 0.2f);
		main.doorToggle.gameObject.AddComponent<AudioSource>();
		main.doorToggleSpriteFlash = new FlashControl[2];
		for (int i = 0; i < 2; i++)
		{
			// Two door flashers, DoorFlash1 and DoorFlash2, each with its own sprite, under the
			// door toggle.
			main.doorToggleSpriteFlash[i] = Make<FlashControl>("DoorFlash" + (i + 1), main.doorToggle);
			main.doorToggleSpriteFlash[i].sprite = main.doorToggleSpriteFlash[i].gameObject.AddComponent<tk2dSprite>();
		}
		main.stopButton = Toggle("PauseToggle", main, true, 1.2f, 0.8f);
		main.pan = Make<PanCtrl>("SteeringWheel", main, -0.9f, -0.6f, 1);
		main.pan.gameObject.AddComponent<tk2dSprite>();
		// The wheel gets a 0.6-unit cube box as well as its sprite.
		Box(main.pan.gameObject, false, 0.6f, 0.6f, 0.6f);
		main.pan.UIcamera = uiCamera;

		StopMenu pause = Make<StopMenu>("StopMenu", main, 0, 0, 2);
		pause.continueButton = Item("PauseContinue", pause);
		pause.chooseButton = Item("PauseChoose", pause);
		pause.retryButton = Item("PauseRetry", pause);
		pause.backButton = Item("PauseBack", pause);
		pause.textSprite = Sprite("PauseText", pause);
		// The pause menu holds the same toggle as GameMain, so both read one pause state.
		pause.stopButton = main.stopButton;
		main.stopMenu = pause;

		GameOverMenu over = Make<GameOverMenu>("GameOverMenu", main, 0, 0, 2);
		over.chooseButton = Item("OverChoose", over);
		over.retryButton = Item("OverRetry", over);
		over.backButton = Item("OverBack", over);
		over.moreButton = Item("OverMore", over);
		over.textSprit = Sprite("OverText", over);
		over.gameOverSound = Sound("GameOverSound", over);
		over.gameoverTip = Text("GameOverTip", over);
		over.title = Make("GameOverTitle", over, 0, 0.7f);
		over.timeOut = Sprite("TimeOutPicture", over);
		over.zhuangChe = Sprite("CrashPicture", over);

		PathSimulatorControl route = Make<PathSimulatorControl>("RouteBar", main, 0, 0.8f);
		route.busSprite = Sprite("RouteBus", route);
		route.schoolSprite = Sprite("RouteSchool", route);
		route.pathTileSprite = Make<tk2dTiledSprite>("RoutePath", route);
		route.pathTileSprite.dimensions = new Vector2(475, 20);
		route.percentSpriteMode = Sprite("RoutePercent", route);
		route.counterTextMesh = Text("RouteCounter", route);
		route.counterGameObject = route.counterTextMesh.gameObject;

		DisplayWidgetsControl overlay = Make<DisplayWidgetsControl>("Overlay", main, 0, 0, 3);
		overlay.widgets = new GameObject[] { Make("OverlayStep1", overlay), Make("OverlayStep2", overlay) };
		// Only the first overlay step starts at full size.
		overlay.widgets[1].transform.localScale = Vector3.zero;

		// The bus.
		Car car = Make<Car>("Car", null, 0, 0.5f, -2);
		// A 90° yaw turns the bus's local +z onto world +x, so the front wheels at local z 3 lead
		// along the road.
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<physicStop>();
		// The body is 2.4 wide, 2 high and 10 long, centred 1.5 up, and reaches from local z -5 to
		// 5.
		Box(Make("CarBody", car, 0, 1.5f, 0), false, 2.4f, 2, 10);
		car.wfl = Make<WheelCollider>("WheelFL", car, -1, 0, 3);
		car.wfr = Make<WheelCollider>("WheelFR", car, 1, 0, 3);
		car.wbl = Make<WheelCollider>("WheelBL", car, -1, 0, -3);
		car.wbr = Make<WheelCollider>("WheelBR", car, 1, 0, -3);
		foreach (WheelCollider wheel in new[] { car.wfl, car.wfr, car.wbl, car.wbr })
			Make<wheelbang>(wheel.name + "Mesh", car, wheel.transform.localPosition.x, 0, wheel.transform.localPosition.z).CorrespondingCollider = wheel;
		car.rightLight = Make("RightLight", car, 1, 1, -5);
		car.leftLight = Make("LeftLight", car, -1, 1, -5);
		car.fistCamera = Make<Camera>("FirstPersonCamera", car, 0, 2, 4);
		car.fistCamera.gameObject.AddComponent<TwirlEffect>();
		car.glassCameras = new Camera[] { Make<Camera>("GlassCamera", car, 0, 2, 4) };
		car.glassCameras[0].gameObject.AddComponent<VortexEffect>();
		car.targetPoint = Make("TargetPoint", car, 0, 1, 0);
		// The god point sits 6 up and 12 behind, the same offset as CameraFollow's default height
		// and distance.
		car.godPoint = Make("GodPoint", car, 0, 6, -12);
		car.motoSound = Sound("MotoSound", car);
		car.door = Sound("DoorSound", car);
		car.carStart = Sound("CarStartSound", car);
		car.exhausts = new ParticleEmitter[] { Make<ParticleEmitter>("Exhaust", car, 0.8f, 0.3f, -5) };
		car.trafficDetection = car.gameObject.AddComponent<TrafficDetection>();
		car.trafficDetection.hitSound = Sound("HitSound", car);
		CarMoveShadowControl shadow = Make<CarMoveShadowControl>("CarShadow", car, 0, 4, 0);
		shadow.target = car.gameObject;
		shadow.shadowProjector = shadow.gameObject.AddComponent<Projector>();
		shadow.rotationLimitLength = new Vector2(1, 0.5f);

		CameraFollow god = Make<CameraFollow>("GodCamera");
		god.gameObject.AddComponent<Camera>();
		god.gameObject.AddComponent<SepiaToneEffect>();
		main.godCamera = god;

		// The station path and its stops.
		CountSplineLength station = Make<CountSplineLength>("StationPath");
		// Four nodes along z -3, at x 0, 30, 60 and 90; CountSplineLength measures the path as 30
		// + 30 + 30 = 90.
		station.spline = Path("StationSpline", new Vector3(0, 0, -3), new Vector3(30, 0, -3), new Vector3(60, 0, -3), new Vector3(90, 0, -3));
		Make<LevelPathFreshControl>("LevelPath").stationPath = station;
		StopStage pickUp = Stop("PickUpStop", "GetOnArea", 30, true);
		StopStage dropOff = Stop("DropOffStop", "GetOffArea", 60, false);
		// Both later stops carry the GetOffArea tag; isSchoolOff and isLastStop tell them apart.
		dropOff.isSchoolOff = true;
		NpcCarAI parked = Make<NpcCarAI>("ParkedCar", null, 64, 0, 3);
		// The parked car's path runs 64 units back to x 0; NpcCarAI keeps it still until
		// StartParkingNpc, then at its default speed of 8 it covers the path in 8 seconds and
		// stops.
		parked.trafficWay = Path("ParkedCarPath", new Vector3(64, 0, 3), new Vector3(0, 0, 3));
		dropOff.currentNpcCar = parked;
		StopStage school = Stop("School", "GetOffArea", 90, false);
		school.isLastStop = true;
		school.finishIndex = 1;
		for (int i = 1; i <= 2; i++)
		{
			// Student i starts at x 29 + i, so at 30 and 31, three units off the path at z -6.
			GameObject root = Make("StudentRoot" + i, null, 29 + i, 0, -6);
			StudentControl student = Make<StudentControl>("Student" + i, root);
			student.tag = "Student";
			student.humanAnimator = student.gameObject.AddComponent<Animator>();
			student.getOnSpeed = student.getOffSpeed = 0.5f;
			// The get-on paths end at x 30, beside the pick-up stop; the get-off paths start at x
			// 60 and end at x 60 and 61, z -8.
			student.getOnSpline = Path("GetOnPath" + i, new Vector3(29 + i, 0, -6), new Vector3(30, 0, -3.5f));
			student.getOffSpline = Path("GetOffPath" + i, new Vector3(60, 0, -3.5f), new Vector3(59 + i, 0, -8));
			GameObject body = Make("HumanCollider" + i, student);
			Box(body, false);
			JingtaiBody hitBody = body.AddComponent<JingtaiBody>();
			hitBody.type = "Student";
			hitBody.hitSound = Sound("StudentHitSound" + i, body);
			// The collider is read only after Box has run on the body.
			student.humanCollider = body.GetComponent<Collider>();
		}

		// The town: a road piece (local y across it), a traffic light, walkers, traffic, a building and a loose body.
		GameObject road = Make("Street_Straight", Make("StreetRoads"), 50, 0, 0);
		// Pitched -90° about x, the road's local y points along world -z and its local z points
		// up, so the 100 by 12 by 1 box lies flat, from x 0 to 100 and 12 wide across z.
		road.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		Box(road, true, 100, 12, 1);
		Box(Make("Street_Straight_EnterTrigger", road), true, 100, 12, 1);
		TrafficLightControl light = Make<TrafficLightControl>("TrafficLight", null, 50, 0, -6);
		light.lights = new GameObject[] { Make("RedLight", light), Make("GreenLight", light), Make("YellowLight", light) };
		// Durations in the same order as lights: red 2, green 3, yellow 1.
		light.lightTimes = new int[] { 2, 3, 1 };
		TrafficLightTriggerControl stopLine = Make<TrafficLightTriggerControl>("TrafficLightTrigger", light, 0, 0, 0);
		// Made under the light, then placed in world space on the station path at x 48, two units
		// before the light, with the stops' yaw.
		stopLine.transform.position = new Vector3(48, 0, -3);
		stopLine.transform.rotation = Quaternion.Euler(0, 90, 0);
		stopLine.trafficLight = light;
		Box(stopLine.gameObject, true, 6, 2, 1);
		ObstacleCarControl npc = Make<ObstacleCarControl>("NpcCar", null, 0, 0, 3);
		// ObstacleCarControl loops this 100-unit path, so at its default speed of 8 one lap takes
		// 12.5 seconds.
		npc.path = Path("NpcCarPath", new Vector3(0, 0, 3), new Vector3(100, 0, 3));
		Box(Make("Trigger", npc), true, 2, 2, 4);
		StrangerControl walker = Make<StrangerControl>("Passerby", null, 40, 0, -8);
		walker.walkSpeed = 0.3f;
		walker.humanAnimator = walker.gameObject.AddComponent<Animator>();
		// The passer-by crosses the road at x 40, from z -8 to z 8.
		walker.pathSpline = Path("PasserbyPath", new Vector3(40, 0, -8), new Vector3(40, 0, 8));
		walker.groanSound = Sound("GroanSound", walker);
		walker.hitSound = Sound("PasserbyHitSound", walker);
		Box(walker.gameObject, false);
		DogControl dog = Make<DogControl>("Dog", null, 75, 0, -8);
		dog.dogGameobject = dog.gameObject;
		dog.dogAnimator = dog.gameObject.AddComponent<Animator>();
		dog.dotSplineAnimator = dog.gameObject.AddComponent<ObstacleDogControl>();
		// walkSpeed is a fraction of the path per second, so 0.1 makes one loop of the 5-unit path
		// take 10 seconds while DogControl lets the dog walk.
		dog.dotSplineAnimator.walkSpeed = 0.1f;
		dog.dotSplineAnimator.pathSpline = Path("DogPath", new Vector3(75, 0, -8), new Vector3(80, 0, -8));
		Box(dog.gameObject, false);
		GameObject city = Make("City");
		// A 300 by 1 by 300 ground box centred at y -0.5 has its top at y 0.
		Box(Make("CityMain", city, 50, -0.5f, 0), false, 300, 1, 300);
		Box(Make("Building", city, 45, 5, -20), false, 10, 10, 10);
		DongtaiBody cone = Make<DongtaiBody>("Cone", null, 20, 0.5f, 4);
		cone.hitSound = Sound("ConeSound", cone);
		Box(cone.gameObject, false);
		cone.gameObject.AddComponent<Rigidbody>();
		Make("MapCenter", null, 45, 0, 0);
		// The sights stand where the walker, the light and the dog are, paired by index with the
		// tip names below, and each gets a Renderer.
		IsRendering[] sights = { Make<IsRendering>("HumanSight", null, 45, 0, -8), Make<IsRendering>("LightSight", null, 50, 0, -6), Make<IsRendering>("DogSight", null, 75, 0, -8) };
		string[] sightTips = { "Human", "TrafficLights", "Dog" };
		for (int i = 0; i < sights.Length; i++)
		{
			sights[i].tipName = sightTips[i];
			sights[i].gameObject.AddComponent<Renderer>();
		}
		PoolWaterControl pool = Make<PoolWaterControl>("Pool", null, 10, 0, 20);
		pool.gameObject.AddComponent<Renderer>();
		TreeControl tree = Make<TreeControl>("Tree", null, 10, 0, -12);
		tree.treeShadow = Make("TreeShadow", tree);
		tree.targetRotation = new Vector3(90, 30, 0);
		// The name includes the level number, so level 7 gives Signpost_Level7.
		Make<RenameControl>("Signpost", null, 5, 0, -8).targetName = "Signpost_Level" + level;
		Make<OrthoCameraSetter>("OrthoCamera").gameObject.AddComponent<Camera>();
		RandomSpline randomSpline = Make<RandomSpline>("RandomSpline");
		randomSpline.getOnSplines = randomSpline.getOffSplines = new Spline[0];

		MiniMap(main, level);
		Tutorial(main);
		if (level >= 4)
		{
			// The rival starts at x 0, on the station path's line at z -3, driven by an NpcCarAI
			// at speed 10.
			SchoolBusVieControl rival = Make<SchoolBusVieControl>("RivalBus", null, 0, 0, -3);
			rival.schoolNpcCar = rival.gameObject.AddComponent<NpcCarAI>();
			rival.schoolNpcCar.speed = 10;
			rival.distanceRange = new Vector3(3, 0, 3);
		}
	}

	// A stop: two cubes to park in, a marker cube, the parking range and an ad board.
	static StopStage Stop(string name, string tag, float x, bool isGetOnArea)
	{
		// Every stop stands on the station path at z -3 with the same 90° yaw.
		StopStage stop = Make<StopStage>(name, null, x, 0, -3);
		stop.tag = tag;
		stop.transform.rotation = Quaternion.Euler(0, 90, 0);
		stop.isGetOnArea = isGetOnArea;
		// With that yaw, local z runs along world +x, so the pick-up stop at 30 gets its cubes
		// near x 27 and 33 and its percent cube at 30.
		stop.cube1 = Cube(name + "Cube1", stop, -3);
		stop.cube2 = Cube(name + "Cube2", stop, 3);
		stop.cubePercent = Cube(name + "CubePercent", stop, 0);
		Make<ParkingRangeControl>(name + "Range", stop).parentStopStage = stop;
		stop.adBoard = Make<ADBoard>(name + "AdBoard", stop, -4, 0, 0);
		stop.adBoard.ad_tip = Make(name + "AdTip", stop.adBoard);
		stop.adBoard.ad_logo = Make(name + "AdLogo", stop.adBoard);
		return stop;
	}

	static StopCube Cube(string name, StopStage stop, float z)
	{
		StopCube cube = Make<StopCube>(name, stop, 0, 0, z);
		cube.stage = stop;
		cube.gameObject.AddComponent<Renderer>();
		Box(cube.gameObject, true, 3, 2, 3);
		return cube;
	}

	static void MiniMap(GameMain main, int level)
	{
		// The map is a child of GameMain and takes its camera from the UI camera that Level set
		// earlier.
		MiniMap map = Make<MiniMap>("MiniMap", main, -1.1f, 0.6f, 1);
		main.miniMap = map;
		map.mapscale = 50;
		map.UICamera = main.uiCamare.GetComponent<Camera>();
		map.mapCloseButton = Make<tk2dButton>("MapCloseButton", map, 0.3f, 0.3f);
		map.closeSprite = map.mapCloseButton.gameObject.AddComponent<tk2dSprite>();
		map.mapMoveButton = Make<tk2dButton>("MapMoveButton", map);
		map.mapParent = Make("MapParent", map).transform;
		map.map = Make("Map", map.mapParent).transform;
		map.player = Sprite("MapPlayer", map.map).transform;
		map.policeStation = Sprite("MapSchool", map.map).transform;
		map.othersptite = Sprite("MapStopMarker", map, 0, 0, -5).gameObject;
		map.schoolBusSptite = Sprite("MapRivalBus", map).gameObject;
		// The rival's marker starts hidden; Level makes a rival bus only from level 4.
		map.schoolBusSptite.SetActive(false);
		map.mapMask = Make("MapMask", map).transform;
		map.mapMaskNormalScale = Vector3.one;
		// When zoomed in, the mask is three times as wide and tall, with its depth unchanged.
		map.mapMaskZoomInScale = new Vector3(3, 3, 1);
		map.zoomInTargetPosition = new Vector3(1.1f, -0.6f, -1);
		map.zoomInInitTargetPosition = Vector3.zero;
		map.horizontalLimit = new Vector2(-2, 2);
		map.verticalLimit = new Vector2(-4202, -4198);
	}

	// Each level's tips, named as TutorialControl reads them; all start hidden.
	static void Tutorial(GameMain main)
	{
		// Only the three per-level tip lists are filled; the general tutorials list stays empty.
		TutorialControl tutorial = Make<TutorialControl>("Tutorial", main, 0, 0, 1);
		main.tutorial = tutorial;
		tutorial.tutorials = new GameObject[0];
		tutorial.tutorialLevel1 = Tips(tutorial, "SteeringWheel", "gas", "break", "gearbox", "map1", "mapClose", "drive to the park");
		tutorial.tutorialLevel2 = Tips(tutorial, "open the door", "wait for the students", "close the door", "doors closed", "gas", "drive to the park");
		tutorial.tutorialLevel3 = Tips(tutorial, "map1", "open the door", "wait for the students", "close the door", "doors closed", "gas", "drive to the park");
		tutorial.next = Item("Next", tutorial);
		tutorial.nextbtns = new tk2dUIItem[] { tutorial.next };
		tutorial.backdropButton = Item("Backdrop", tutorial);
		tutorial.circleParent = Make("CircleParent", tutorial).transform;
		tutorial.circle1 = Sprite("Circle1", tutorial.circleParent).transform;
		tutorial.circle2 = Sprite("Circle2", tutorial.circleParent).transform;
		tutorial.tweenLimit = new Vector2(0.5f, 1.5f);
	}

	/// <summary>
	/// One object per name, all at local height 0.3, in the order of the names, so array indices
	/// follow that order.
	/// </summary>
	static GameObject[] Tips(TutorialControl tutorial, params string[] names)
	{
		GameObject[] tips = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) tips[i] = Make(names[i], tutorial, 0, 0.3f);
		return tips;
	}
}
