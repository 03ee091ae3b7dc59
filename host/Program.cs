// The console host: plays the part of the Unity player. Registers the scenes, loads the first (or the one
// named on the command line), then runs the commands read from standard input until `quit` or the end.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
		Scenes.RegisterAll();
		if (args.Length > 0) SceneManager.LoadScene(args[0]);
		else SceneManager.LoadScene(0);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Execute(line)) break;
	}
}
