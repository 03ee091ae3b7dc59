/*
 * An elevator placed by DoorManager attaches an icon to the player's head. Every 0.3 seconds it
 * shows the icon while the player is within one unit horizontally, and otherwise moves it 10000
 * units away.
 */
using UnityEngine;
using ZendaRa;

public class ElevatorDoor : PoolObject
{
    private GameObject elevator;
    private const float perceptionDistance = 1f;

    public void Init()
    {
        // Uses the third entry of the head icon prefabs.
        elevator = Instantiate(GunBloodGameData.Instance.CharacterHeadIconPrefab[2], GunBloodGameData.Instance.MainPlayer.PointController.GetPoint("HeadIconPoint", true));
        elevator.transform.localScale = Vector3.one;
        elevator.transform.localPosition = Vector3.zero;
        InvokeRepeating("OpenCheck", 0, 0.3f);
    }

    private void OpenCheck()
    {
        if (Mathf.Abs(GunBloodGameData.Instance.MainPlayer.transform.position.x - transform.position.x) < perceptionDistance)
        {
            elevator.transform.localPosition = Vector3.zero;
        }
        else
        {
            elevator.transform.localPosition = Vector3.one * 10000;
        }
    }
}
