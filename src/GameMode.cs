/*
 * The fight mode (MainMission 0, Endless 3). Mission and Normal are other names of the story mode
 * MainMission.
 */
public enum GameMode
{
	MainMission,
	Mission = MainMission,
	Normal = MainMission,
	Endless = 3
}
