/*
 * Event payload for a death, holding the character, its team and a killer. No constructor sets
 * Killer, so it stays null unless assigned through its setter.
 */
using System;
using ZendaRa.StrategyGameKit;

public class DeathEventArgs : EventArgs
{
    public DeathEventArgs()
    {
    }
    public DeathEventArgs(Character character, TeamType teamType)
    {
        Character = character;
        TeamType = teamType;
    }
    public DeathEventArgs(TeamType teamType)
    {
        TeamType = teamType;
    }

    public Character Killer{ get; set; }
    public Character Character { get; set; }
    public TeamType TeamType { get; set; }
}
