/*
 * Context that opens the prefab at View/FightScene/FightView.
 */
using UnityEngine;
using ZendaRa;

public class FightViewContext : BaseContext
{
    public FightViewContext() : base(new UIType("View/FightScene/FightView"))
    {
    }
}
