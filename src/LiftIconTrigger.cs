/*
 * Clicking the lift icon posts a LIFT notification with LiftID as the sender, so listeners can
 * tell which lift was chosen.
 */
using UnityEngine;
using ZendaRa;

public class LiftIconTrigger : MonoBehaviour
{
    public string LiftID;
    private DoorManager doorManager;

    void Start()
    {

    }

    void OnMouseDown()
    {
        if (doorManager == null)
        {
            doorManager = GameObject.Find("UIRoot").GetComponent<DoorManager>();
        }
        Singleton<EventCenter>.Instance.PostNotification("LIFT", LiftID, System.EventArgs.Empty);
    }
}
