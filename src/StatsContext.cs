/*
 * Context that opens the fight scene's StatsView prefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class StatsContext : BaseContext
{
    public StatsContext()
        : base(new UIType("View/FightScene/StatsView"))
    {

    }
}
