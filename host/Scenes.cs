// The scenes of the game, one builder method each (Unity's scene files are not written): each creates the
// scene's root objects with the game's components and the settings the scene held. Tests call RegisterAll.
using UnityEngine;
using UnityEngine.StandIn;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Runner.RegisterScene("StartScene", 0, StartScene);
		Runner.RegisterScene("HomeScene", 1, HomeScene);
		Runner.RegisterScene("FightScene", 2, FightScene);
		Runner.RegisterScene("FightScene_Test", 3, FightScene_Test);
		// The project's Script Execution Order: FightView reads the field touches into the player's input
		// before the player's scripts run.
		Runner.ExecutionOrder["FightView"] = -100;
		// The project's layers (ZendaRa.StrategyGameKit.Layer).
		string[] layers = { "Ground", "Wall", "Player", "Enemy", "PassThrough", "PlayerProjectile", "OpponentProjectile", "AllProjectile", "PlayerBase", "EnemyBase" };
		layers.CopyTo(Runner.LayerNames, 8);
	}

	static GameObject MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
