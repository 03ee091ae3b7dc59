/*
 * Keeps a name-to-Transform registry of anchor points under a "Point" object beside this one and
 * creates missing points on request. It also applies OverturnAxis on X to each IgnoreScalePoint
 * whenever the character switches facing. Init must run before GetPoint, since Init builds the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointController : MonoBehaviour
{
    public Transform[] IgnoreRotationPoint;
    public Transform[] IgnoreScalePoint;
    private ZendaRa.StrategyGameKit.Character character;
    private Transform pointsRoot;
    private Dictionary<string, Transform> pointDictionary;

    private enum CharacterPoint
    {
        FrontPoint,
        BackPoint,
        UpPoint,
        DownPoint,
        AimPoint,
        DizzyPoint,
        FreezePoint,
        CrazyPoint
    }

    public void Init(ZendaRa.StrategyGameKit.Character character)
    {
        this.character = character;
        pointsRoot = transform.parent.Find("Point");
        // If there is no sibling "Point" object, one is created at the character's origin; its
        // parent is the character transform, not this object's parent.
        if (pointsRoot == null) 
        {
            GameObject pointsRootGO = new GameObject("Point");
            pointsRootGO.transform.SetParent(character.transform);
            pointsRootGO.transform.localPosition = Vector3.zero;
            pointsRoot = pointsRootGO.transform;
        }
        pointDictionary = new Dictionary<string, Transform>(5);
        for (int childIndex = 0; childIndex < pointsRoot.childCount; childIndex++)
        {
            // Keys are child names, so two children with the same name make Add throw.
            pointDictionary.Add(pointsRoot.GetChild(childIndex).name, pointsRoot.GetChild(childIndex));
        }
        character.SwitchFaceDireciton += OnSwitchDirection;
    }

    private void OnSwitchDirection(object sender) 
    {
        for (int index = 0; index < IgnoreScalePoint.Length; index++)
        {
            IgnoreScalePoint[index].localScale = IgnoreScalePoint[index].localScale.OverturnAxis(Axis.X);
        }
    }

    public void Reset() { }

    public Transform GetPoint(string pointName, bool autoCreateIfNotExist = true)
    {
        if (pointDictionary.ContainsKey(pointName))
        {
            return pointDictionary[pointName];
        }
        // A created point sits at pointsRoot's origin and is cached, so later calls with that name
        // return the same transform. With autoCreateIfNotExist false, an unknown name returns
        // null.
        if (autoCreateIfNotExist)
        {
            GameObject pointGO = new GameObject(pointName);
            pointGO.transform.SetParent(pointsRoot);
            pointGO.transform.localPosition = Vector3.zero;
            pointDictionary.Add(pointName, pointGO.transform);
            return pointGO.transform;
        }
        return null;
    }
}
