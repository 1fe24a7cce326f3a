// Picking up and dropping off, the parking rule it rests on and the stops' order along the station path.
using System.Linq;
using UnityEngine;
using Xunit;

public class StopTests
{
	[Fact]
	public void StudentsBoardOneByOneGetOffAtTheDropOffAndTheSchoolOpensTheResults()
	{
		Play.Level(1);
		Car car = Car.GetInstance();
		Play.Park("PickUpStop", 30);
		// Each walk takes 2 s.
		Play.Do("tap DoorToggle", "run 2.2");
		Assert.Equal(1, car.getOnStudentCount);
		Assert.True(Play.Get<StudentControl>("Student2").inGetOnState);
		Play.Do("run 2", "tap DoorToggle");
		Assert.Equal(2, car.getOnStudentCount);
		Play.Leave("PickUpStop");
		Play.Park("DropOffStop", 60);
		Play.Do("tap DoorToggle", "run 4.2", "tap DoorToggle");
		Assert.Equal(2, car.getOffStudentCount);
		Play.Leave("DropOffStop");
		Assert.Null(GameObject.Find("WinMenu(Clone)"));
		Play.Park("School", 90);
		Assert.NotNull(GameObject.Find("WinMenu(Clone)"));
	}

	[Fact]
	public void DoorOpensOnlyAfterOneSecondInBothCubesWithinTenDegrees()
	{
		Play.Level(1);
		tk2dUIToggleButton door = GameMain.GetInstance().doorToggle;
		Play.Do("place Car 30 0.5 -3 90", "enter Car PickUpStopCube1", "enter Car PickUpStopCube2", "run 0.9");
		Assert.False(door.enabled);
		Play.Do("place Car 30 0.5 -3 102", "run 0.3");
		Assert.False(door.enabled);
		Play.Do("place Car 30 0.5 -3 98", "run 0.1");
		Assert.True(door.enabled);
	}

	[Fact]
	public void StopsAreOrderedByTheirNearestStationPathNode()
	{
		Play.Title();
		GameData.currentLevel = 2;
		GameData.LoadLoading();
		for (int i = 0; i < 100 && GameObject.Find("Car") == null; i++) Play.Do("run 0.03");
		// Before the car starts: the pick-up moves next to node 2 (x 60), the drop-off next to node 1 (x 30).
		Play.Do("place PickUpStop 62 0 -3 90", "place DropOffStop 28 0 -3 90", "run 0.1");
		Assert.Equal(new[] { "DropOffStop", "PickUpStop", "School" }, LevelPathFreshControl.GetInstance().destinations.Select(s => s.name));
	}
}
