/*
 * Each time it is enabled, makes its body static and its box collider a trigger, so it senses
 * overlaps without being moved.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class StaticTriggerBox : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GetComponent<BoxCollider2D>().isTrigger = true;
    }


    void Start()
    {

    }

    void Update()
    {

    }
}
