/*
 * Holds the list of characters damaged by one attack; the parameterless constructor leaves the
 * list null until assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class AttackReturnEventArgs:EventArgs
{
    public List<Character> ThisAttackDamagedCharacterList;
    public AttackReturnEventArgs()
    {
    }
}
