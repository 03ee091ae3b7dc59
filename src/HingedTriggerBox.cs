/*
 * Each time the object is enabled, turns it into a static trigger box and hinges it to its
 * parent's Rigidbody2D. The hinge angle is limited to -60 to 0 degrees. A parent is required, and
 * OnEnable throws without one.
 */
using UnityEngine;

/// <summary>
/// Unity adds the three required components along with this script, so the GetComponent calls in
/// OnEnable always find them.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(HingeJoint2D))]
public class HingedTriggerBox : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GetComponent<BoxCollider2D>().isTrigger = true;
        GetComponent<HingeJoint2D>().useLimits = true;
        var limits = new JointAngleLimits2D();
        limits.min = -60;
        limits.max = 0;
        GetComponent<HingeJoint2D>().limits = limits;
        GetComponent<HingeJoint2D>().connectedBody = transform.parent.GetComponent<Rigidbody2D>();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
