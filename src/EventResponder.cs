/*
 * Unity component whose inspector fields name an event, a response type, a target component and a
 * method. OnEnable and OnDisable branch on EventType; the only case handled is None, which takes
 * no action.
 */
using System;
using ZendaRa.StrategyGameKit;
using UnityEngine;

public class EventResponder : MonoBehaviour
{
    public string EventName;
    public ActionResponseType EventType;
    public Component Component;
    public string Method;

    private Type type;
    private object obj;
    private void OnEnable()
    {
        switch (this.EventType)
        {
            case ActionResponseType.None:
                break;
        }
    }

    private void OnDisable()
    {
        switch (this.EventType)
        {
            case ActionResponseType.None:
                break;
        }
    }
}
