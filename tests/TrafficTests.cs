// Traffic rules, crashes, walkers and NPC traffic, with the rules they rest on.
using UnityEngine;
using Xunit;

public class TrafficTests
{
	// The light is green for 6 s from the level's start, yellow 2 s, then red 4 s: after Play.Level, "run 9" lands in red.
	const string ToRed = "run 9";

	static TrafficDetection Rules { get { return Car.GetInstance().trafficDetection; } }

	[Fact]
	public void RedLightAndCentreLineEachCountAViolationWithTheirNotices()
	{
		Play.Level(4);
		GameMain main = GameMain.GetInstance();
		Play.Do(ToRed, "place Car 44 0.5 -3 90");
		float left = GameData.gameTime;
		Play.Do("enter Car TrafficLightTrigger", "leave Car TrafficLightTrigger");
		Assert.Equal(left - 3, GameData.gameTime);
		Assert.Equal(1, Rules.illegalTrafficCount);
		Assert.True(main.ranTheRedLight.isShow);
		// The road's local y is world -z; heading 60 degrees off the road either side is not wrong-way.
		Play.Do("place Car 10 0.5 -2 30", "enter Car Street_Straight", "enter Car Street_Straight_EnterTrigger", "run 0.1");
		Play.Do("place Car 10 0.5 2 30", "run 0.1");
		Assert.Equal(2, Rules.illegalTrafficCount);
		Assert.True(main.theYellowLine.isShow);
		// On to a segment that runs the other way, where the same spot is the other side: read afresh, not a crossing.
		Play.Do("leave Car Street_Straight_EnterTrigger", "leave Car Street_Straight");
		GameObject.Find("Street_Straight").transform.rotation = Quaternion.Euler(-90, 180, 0);
		Play.Do("enter Car Street_Straight", "enter Car Street_Straight_EnterTrigger", "run 0.1");
		Assert.Equal(2, Rules.illegalTrafficCount);
	}

	[Fact]
	public void WrongWayWarnsAfterTwoSecondsAndTheCentreLineCountsOnlyPastItsDeadBand()
	{
		Play.Level(4);
		GameMain main = GameMain.GetInstance();
		Play.Do("place Car 10 0.5 -2 270", "enter Car Street_Straight", "enter Car Street_Straight_EnterTrigger", "run 1.9");
		Assert.Equal(1, Rules.illegalTrafficCount);
		Assert.False(main.theWrongSide.isShow);
		Play.Do("run 0.2");
		Assert.True(main.theWrongSide.isShow);
		Assert.Equal(1, Rules.illegalTrafficCount);
		Play.Do("place Car 10 0.5 -2 30", "run 0.1", "place Car 10 0.5 0.2 30", "run 0.1");
		Assert.Equal(1, Rules.illegalTrafficCount);
		Play.Do("place Car 10 0.5 0.3 30", "run 0.1");
		Assert.Equal(2, Rules.illegalTrafficCount);
	}

	[Fact]
	public void RedLightCountsOnlyOnRedWhenTheCarFacesTheTriggerAhead()
	{
		Play.Level(4);
		Play.Do("place Car 44 0.5 -3 90", "enter Car TrafficLightTrigger", "leave Car TrafficLightTrigger");
		Assert.Equal(0, Rules.illegalTrafficCount);
		// Ahead but turned 45 degrees from the trigger's way, then past it.
		Play.Do(ToRed, "place Car 44 0.5 -3 45", "enter Car TrafficLightTrigger", "leave Car TrafficLightTrigger");
		Play.Do("place Car 52 0.5 -3 90", "enter Car TrafficLightTrigger", "leave Car TrafficLightTrigger");
		Assert.Equal(0, Rules.illegalTrafficCount);
		Play.Do("place Car 44 0.5 -3 110", "enter Car TrafficLightTrigger");
		Assert.Equal(1, Rules.illegalTrafficCount);
	}

	[Fact]
	public void BuildingCostsThreeSecondsWithAPopupAndHittingThePasserbyEndsTheGame()
	{
		Play.Level(4);
		float left = GameData.gameTime;
		Play.Do("hit Car Building");
		Assert.Equal(left - 3, GameData.gameTime);
		Assert.NotNull(GameObject.Find("TimeReduce(Clone)"));
		Play.Do("hit Car CityMain");
		Assert.Equal(left - 3, GameData.gameTime);
		Assert.False(GameData.isGameOver);
		Play.Do("hit Car Passerby");
		Assert.True(GameData.isGameOver);
	}

	[Fact]
	public void HittingAStudentOrFallingOffTheMapEndsTheGame()
	{
		Play.Level(4);
		Play.Do("hit Car HumanCollider1");
		Assert.True(GameData.isGameOver);
		Assert.True(Play.Get<AudioSource>("StudentHitSound1").isPlaying);
		Play.Level(4);
		Play.Do("place Car 10 -11 -2", "run 0.1");
		Assert.True(GameData.isGameOver);
	}

	[Fact]
	public void LooseBodyCostsItsOwnThreeSecondsOnlyOnce()
	{
		// TrafficDetection charges every crash 3 s; the loose body adds its own 3 s on the first hit only.
		Play.Level(4);
		float left = GameData.gameTime;
		Play.Do("hit Car Cone");
		Assert.Equal(left - 6, GameData.gameTime);
		Play.Do("hit Car Cone");
		Assert.Equal(left - 9, GameData.gameTime);
	}

	[Fact]
	public void PasserbyWalksItsPathStandsNowAndThenAndStopsWhileBlocked()
	{
		Play.Level(4);
		Transform walker = GameObject.Find("Passerby").transform;
		float z = walker.position.z;
		// With Random.seed 1 it walks through its state changes at 5 and 10 s, stands from 15 s until 20 s, then walks again.
		Play.Do("run 1");
		Assert.NotEqual(z, walker.position.z);
		Play.Do("run 14");
		z = walker.position.z;
		Play.Do("run 2");
		Assert.Equal(z, walker.position.z);
		Play.Do("run 4", "enter Passerby Car");
		z = walker.position.z;
		Play.Do("run 1");
		Assert.Equal(z, walker.position.z);
		Play.Do("leave Passerby Car", "run 1");
		Assert.NotEqual(z, walker.position.z);
	}

	[Fact]
	public void DogWalksAndStandsByItselfAndStopsWhileAnyBodyIsInItsTrigger()
	{
		Play.Level(4);
		Transform dog = GameObject.Find("Dog").transform;
		// With Random.seed 1 its states, every 5 s, stand or look about until it walks from about 29 s to 34 s.
		Play.Do("run 25");
		Assert.Equal(75f, dog.position.x);
		Play.Do("run 5");
		float x = dog.position.x;
		Assert.True(x > 75);
		Play.Do("enter Dog Car", "enter Dog Cone", "run 1", "leave Dog Car", "run 1");
		Assert.Equal(x, dog.position.x);
		Play.Do("leave Dog Cone", "run 1");
		Assert.True(dog.position.x > x);
		Play.Do("run 2");
		x = dog.position.x;
		Play.Do("run 2");
		Assert.Equal(x, dog.position.x);
	}

	[Fact]
	public void NpcCarDrivesItsPathAndWaitsOutARedLight()
	{
		Play.Level(4);
		Transform npc = GameObject.Find("NpcCar").transform;
		float x = npc.position.x;
		// At 9 s about 2.3 s of red are left.
		Play.Do(ToRed);
		Assert.NotEqual(x, npc.position.x);
		Play.Do("enter Trigger TrafficLightTrigger");
		x = npc.position.x;
		Play.Do("run 2");
		Assert.Equal(x, npc.position.x);
		Play.Do("run 1");
		Assert.NotEqual(x, npc.position.x);
	}

	[Fact]
	public void StartingALevelClearsTheKeptTrafficCars()
	{
		Play.Title();
		Assert.NotNull(GameObject.Find("TrafficCar"));
		GameData.currentLevel = 2;
		GameData.LoadLoading();
		Play.Do("run 1");
		Assert.NotNull(GameObject.Find("Traffic"));
		Assert.Null(GameObject.Find("TrafficCar"));
	}
}
