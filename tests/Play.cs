// Shared by the tests: starts the player afresh and drives it through its own commands.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>A fresh start, as a new process: the game's statics and the saved prefs cleared, then the player's boot.</summary>
	public static void Boot(string firstScene = "Loading")
	{
		GameData.isGameOver = GameData.isStop = GameData.isWin = GameData.isDebugVersioin = false;
		GameData.isOnSound = GameData.isOnBgm = GameData.isActiveGasBtn = true;
		GameData.soundValue = GameData.bgmValue = 1f;
		GameData.currentLevel = 1;
		GameData.lockLevel = 30;
		GameData.loadingPlayerPrefs = null;
		LoadingWidgetControl.currentType = LoadingWidgetControl.LoadType.LoadCity;
		LoadingWidgetControl.Instance = null;
		StopStage.parkingDirectionErrorCount = 0;
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		GUI.heldButton = null;
		Random.seed = 1;
		Player.Boot(firstScene);
	}

	/// <summary>Boots and waits on the title screen until its buttons answer.</summary>
	public static void Title()
	{
		Boot();
		Do("run 3");
	}

	/// <summary>Boots, then loads a level the way a level button does.</summary>
	public static void Level(int level)
	{
		Title();
		GameData.currentLevel = level;
		GameData.LoadLoading();
		Do("run 1");
	}

	/// <summary>Runs the player's commands, one a line; returns what the last one printed.</summary>
	public static string Do(params string[] lines)
	{
		string output = "";
		foreach (string line in lines) output = Commands.Run(line);
		return output;
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Parks the bus in a stop's two cubes and waits past the one second the stop asks for.</summary>
	public static void Park(string stop, float x)
	{
		Do("place Car " + x + " 0.5 -3 90", "enter Car " + stop + "Cube1", "enter Car " + stop + "Cube2", "run 1.2");
	}

	public static void Leave(string stop)
	{
		Do("leave Car " + stop + "Cube1", "leave Car " + stop + "Cube2");
	}
}
