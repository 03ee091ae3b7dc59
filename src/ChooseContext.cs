/*
 * Context that binds the HomeScene ChooseView prefab path to a UIType.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;


public class ChooseContext : BaseContext
{

    public ChooseContext() : base(new ZendaRa.UIType("View/HomeScene/ChooseView"))
    {

    }



}
