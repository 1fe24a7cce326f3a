// The player: does the engine's part for the game's scripts. It registers each scene's and prefab's builder, starts
// the house-ad server stand-in, loads "Loading" (the game's first scene) and then runs the typed commands.
using System;
using System.Net;
using System.Net.Http;
using UnityEngine;

public static class Player
{
	/// <summary>Registers the builders, starts the ad server and loads the first scene ("Loading" unless another is named).</summary>
	public static void Boot(string firstScene = "Loading")
	{
		EngineHost.Reset();
		Scenes.Register();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + AdServer.Start());
		Application.LoadLevel(firstScene);
		EngineHost.Frame(Commands.FrameTime);
	}

	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : "Loading");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "quit") break;
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		AdServer.Stop();
	}
}
