/*
 * Context for the fight scene's fail view, identified only by its resource path.
 */
using UnityEngine;
using ZendaRa;

public class FailContext : BaseContext
{
    public FailContext() : base(new UIType("View/FightScene/FailView"))
    {
    }
}
