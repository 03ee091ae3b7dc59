// Base of the tests: each starts from a fresh world with its own save folder, and drives the game through
// the host's scenes and commands, as a player does.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Directory.CreateDirectory(SaveDir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
		NewWorld();
	}

	// A fresh world on the same save folder, as when the player starts the game again.
	protected void NewWorld()
	{
		Runner.Reset();
		// The game's plain singletons live across worlds in one process: start each test without them.
		foreach (Type t in typeof(ZendaRa.Singleton<>).Assembly.GetTypes())
			if (t.IsClass && !t.ContainsGenericParameters)
				typeof(ZendaRa.Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Scenes.RegisterAll();
	}

	// Starts the game at a scene, as `dotnet run --project host [-- scene]` does.
	protected void Start(string scene = "StartScene") => SceneManager.LoadScene(scene);

	// From the start screen to the hub, tapping through the opening story on a fresh profile.
	protected void GoHome()
	{
		Start();
		Run("wait 3", "tap Canvas/StartSceneView", "wait 3");
		for (int i = 0; i < 10 && UnityEngine.GameObject.Find("StorySystem/Script01") != null; i++) Run("tap StorySystem/Script01/Image", "wait 0.1");
		Run("wait 1");
	}

	// Runs host commands and returns what the game and the host printed.
	protected string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string line in lines) Host.Execute(line);
		}
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}
}
