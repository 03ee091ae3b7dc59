/*
 * Shifts the "foreground" child along x, opposite to the main camera's per-frame movement,
 * whenever the camera's ContentHelper raises OnPosChanged. Start subscribes and OnDestroy
 * unsubscribes, logging instead of throwing if the camera or component is gone. Start also reads
 * the "Doors" string array from PlayerPrefsX.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;


public class BackGroundBasement : MonoBehaviour
{
    string[] doorArray;
    List<string> doorList;

    private Transform foregroundTran;

    void OnEnable()
    {
    }

    void OnDisable()
    {

    }

    // Use this for initialization
    void Start()
    {
        foregroundTran = transform.Find("foreground").transform;

        doorArray = PlayerPrefsX.GetStringArray("Doors");

        Camera.main.GetComponent<ContentHelper>().OnPosChanged += OnPosChanged;
    }

    void OnDestroy()
    {
        try
        {
            Camera.main.GetComponent<ContentHelper>().OnPosChanged -= OnPosChanged;
        }
        catch (Exception e)
        {
            Debugx.Log(e.Message);
        }
    }

    void OnPosChanged(object sender, EventArgs args)
    {
        // A camera step of +2 on x moves the foreground by -2.1.
        foregroundTran.position = new Vector3(foregroundTran.position.x + Camera.main.GetComponent<ContentHelper>().deltaFramePos.x * -1.05f, foregroundTran.position.y, foregroundTran.position.z);
    }

    void OnReceiveMessage(object sender, EventArgs e)
    {
    }
}
