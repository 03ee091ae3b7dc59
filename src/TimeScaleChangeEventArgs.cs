/*
 * Carries the previous time scale; the parameterless constructor leaves it at 0.
 */
using UnityEngine;
using System;

public class TimeScaleChangeEventArgs : EventArgs
{
    public float previousTimeScale;

    public TimeScaleChangeEventArgs(float previousTimeScale)
    {
        this.previousTimeScale = previousTimeScale;
    }
    public TimeScaleChangeEventArgs()
    { }

}
