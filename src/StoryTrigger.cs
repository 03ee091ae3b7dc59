/*
 * Holds the radius, polling interval and flags for story detection; Detect waits detectPrecision
 * seconds per loop for as long as the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StoryTrigger : MonoBehaviour{
    public bool detectEveryFrame = false;
    public bool trigger = true;
    public float detectPrecision = 0.2f;
    public float Radius = 1f;
    public void Start() {
        if (detectEveryFrame) {

        }
    }
    IEnumerator Detect() {
        while (enabled) {
            yield return Yielders.GetWaitForSeconds(detectPrecision);
            if (trigger) {

            }
        }
    }
}
