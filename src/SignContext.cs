/*
 * A context that opens the sign-in view from the View/HomeScene/Signin path.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignContext : ZendaRa.BaseContext
{
    public SignContext() : base(new ZendaRa.UIType("View/HomeScene/Signin"))
    {
    }
}
