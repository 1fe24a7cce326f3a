// The driving level's own screens: rival bus, minimap, route bar, tutorial, tips on approach, pause and game over.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelUiTests
{
	/// <summary>
	/// GameObject.Find sees only active objects, so a hidden or missing name makes this throw on
	/// .transform.
	/// </summary>
	static Transform Of(string name) { return GameObject.Find(name).transform; }
	/// <summary>
	/// Only x is read; these screens hide at scale 0 and show at 1.
	/// </summary>
	static float Scale(string name) { return Of(name).localScale.x; }
	/// <summary>
	/// Compares x and y within 0.01 and ignores z, which suits the flat map's local positions.
	/// </summary>
	static void Near(float x, float y, Vector3 v) { Assert.Equal(x, v.x, 0.01f); Assert.Equal(y, v.y, 0.01f); }

	[Fact]
	public void RivalBusBoardsThePickUpStudentsAndDrivesOn()
	{
		Play.Level(4);
		SchoolBusVieControl rival = Play.Get<SchoolBusVieControl>("RivalBus");
		Play.Do("run 3");
		// Within its 3-unit range of the stop at x 30 it stops and hands over to the students.
		Assert.Equal(27, rival.transform.position.x, 0.1f);
		// While stopped its NPC car driver is disabled, and it is enabled again once the students
		// are aboard.
		Assert.False(rival.schoolNpcCar.enabled);
		Play.Do("run 4");
		Assert.Equal(new[] { "Student1", "Student2" }, rival.pickUpStudents.Select(s => s.name));
		Assert.True(rival.schoolNpcCar.enabled);
		Assert.InRange(rival.transform.position.x, 31, 60);
		Assert.True(Of("MapRivalBus").gameObject.activeSelf);
		// The marker uses the minimap's mapping: a rival at x 50 shows at (50 - 45) / 50 = 0.1.
		Near((rival.transform.position.x - 45) / 50, -0.06f, Of("MapRivalBus").localPosition);
		// The stop's ad board swaps its logo for a flashing tip.
		Assert.Null(GameObject.Find("PickUpStopAdLogo"));
		// The tip flashes, so whichever state it is in now must have flipped half a second later.
		bool tip = GameObject.Find("PickUpStopAdTip") != null;
		Play.Do("run 0.5");
		Assert.NotEqual(tip, GameObject.Find("PickUpStopAdTip") != null);
	}

	[Fact]
	public void RivalBusLeavesItsStudentsAtTheDropOffAndStandsAtTheSchoolPastThePlayersFinish()
	{
		Play.Level(4);
		Play.Do("run 25");
		// After 25 seconds every drop-off student is in state 2, and the rival stands between x 87
		// and 90.
		Assert.All(Play.Get<StopStage>("DropOffStop").studentsArray, s => Assert.Equal(2, s.studentState));
		Transform rival = Of("RivalBus");
		Assert.InRange(rival.position.x, 87, 90);
		// The engine logs a script's exception and goes on.
		System.IO.TextWriter errors = System.Console.Error;
		System.IO.StringWriter logged = new System.IO.StringWriter();
		System.Console.SetError(logged);
		try { Play.Do("run 2"); Play.Park("School", 90); Play.Do("run 2"); }
		finally { System.Console.SetError(errors); }
		Assert.Equal("", logged.ToString());
		// The player still wins, and the rival does not leave the school.
		Assert.True(GameData.isWin);
		Assert.InRange(rival.position.x, 87, 90);
	}

	[Fact]
	public void MiniMapFollowsTheBusMarksTheStopDoneZoomsAndDrags()
	{
		Play.Level(2);
		MiniMap map = GameMain.GetInstance().miniMap;
		tk2dSprite pickUp = Play.Get<tk2dSprite>("MapStopMarker(Clone)");
		// Map point = (world x, world z) less MapCenter (45, 0, 0), over mapscale 50.
		Near(-0.3f, -0.06f, pickUp.transform.localPosition);
		// The drop-off marker stays at scale 0 until the pick-up is done.
		Assert.Equal(0, Scale("DropOffStop"));
		Play.Park("PickUpStop", 30);
		Play.Do("tap DoorToggle", "run 5", "tap DoorToggle");
		Play.Leave("PickUpStop");
		// The place arguments are x, y, z and heading; world x 60, z -3 maps to (0.3, -0.06).
		Play.Do("place Car 60 0.5 -3 90", "run 0.1");
		Near(0.3f, -0.06f, Of("MapPlayer").localPosition);
		// A finished stop turns green, stops flashing and leaves the task list.
		Assert.Equal(Color.green, pickUp.color);
		Assert.False(pickUp.GetComponent<FlashControl>().inflash);
		Assert.Equal(new[] { "DropOffStop" }, map.taskList.Select(s => s.name));
		Assert.Equal(1, Scale("DropOffStop"));
		Near(0.3f, -0.06f, map.otherPlayers[0].radarPoint.localPosition);

		// Tapping the close button opens the large map: after 1.5 s the mask has grown to scale 3.
		Play.Do("tap MapCloseButton", "run 1.5");
		Assert.False(map.inSmallMode);
		Assert.Equal(3, Scale("MapMask"));
		Assert.Equal(1, Scale("MapCloseButton"));
		// A drag moves the map by the finger's world movement (48 px = 0.2), up to its limit x 2.
		float x = Of("Map").position.x;
		Play.Do("touch 400 240", "hold MapMoveButton", "run 0.1", "touch 448 240", "run 0.1");
		Assert.Equal(x + 0.2f, Of("Map").position.x, 0.001f);
		// Dragging on to x 790 would carry the map past its limit, so it stops at x 2.
		Play.Do("touch 790 240", "run 0.1", "release MapMoveButton", "lift");
		Assert.Equal(2, Of("Map").position.x, 0.001f);
		// A second tap goes back to small mode with mask scale 1.
		Play.Do("tap MapCloseButton", "run 1.1");
		Assert.True(map.inSmallMode);
		Assert.Equal(1, Scale("MapMask"));
	}

	[Fact]
	public void RouteBarFollowsTheBusAlongTheStationPathAndCountsTheStopDownIntoRedOvertime()
	{
		Play.Level(2);
		// Halfway along the station path, from x 0 to 90.
		Play.Do("place Car 45 0.5 -3 90", "run 0.1", "send RouteBar SetSchoolPosition True");
		// At x 45 the bus is half way, so currentPercent is 0.5, and the route bar's bus, path and
		// school take the values below.
		Assert.Equal(0.5f, Car.GetInstance().currentPercent, 0.001f);
		Assert.Equal(-0.1f, Of("RouteBus").localPosition.x, 0.001f);
		Assert.Equal(237.5f, Play.Get<tk2dTiledSprite>("RoutePath").dimensions.x);
		Assert.Equal(0.95f, Of("RouteSchool").localPosition.x);
		// No message can reach ShowCounter (two parameters) and no script calls it: see the report.
		StopStage stop = Play.Get<StopStage>("PickUpStop");
		// With 65.5 s left the counter shows 01:05, whole seconds only: 1 minute and 5 seconds.
		stop.leftSecondTime = 65.5f;
		Play.Get<PathSimulatorControl>("RouteBar").ShowCounter(stop, 0.25f);
		Play.Do("run 0.1");
		tk2dTextMesh counter = Play.Get<tk2dTextMesh>("RouteCounter");
		Assert.Equal("01:05", counter.text);
		Assert.Equal(-0.5f, counter.transform.localPosition.x);
		Assert.NotEqual(Color.red, counter.color);
		// After 0.1 s and then 66.6 s more, about 65.5 - 66.7 = -1.2 s remain, shown as -00:01 in
		// red.
		Play.Do("run 66.6");
		Assert.Equal("-00:01", counter.text);
		Assert.Equal(Color.red, counter.color);
	}

	[Fact]
	public void TutorialOnLevelOneShowsItsTipsInOrderAsThePlayerDrives()
	{
		Play.Level(1);
		TutorialControl tutorial = GameMain.GetInstance().tutorial;
		// Lists the active tips' names in tutorialLevel1 order, joined by commas; an empty string
		// means none are showing.
		System.Func<string> shown = () => string.Join(",", tutorial.tutorialLevel1.Where(t => t.activeSelf).Select(t => t.name));
		Assert.Equal("SteeringWheel", shown());
		// The gas button stays off until its tip, so pressing it now moves nothing on.
		Play.Do("hold GasButton", "run 1.2", "release GasButton");
		Assert.Equal("SteeringWheel", shown());
		// A drag from (250, 96) to (184, 162) clears the steering tip and brings up the gas tip.
		Play.Do("touch 250 96", "run 0.1", "touch 184 162", "run 1.2", "lift");
		Assert.Equal("gas", shown());
		Play.Do("hold GasButton", "run 1.2", "release GasButton");
		Assert.Equal("break", shown());
		Play.Do("hold BrakeButton", "run 1.2", "release BrakeButton");
		Assert.Equal("gearbox", shown());
		Play.Do("tap GearboxToggle", "run 0.1");
		Assert.Equal("map1", shown());
		Play.Do("tap MapCloseButton", "run 2.1");
		Assert.Equal("mapClose", shown());
		// The game clock stays stopped through the map tips and starts with the last driving tip.
		Assert.False(GameMain.GetInstance().countTime);
		Play.Do("tap MapCloseButton", "run 1.1");
		Assert.Equal("drive to the park", shown());
		Assert.True(GameMain.GetInstance().countTime);
		// The parking tip, the last, shows and hides after tipShowTime; nothing in the game sends it.
		Play.Do("send Tutorial ShowParkingTip", "run 2.1");
		Assert.Equal("", shown());
		// Once the tips are done, pressing gas deactivates the whole tutorial object.
		Play.Do("hold GasButton", "run 1.1");
		Assert.False(tutorial.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialEndsAtOnceFromLevelFourWithTheControlsOn()
	{
		Play.Level(4);
		GameMain main = GameMain.GetInstance();
		// From level 4 the tutorial is off at once, the clock runs, the controls are enabled, and
		// gas gives the front-left wheel the full maxMoto torque.
		Assert.False(main.tutorial.gameObject.activeSelf);
		Assert.True(main.countTime && main.stopButton.enabled && main.TierodButton.UIitemEnable);
		Play.Do("hold GasButton", "run 0.1");
		Assert.Equal(main.carTarget.maxMoto, main.carTarget.wfl.motorTorque);
	}

	[Fact]
	public void ApproachingASightShowsItsTipOnceForThreeSeconds()
	{
		Play.Level(2);
		// 35 units from HumanSight, just over 40 from LightSight.
		Play.Do("place Car 10 0.5 -8 90", "run 0.1");
		// The frame and HumanTip show at scale 1, while LightTip stays at 0.
		Assert.Equal(1, Scale("TipFrame"));
		Assert.Equal(1, Scale("HumanTip"));
		Assert.Equal(0, Scale("LightTip"));
		Play.Do("run 3");
		Assert.Equal(0, Scale("TipFrame"));
		// Moving closer to LightSight shows its tip in the frame, and HumanTip does not come back.
		Play.Do("place Car 20 0.5 -6 90", "run 0.1");
		Assert.Equal(1, Scale("TipFrame"));
		Assert.Equal(1, Scale("LightTip"));
		Assert.Equal(0, Scale("HumanTip"));
	}

	[Fact]
	public void PauseFreezesClockWalkersAndBusUntilContinue()
	{
		Play.Level(2);
		Play.Park("PickUpStop", 30);
		Play.Do("tap DoorToggle", "run 0.5", "tap PauseToggle");
		Assert.NotNull(GameObject.Find("StopMenu"));
		// While paused, the boarding student and the passer-by must not move, the clock must not
		// tick, and the car's body must be kinematic.
		Transform student = Of("Student1"), walker = Of("Passerby");
		Vector3 walking = student.position, passing = walker.position;
		float time = GameData.gameTime;
		Play.Do("run 2");
		Assert.Equal(walking, student.position);
		Assert.Equal(passing, walker.position);
		Assert.Equal(time, GameData.gameTime);
		Assert.True(Play.Get<Rigidbody>("Car").isKinematic);
		Play.Do("tap PauseContinue", "run 0.5");
		Assert.Null(GameObject.Find("StopMenu"));
		Assert.NotEqual(walking, student.position);
		// The clock counts down: half a second of play takes 0.5 off gameTime.
		Assert.Equal(time - 0.5f, GameData.gameTime, 0.01f);
		Assert.False(Play.Get<Rigidbody>("Car").isKinematic);
	}

	[Fact]
	public void PauseMenuRetriesTheLevelOrLeavesIt()
	{
		Play.Level(2);
		Play.Do("tap PauseToggle", "tap PauseRetry", "run 0.1");
		Assert.Equal("Loading", Application.loadedLevelName);
		// Retry also clears isStop.
		Assert.False(GameData.isStop);
		// One second is enough for Loading to reach the level again, as in the loading-bar test,
		// before pausing once more.
		Play.Do("run 1", "tap PauseToggle", "tap PauseChoose", "run 0.1");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Play.Level(2);
		Play.Do("tap PauseToggle", "tap PauseBack", "run 0.1");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void HittingThePasserByShowsTheCrashGameOverAndRetryReloads()
	{
		Play.Level(2);
		Play.Do("hit Car Passerby", "run 0.6");
		// A crash sets both game over and stop; the crash picture is shown, the time-out one is
		// cleared, and the first game-over message is used.
		Assert.True(GameData.isGameOver && GameData.isStop);
		Assert.Equal(1, Scale("GameOverMenu"));
		Assert.Equal(Color.white, Play.Get<tk2dSprite>("CrashPicture").color);
		Assert.Equal(Color.clear, Play.Get<tk2dSprite>("TimeOutPicture").color);
		Assert.Equal(GameData.gameOverMsg[0], Play.Get<tk2dTextMesh>("GameOverTip").text);
		Assert.True(Play.Get<AudioSource>("GameOverSound").isPlaying);
		// The game-over screen also brings up the housead object.
		Assert.NotNull(GameObject.Find("housead"));
		Play.Do("tap OverRetry", "run 0.1");
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void RunningOutOfTimeShowsTheTimeOutPictureAndBackLeaves()
	{
		Play.Level(2);
		// Level 2's time runs out between 163 and 164 seconds, and only then is it game over, with
		// the time-out picture.
		Play.Do("run 163");
		Assert.False(GameData.isGameOver);
		Play.Do("run 1");
		Assert.True(GameData.isGameOver);
		Assert.Equal(Color.white, Play.Get<tk2dSprite>("TimeOutPicture").color);
		Assert.Equal(Color.clear, Play.Get<tk2dSprite>("CrashPicture").color);
		Play.Do("tap OverBack", "run 0.1");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}
}
