// Scene 2, FightScene, and scene 3, FightScene_Test: the fight.
public static partial class Scenes
{
	static void FightScene()
	{
		MainCamera();
	}

	static void FightScene_Test()
	{
		MainCamera();
	}
}
