/*
 * Spawns the current stage's doors from the pool, keeps them in the doors list, and drives one
 * head icon above the player that shows while any door is in range. Init schedules InstallDoor
 * after 0.2 seconds, creates the icon once the player exists, and runs CheckOpen every half
 * second. Reset returns all doors and the elevator to the pool and installs the new stage's doors
 * again. DoorIconTrigger reads showIconDoor to decide what a click opens.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

public class DoorManager : MonoBehaviour
{
    private StageData stageData;
    /// <summary>
    /// Holds only the most recently installed door; the doors list holds the full set.
    /// </summary>
    private Door door;
    public List<Door> doors;
    private GameObject doorIcon;
    private bool showDoorIcon;
    private ElevatorDoor elevatorDoor;
    public Door showIconDoor;

    public void Init()
    {
        doors = new List<Door>(6);
        stageData = GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId];
        if (IsInvoking("InstallDoor"))
        {
            CancelInvoke("InstallDoor");
        }
        Invoke("InstallDoor", 0.2f);
        // Repeats about once per frame until the player exists; AddSprite then cancels itself, so
        // the icon is created only once.
        InvokeRepeating("AddSprite", 0, Time.deltaTime);
        InvokeRepeating("CheckOpen", 0, 0.5f);
    }

    private void AddSprite()
    {
        if (GunBloodGameData.Instance.MainPlayer == null)
        {
            return;
        }
        // The icon is parented to the player's head point, so it follows the player.
        doorIcon = Instantiate(GunBloodGameData.Instance.CharacterHeadIconPrefab[0],GunBloodGameData.Instance.MainPlayer.PointController.GetPoint("HeadIconPoint", true));
        doorIcon.transform.localScale = Vector3.one;
        doorIcon.transform.localPosition = Vector3.zero;
        CancelInvoke("AddSprite");
    }

    public void Reset()
    {
        stageData = GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId];
        for (int i = 0; i < doors.Count; i++)
        {
            doors[i].DestroySelf();
        }
        doors.Clear();
        if (elevatorDoor!=null)
        {
            ResourceManager.Instance.ReturnObjectToPool(elevatorDoor.gameObject);
        }
        if (IsInvoking("InstallDoor"))
        {
            CancelInvoke("InstallDoor");
        }
        Invoke("InstallDoor", 0.2f);
        // Runs before the delayed InstallDoor, while doors is still empty, so the icon stays
        // hidden until the new doors report.
        CheckOpen();
    }

    private void CheckOpen()
    {
        showDoorIcon = false;
        showIconDoor = null;
        // When several doors are in range, the last one in the list becomes showIconDoor.
        for (int i = 0; i < doors.Count; i++)
        {
            if (doors[i].canOpenReal || doors[i].canOpenFake)
            {
                showDoorIcon = true;
                showIconDoor = doors[i];
            }
        }
        if (showDoorIcon)
        {
            doorIcon.transform.localPosition = Vector3.zero;
        }
        else
        {
            // The icon is hidden by moving it far from its anchor instead of deactivating it.
            doorIcon.transform.localPosition = Vector3.one * 10000;
        }
    }

    private void InstallDoor()
    {
        // Each of the four branch slots gets a door unless its id is "-1".
        if (!stageData.branchId1.Equals("-1"))
        {
            door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/Door", true, 4, typeof(Door), false).GetComponent<Door>();
            door.transform.position = stageData.door1;
            door.Init(stageData.branchId1, stageData.openCondition1);
            doors.Add(door);
        }
        if (!stageData.branchId2.Equals("-1"))
        {
            door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/Door", true, 4, typeof(Door), false).GetComponent<Door>();
            door.transform.position = stageData.door2;
            door.Init(stageData.branchId2, stageData.openCondition2);
            doors.Add(door);
        }
        if (!stageData.branchId3.Equals("-1"))
        {
            door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/Door", true, 4, typeof(Door), false).GetComponent<Door>();
            door.transform.position = stageData.door3;
            door.Init(stageData.branchId3, stageData.openCondition3);
            doors.Add(door);
        }
        if (!stageData.branchId4.Equals("-1"))
        {
            door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/Door", true, 4, typeof(Door), false).GetComponent<Door>();
            door.transform.position = stageData.door4;
            door.Init(stageData.branchId4, stageData.openCondition4);
            doors.Add(door);
        }
        // Doors to neighbouring stages are added only for stage ids that are four characters long.
        if (stageData.Id.Length == 4)
        {
            // A next-stage door goes near the right edge of the move range when the next id shares
            // its first character with this one. For example, "1005" with a next id of "1006"
            // qualifies.
            if (!stageData.nextStageId.Equals("-1") && stageData.nextStageId.Substring(0, 1).Equals(stageData.Id.Substring(0, 1)))
            {
                door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/NextStageDoor", true, 1, typeof(Door), false).GetComponent<Door>();
                door.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.MoveRangeX_Max - 1, 0, 0);
                door.Init(stageData.nextStageId, "-1");
                doors.Add(door);
            }
            if (stageData.Id.Equals("1099"))
            {
                door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/NextStageDoor", true, 1, typeof(Door), false).GetComponent<Door>();
                door.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.MoveRangeX_Max - 1, 0, 0);
                door.Init("2001", "-1");
                doors.Add(door);
            }
            // A door back to the stage whose id is one lower is placed near the left edge when
            // that stage exists. For example, "1005" links to "1004".
            if (GameData.Instance.stageDataDictionary.ContainsKey((int.Parse(stageData.Id) - 1).ToString()))
            {
                door = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/NextStageDoor", true, 1, typeof(Door), false).GetComponent<Door>();
                door.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.MoveRangeX_Min + 1, 0, 0);
                door.Init((int.Parse(stageData.Id) - 1).ToString(), "-1");
                doors.Add(door);
            }
        }
        // These four stages also get an elevator at x 4.41.
        if (stageData.Id.Equals("2001")|| stageData.Id.Equals("1097") || stageData.Id.Equals("1098") || stageData.Id.Equals("1099"))
        {
            elevatorDoor = ResourceManager.Instance.GetObjectFromPool("Prefab/BackGround/Elevator", true, 1, typeof(ElevatorDoor), false).GetComponent<ElevatorDoor>();
            elevatorDoor.transform.position = new Vector3(4.41f, 0, 0);
            elevatorDoor.Init();
        }
    }
}
