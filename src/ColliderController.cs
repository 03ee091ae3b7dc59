/*
 * Gathers every Collider2D and Rigidbody2D under its parent's hierarchy in Init and indexes them
 * by tag. It then switches them as a group: enabled state, trigger state, layer and body type.
 * Other components reach single parts by tag to push them, to detach one as a Stump copy, or to
 * toggle ragdoll mode, which pairs body type and trigger state with the character's animator. Init
 * must run before any other member, because every array and dictionary is filled there.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// ColliderController.cs
/// Attach this script to any Character to control its Collider Boxes.
/// </summary>
public class ColliderController : MonoBehaviour
{
    Character character;
    /// <summary>
    /// Spine registers `Collider2D` as a new component(不知道为什么要把每个collider box都写在这里......)
    /// </summary>
    [SerializeField]
    Collider2D[] colliderBoxArray;
    /// <summary>
    /// Keyed by each box's tag. Init throws if two boxes share a tag, because ToDictionary rejects
    /// duplicate keys.
    /// </summary>
    Dictionary<string, Collider2D> colliderBoxDictionary;
    /// <summary>
    /// Spine registers `Rigidbody2D` as a new component(不知道为什么要把每个刚体都写在这里......)
    /// </summary>
    [SerializeField]
    private Rigidbody2D[] rigidBody2DArray;
    private Dictionary<string, Rigidbody2D> rigidBody2DDictionary;
    private Bone followBone;
    private Coroutine followBoneCoroutine;
    public Dictionary<string, Collider2D> ColliderBoxDictionary
    {
        get { return colliderBoxDictionary; }
    }

    public bool ColliderEnabled
    {
        // Reads only the first box, so it needs at least one box and assumes all boxes share one
        // state, which the setter keeps.
        get { return colliderBoxArray[0].enabled; }
        set
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                colliderBoxArray[i].enabled = value;
            }
        }
    }

    public Rigidbody2D[] RigidBody2DArray
    {
        get { return rigidBody2DArray; }
    }

    public Dictionary<string, Rigidbody2D> RigidBody2DDictionary
    {
        get { return rigidBody2DDictionary; }
    }

    /// <summary>
    /// Searching from transform.parent covers the parent itself and its whole active hierarchy, not
    /// only this object's children. Init throws when no rigidbody is found. Tags are the keys that
    /// other code passes as rootTag or HurtPart. RagdollSwitch and FollowBone_Start use character,
    /// so Init must receive one before they are called.
    /// </summary>
    public void Init(Character character = null)
    {
        this.character = character;

        //collider box
        colliderBoxArray = transform.parent.GetComponentsInChildren<Collider2D>();
        //rigidbody
        rigidBody2DArray = transform.parent.GetComponentsInChildren<Rigidbody2D>();
        if (RigidBody2DArray.Length == 0)
            throw new UnassignedReferenceException("ColliderController没有找到刚体");

        //collider box
        colliderBoxDictionary = ExtensionMethods.ToList<Collider2D>(colliderBoxArray).ToDictionary(dd => dd.tag, dd => dd);
        //rigidbody
        rigidBody2DDictionary = ExtensionMethods.ToList<Rigidbody2D>(rigidBody2DArray).ToDictionary(dd => dd.tag, dd => dd);
    }

    public void Reset()
    {
        ColliderEnabled = true;
    }

    void BeStatic()
    {
        SwitchRigidbodyType(RigidbodyType2D.Static);
        ColliderEnabled = false;
    }

    void BeActive()
    {
        SwitchRigidbodyType(RigidbodyType2D.Dynamic);
        ColliderEnabled = true;
    }

    public bool IsTrigger
    {
        get { return colliderBoxArray[0].isTrigger; }
        set
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                colliderBoxArray[i].isTrigger = value;
            }
        }
    }

    /// <summary>
    /// The first box's layer stands for all boxes, since SetAllLayerMask sets them together. With
    /// no boxes it logs an error and returns -1.
    /// </summary>
    public int GetCurrentLayer()
    {
        if (colliderBoxArray.Length <= 0)
        {
            Debugx.LogError("没盒");
            return -1;
        }
        return colliderBoxArray[0].gameObject.layer;
    }

    /// <summary>
    /// Takes a layer index, such as one from LayerMask.NameToLayer, not a bit mask, and writes it
    /// to each box's GameObject.
    /// </summary>
    public void SetAllLayerMask(int layerMask)
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            colliderBoxArray[i].gameObject.layer = layerMask;
        }
    }

    public void TriggerAllCollider(bool isTrigger, string except)
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            if (!colliderBoxArray[i].CompareTag(except))
            {
                colliderBoxArray[i].isTrigger = isTrigger;
            }
        }
    }

    /// <summary>
    /// 把所有碰撞盒子都变为Trigger
    /// </summary>
    /// <param name="isTrigger">is trigger</param>
    public void TriggerAllCollider(bool isTrigger)
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            colliderBoxArray[i].isTrigger = isTrigger;
        }
    }

    /// <summary>
    /// Sets the trigger state now and schedules the opposite state after recoverTime seconds,
    /// keeping the same excluded tag. A recoverTime of 0 returns before any change. For example,
    /// true with 0.5 turns the boxes into triggers, and half a second later they are solid again.
    /// </summary>
    public void TriggerAllCollider(bool isTrigger, float recoverTime, string except)
    {
        if (recoverTime == 0)
            return;
        if (except.Equals(string.Empty))
            TriggerAllCollider(isTrigger);
        else
            TriggerAllCollider(isTrigger, except);
        StartCoroutine(RecoverTrigger(recoverTime, !isTrigger, except));
    }

    public Stump CreateStump(string rootTag, Vector2 force)
    {
        // Copies the tagged part with its children at a tiny scale, placed at the part's position
        // and rotation. An unknown rootTag throws KeyNotFoundException.
        Transform temp = Instantiate(colliderBoxDictionary[rootTag].transform);
        temp.localScale = Vector3.one * 0.01f;
        temp.position = colliderBoxDictionary[rootTag].transform.position;
        temp.rotation = colliderBoxDictionary[rootTag].transform.rotation;

        // The original part is hidden and the copy's hinge is disabled so that it is no longer
        // held. Each body in the copy turns Dynamic so physics moves it. The copy's root must have
        // a Rigidbody2D to receive the force.
        colliderBoxDictionary[rootTag].gameObject.SetActive(false);
        if (temp.HasComponent<HingeJoint2D>())
            temp.GetComponent<HingeJoint2D>().enabled = false;
        rigidbody2Ds = temp.GetComponentsInChildren<Rigidbody2D>();
        for (int i = 0; i < rigidbody2Ds.Length; i++)
        {
            rigidbody2Ds[i].bodyType = RigidbodyType2D.Dynamic;
        }
        temp.GetComponent<Rigidbody2D>().AddForce(force);

        Stump stump = temp.gameObject.AddComponent<Stump>();
        stump.Init();

        return stump;
    }

    Rigidbody2D[] rigidbody2Ds;
    /// <summary>
    /// On: bodies turn Dynamic, boxes stop being triggers and the animator is switched off, so
    /// physics drives the limbs. Off: bodies turn Static, boxes become triggers and the animator
    /// runs again.
    /// </summary>
    public void RagdollSwitch(bool on)
    {
        if (on)
        {
            SwitchRigidbodyType(RigidbodyType2D.Dynamic);

            TriggerAllCollider(false);
            character.SkeletonController.AnimatorEnabled(false, 0);
        }
        else
        {
            SwitchRigidbodyType(RigidbodyType2D.Static);

            TriggerAllCollider(true);
            character.SkeletonController.AnimatorEnabled(true, 0);
        }
    }

    public void AddForce(string rootTag, Vector2 force)
    {
        // Any exception, such as one for an unknown tag, is caught and only the tag is logged.
        try
        {
            rigidBody2DDictionary[rootTag].AddForce(force);
        }
        catch (System.Exception)
        {
            Debugx.Log(rootTag);
        }
    }

    public void AddTorque(string rootTag, float torque )
    {
        // Unlike AddForce, an unknown tag throws here. Corpse checks ContainsKey before calling
        // either.
        rigidBody2DDictionary[rootTag].AddTorque(torque);
    }

    /// <summary>
    /// Looks the bone up in the first SkeletonAnimation and throws if it is missing. It then moves
    /// this object onto the bone every frame until FollowBone_End stops the coroutine.
    /// </summary>
    public void FollowBone_Start(string boneName)
    {
        // 找到骨骼
        followBone = character.AnimationBridge.SkeletonAnimation[0].skeleton.FindBone(boneName);
        if (followBone == null)
            throw new UnityException("Bone : " + boneName + " Not Found in " + character.AnimationBridge.SkeletonAnimation[0].name);
        followBoneCoroutine = StartCoroutine(FollowBone());
    }

    public void FollowBone_End()
    {
        if (followBoneCoroutine != null)
        {
            StopCoroutine(followBoneCoroutine);
            followBoneCoroutine = null;
        }
    }

    private IEnumerator FollowBone()
    {
        while (true)
        {
            transform.position = followBone.GetWorldPosition(character.AnimationBridge.SkeletonAnimation[0].transform);
            yield return null;
        }
    }

    IEnumerator RecoverTrigger(float time, bool isTrigger, string except)
    {
        yield return Yielders.GetWaitForSeconds(time);
        TriggerAllCollider(isTrigger, except);
    }

    /// <summary>
    /// Kinematic: 1, Static: 2, Dynamic: 0
    /// </summary>
    public void SwitchRigidbodyType(RigidbodyType2D rigidbodyType2D)
    {
        for (int i = 0; i < rigidBody2DArray.Length; i++)
        {
            rigidBody2DArray[i].bodyType = rigidbodyType2D;
        }
    }
}
