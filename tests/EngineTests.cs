// The engine behaviour that the game rests on, through the game's own scripts and the frame call.
using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void TrafficLightStepsThroughItsLightsAndFreezesWhilePaused()
	{
		Play.Level(1);
		TrafficLightControl light = Play.Get<TrafficLightControl>("TrafficLight");
		// Builder times {2, 3, 1} are doubled: green 6 s, yellow 2 s, red 4 s.
		Assert.Equal(1, light.currentLightIndex);
		Play.Do("run 6.2");
		Assert.Equal(2, light.currentLightIndex);
		Assert.True(light.lights[2].activeSelf);
		Assert.False(light.lights[1].activeSelf);
		Play.Do("run 2");
		Assert.True(light.RedLightState);
		GameData.isStop = true;
		Play.Do("run 10");
		Assert.True(light.RedLightState);
		GameData.isStop = false;
		Play.Do("run 4");
		Assert.Equal(1, light.currentLightIndex);
	}

	[Fact]
	public void SceneObjectsWakeOnlyAfterTheBuilderHasSetTheirFields()
	{
		// LevelButtonControl.OnEnable reads its button's name, a field the builder sets after AddComponent.
		Play.Title();
		Play.Do("tap b_StartGame", "run 0.2");
		Assert.Equal("Num2", Play.Get<tk2dSprite>("One_12").CurrentSpriteName);
		Assert.Equal("Num1", Play.Get<tk2dSprite>("Ten_12").CurrentSpriteName);
	}

	[Fact]
	public void ToggleFiresOnceWhenSetOffThenOnFromOff()
	{
		// GameMain.Start sets the change-view toggle off then on: from off, only one change, so first-person view.
		Play.Level(2);
		GameMain main = Play.Get<GameMain>("GameMain");
		Assert.True(main.changeViewButton.IsOn);
		Assert.False(main.godCamera.enabled);
		Assert.True(main.fistCamera.enabled);
	}
}
