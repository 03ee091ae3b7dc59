/*
 * Home scene entry targets; lowercase none, value 0, is the default.
 */
namespace ZendaRa
{
	public enum EnterHomeSceneMode
	{
		none,
		HomeView_character,
		ChooseModeView,
		HomeView_gun,
		HomeView_helmet,
		HomeView_Map,
		HomeView_Shoe,
		EnterFromStageScene
	}
}
