/*
 * Moves the "foreground" child by -1.1 times the main camera's per-frame x movement each time the
 * camera's ContentHelper raises OnPosChanged, keeping y and z; Start subscribes and OnDestroy
 * unsubscribes, logging any exception instead of throwing.
 */
using System;
using UnityEngine;
using ZendaRa;

public class BackGroundRoom : MonoBehaviour
{


    Transform foregroundTran;

    // Use this for initialization
    void Start()
    {
        foregroundTran = transform.Find("foreground").transform;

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
        foregroundTran.position = new Vector3(foregroundTran.position.x + Camera.main.GetComponent<ContentHelper>().deltaFramePos.x * -1.1f, foregroundTran.position.y, foregroundTran.position.z);
    }

}
