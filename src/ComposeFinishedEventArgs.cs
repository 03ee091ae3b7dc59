/*
 * Event payload carrying a single ItemType, set once in its constructor.
 */
using System;
using UnityEngine;

public class ComposeFinishedEventArgs : EventArgs
{
    public ItemType itemType;

    public ComposeFinishedEventArgs(ItemType itemType)
    {
        this.itemType = itemType;

    }
}
