/*
 * Opens the home scene main menu view through its UI type path.
 */
using UnityEngine;

public class HomeSceneMainMenuContext : ZendaRa.BaseContext
{
    public HomeSceneMainMenuContext() : base(new ZendaRa.UIType("View/HomeScene/HomeSceneMainMenuView"))
    {
    }
}
