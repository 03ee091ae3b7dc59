/*
 * Moves the "foreground" and "building" children along x against the main camera's per-frame
 * movement, each at its own rate, whenever the camera's ContentHelper raises OnPosChanged. Start
 * subscribes and OnDestroy unsubscribes, logging any exception instead of throwing.
 */
using UnityEngine;
using System;
using ZendaRa;

public class BackGroundRooftop : MonoBehaviour
{
    private Transform foregroundTran;
    private Transform buildingTran;
    // Use this for initialization
    void Start()
    {
        foregroundTran = this.transform.Find("foreground").transform;
        buildingTran = this.transform.Find("building").transform;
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
        // For a camera step of +1, the foreground moves -1.1 and the building only -0.1.
        foregroundTran.position = new Vector3(foregroundTran.position.x + Camera.main.GetComponent<ContentHelper>().deltaFramePos.x * -1.1f, foregroundTran.position.y, foregroundTran.position.z);
        buildingTran.position = new Vector3(buildingTran.position.x + Camera.main.GetComponent<ContentHelper>().deltaFramePos.x * -0.1f, buildingTran.position.y, buildingTran.position.z);
     
    }
   
  
}
