/*
 * Clicking the door icon opens the door that DoorManager last chose for the icon when that door
 * can really open, and otherwise shows a toast under the DoorManager's transform.
 */
using UnityEngine;
using ZendaRa;

public class DoorIconTrigger : MonoBehaviour
{
    private DoorManager doorManager;

    void OnMouseDown()
    {
        if (doorManager == null)
        {
            // The DoorManager on UIRoot is looked up on the first click and then cached.
            doorManager = GameObject.Find("UIRoot").GetComponent<DoorManager>();
        }
        if (doorManager.showIconDoor != null)
        {
            if (doorManager.showIconDoor.canOpenReal)
            {
                doorManager.showIconDoor.Open();
            }
            else
            {
                GameObject loadPrefab = Resources.Load("View/Common/Toast") as GameObject;
                GameObject toast = GameObject.Instantiate(loadPrefab);
                toast.transform.SetParent(doorManager.transform);
                toast.transform.localPosition = Vector3.zero;
                toast.transform.localScale = Vector3.one;
            }
        }
    }
}
