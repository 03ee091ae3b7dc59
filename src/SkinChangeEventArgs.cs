/*
 * Event payload carrying one event name string, set by its only constructor.
 */
using UnityEngine;
using System;
using ZendaRa.StrategyGameKit;

public class SkinChangeEventArgs : EventArgs
{
    public string eventName;
    public SkinChangeEventArgs(string eventName)
    {
        this.eventName = eventName;
    }
}
