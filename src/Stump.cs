/*
 * Drives a body part made of several rigidbodies. Wriggle applies random torques for a number of
 * seconds, then freezes the part with BeStatic, which disables its colliders and makes the bodies
 * static; BeActive undoes this. Init must run first to collect the bodies and colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class Stump : MonoBehaviour
{
    private float timeRemain;

    private Rigidbody2D[] rigidbody2DArray;
    public void Init()
    {
        rigidbody2DArray = GetComponentsInChildren<Rigidbody2D>();
        collider2DArray = GetComponentsInChildren<Collider2D>();
    }

    public void BeStatic()
    {
        for (int index = 0; index < collider2DArray.Length; index++)
        {
            collider2DArray[index].enabled = false;
        }
        for (int index = 0; index < rigidbody2DArray.Length; index++)
        {
            rigidbody2DArray[index].bodyType = RigidbodyType2D.Static;
        }
    }

    public void BeActive()
    {
        for (int index = 0; index < collider2DArray.Length; index++)
        {
            collider2DArray[index].enabled = true;
        }
        for (int index = 0; index < rigidbody2DArray.Length; index++)
        {
            rigidbody2DArray[index].bodyType = RigidbodyType2D.Dynamic;
        }
    }

    private int level;
    private Collider2D[] collider2DArray;
    public void Wriggle(int time, int level = 3)
    {
        timeRemain = time;
        // level is clamped to 0..9, and restarting stops any wriggle already running.
        this.level = Mathf.Clamp(level, 0, 9);
        StopAllCoroutines();
        StartCoroutine(Wriggle());
    }

    private IEnumerator Wriggle()
    {
        while (timeRemain > 0)
        {
            timeRemain -= Time.deltaTime;
            // The per-frame chance is 0.02 × level, so level 3 twists on about 6% of frames with
            // torque in [-15, 15), since int Random.Range excludes the max. Level 0 never twists.
            if (Random.Range(0f, 1f) < 0.02f * level)
            {
                rigidbody2DArray[Random.Range(0, rigidbody2DArray.Length)].AddTorque(Random.Range(-5 * level, 5 * level));
            }
            yield return null;
        }
        BeStatic();
    }

    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        // The part reacts only while at least one second of wriggle remains. Before any Wriggle,
        // timeRemain is 0, so triggers are ignored.
        if (timeRemain < 1)
        {
            return;
        }
        rigidBody2D = collider2D.GetComponent<Rigidbody2D>();
        if (rigidBody2D != null)
        {
            // Torque spans ±50 × (level + 1), which is ±200 at level 3. The force, 25 times the
            // intruder's velocity, may land on a different random body.
            rigidbody2DArray[Random.Range(0, rigidbody2DArray.Length)].AddTorque(Random.Range(-50 * (level + 1), 50 * (level + 1)));
            rigidbody2DArray[Random.Range(0, rigidbody2DArray.Length)].AddForce(rigidBody2D.velocity * 25);
        }
    }
    Rigidbody2D rigidBody2D;
}
