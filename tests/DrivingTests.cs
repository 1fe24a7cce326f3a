// The level clock, the driving controls and cameras, and the vehicle test scene.
using UnityEngine;
using Xunit;

public class DrivingTests
{
	[Fact]
	public void LevelClockCountsDownAsMinutesAndSecondsFadesTheMusicInAndFreezesWhilePaused()
	{
		Play.Level(3);
		GameMain main = GameMain.GetInstance();
		Assert.True(main.fistCamera.enabled);
		Assert.Equal(0f, main.bgmSound.volume);
		// Level 3 has 181 s; the level has run about 0.7 s when Play.Level returns.
		Play.Do("run 2");
		Assert.Equal("02:58", main.Timetext.text);
		Play.Do("run 3");
		Assert.True(main.bgmSound.volume > 0);
		float left = GameData.gameTime;
		Play.Do("tap PauseToggle", "run 2");
		Assert.Equal(left, GameData.gameTime);
	}

	[Fact]
	public void LevelTimeIsThirtyPlusSeventeenALevelWithThirtyMoreOnLevelOne()
	{
		Play.Level(1);
		Assert.Equal(177f, GameData.levelTotalTime);
		// Level 1's clock waits for the tutorial.
		Play.Do("run 2");
		Assert.Equal(177f, GameData.gameTime);
		Play.Level(12);
		Assert.Equal(334f, GameData.levelTotalTime);
	}

	[Fact]
	public void GasGearboxAndBrakeSetTheWheelTorquesTheEngineSoundAndTheBrakeLights()
	{
		Play.Level(4);
		Car car = Car.GetInstance();
		Play.Do("hold GasButton", "run 0.2");
		Assert.Equal(10f, car.wfl.motorTorque);
		Assert.True(car.motoSound.isPlaying);
		Play.Do("release GasButton", "tap GearboxToggle", "hold GasButton", "run 0.2");
		Assert.Equal(-10f, car.wfr.motorTorque);
		Play.Do("release GasButton", "hold BrakeButton", "run 0.1");
		Assert.Equal(100f, car.wbl.brakeTorque);
		Assert.True(car.rightLight.activeSelf && car.leftLight.activeSelf);
		Play.Do("release BrakeButton", "run 0.1");
		Assert.Equal(5f, car.wbr.brakeTorque);
		Assert.False(car.rightLight.activeSelf);
	}

	[Fact]
	public void WheelAndPcAxisSteerTheFrontWheelsTenDegreesASecond()
	{
		Play.Level(4);
		Car car = Car.GetInstance();
		// An eighth turn anticlockwise, begun on the wheel (centre 184, 96), of its 90 is half the car's 30, to the left.
		Play.Do("touch 250 96", "run 0.1", "touch 250 162", "run 1");
		Assert.Equal(-15f, car.targetSteeringAngle, 0);
		Assert.InRange(car.wfl.steerAngle, -10f, -9f);
		// On across the vertical above the centre, still anticlockwise: the wheel turns on to its full left.
		Play.Do("touch 118 162", "run 0.1");
		Assert.Equal(-30f, car.targetSteeringAngle);
		Play.Do("platform WindowsPlayer", "axis 1", "run 0.1");
		Assert.Equal(30f, car.targetSteeringAngle);
	}

	[Fact]
	public void ChangeViewSwapsToTheGodCameraWhichFollowsThePlacedCar()
	{
		Play.Level(4);
		GameMain main = GameMain.GetInstance();
		Play.Do("tap ChangeViewToggle", "run 0.1");
		Assert.True(main.godCamera.enabled);
		Assert.False(main.fistCamera.enabled);
		Assert.Equal(0f, main.glasses.transform.localScale.x);
		// Facing +z: 12 behind and 6 above the target point (1 above the car), looking ahead at it.
		Play.Do("place Car 40 0.5 10 0", "run 2");
		Transform god = main.godCamera.transform;
		Assert.True(Vector3.Distance(new Vector3(40, 7.5f, -2), god.position) < 0.1f, god.position.ToString());
		Assert.True(god.forward.z > 0.8f);
	}

	static VehicleControl VehicleScene(string platform)
	{
		Play.Boot("CityTest");
		Play.Do("run 0.1", "platform " + platform);
		return Play.Get<VehicleControl>("Vehicle");
	}

	[Fact]
	public void VehicleTestSceneDrivesOnTheDesktopKeysSteersOnTheAxisAndIsPutBackWhenItFalls()
	{
		VehicleControl v = VehicleScene("WindowsPlayer");
		Play.Do("key UpArrow", "run 0.5");
		Assert.Equal(50f, v.rearRightWheel.motorTorque);
		Play.Do("keyup UpArrow", "key Menu", "run 0.1");
		Assert.Equal(0f, v.rearRightWheel.motorTorque);
		Assert.Equal(100f, v.rearRightWheel.brakeTorque);
		Play.Do("keyup Menu", "axis -0.5", "place Vehicle 9 -11 9 45", "run 0.1");
		Assert.Equal(-15f, v.frontRightWheel.steerAngle);
		Assert.Equal(new Vector3(0, 1, 0).ToString(), v.transform.position.ToString());
		Assert.Equal(0f, v.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void VehicleGuiButtonsDriveWhileHeldAndForwardIsNotCancelledByBackward()
	{
		VehicleControl v = VehicleScene("Android");
		Play.Do("gui Forward", "run 0.1");
		Assert.Equal(50f, v.rearRightWheel.motorTorque);
		Play.Do("gui Backward", "run 0.1");
		Assert.Equal(-50f, v.rearRightWheel.motorTorque);
		Play.Do("gui Brake", "run 0.1");
		Assert.Equal(0f, v.rearRightWheel.motorTorque);
		Assert.Equal(100f, v.rearRightWheel.brakeTorque);
		Play.Do("gui", "run 0.1");
		Assert.Equal(0f, v.rearRightWheel.brakeTorque);
	}
}
