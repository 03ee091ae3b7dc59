/*
 * Draws the player's aim line: 13 units from a bone-following start point along this object's z
 * rotation, cut short where it would dip below the ground height. Start hooks this component into
 * the player's ShootController and launches a coroutine that waits for the PointController, then
 * caches the start point, its BoneFollower and the ground Y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

using ZendaRa.StrategyGameKit;
public class AimLine : MonoBehaviour
{
    private LineRenderer lineRenderer;
    private ShootController shootController;
    private Vector3 farAimPoint;
    private const float length = 13;
    private Player player;
    private float angle;
    private float degree;
    private Transform aimLineStartPoint;
    private Spine.Unity.BoneFollower boneFollower;
    private string lastFrameWeaponDataId;
    private float groundY;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingLayerName = "Character_Up";
        lineRenderer.sortingOrder = 0;
        player = GunBloodGameData.Instance.MainPlayer;
        lastFrameWeaponDataId = string.Empty;
        shootController = player.GetComponent<ShootController>();
        shootController.AimLine = this;
        StartCoroutine(GetTransform());
    }

    IEnumerator GetTransform()
    {
        while (player.PointController == null)
        {
            yield return null;
        }
        while (aimLineStartPoint == null)
        {
            yield return null;
            aimLineStartPoint = player.PointController.GetPoint("AimLineStartPoint");
        }
        boneFollower = aimLineStartPoint.GetComponent<Spine.Unity.BoneFollower>();
        groundY = FightSceneManager.Instance.PointConfig.GroundY;
    }

    void Update()
    {
        if (player.CurrentMovement == player.StruggleMovement
            || player.CurrentMovement == player.AmmoMovement
            || player.CurrentMovement == player.DeathMovement
            || player.CurrentMovement == player.SwitchGunMovement)
        {
            // During these movements both ends sit on the same point, so the line has zero length
            // and is effectively hidden.
            lineRenderer.SetPosition(0, transform.position);
            lineRenderer.SetPosition(1, transform.position);
            return;
        }
        // lastFrameWeaponDataId starts empty, so the first frame with a non-empty weapon id enters
        // here and returns until the coroutine has set boneFollower; after that the follower is
        // rebound only when the id changes.
        if (!lastFrameWeaponDataId.Equals(player.ShootController.CurrentWeaponDataId))
        {
            if (boneFollower == null)
            {
                return;
            }
            boneFollower.SetBone("m" + player.ShootController.CurrentWeaponDataId);
            lastFrameWeaponDataId = player.ShootController.CurrentWeaponDataId;
        }

        degree = transform.rotation.eulerAngles.z;
        if (player.FacingDirection == -1)
        {
            // Facing left adds 180 degrees: a z rotation of 30 becomes 210, where cos and sin are
            // about -0.87 and -0.5, so the line points left and down.
            degree = 180 + degree;
        }

        angle = degree * Mathf.PI / 180;

        farAimPoint = new Vector3(aimLineStartPoint.position.x + length * Mathf.Cos(angle), aimLineStartPoint.position.y + length * Mathf.Sin(angle), 0);
        lineRenderer.SetPosition(0, aimLineStartPoint.position);
        if (farAimPoint.y > groundY)
        {
            lineRenderer.SetPosition(1, farAimPoint);
        }
        else
        {
            float k, b;
            float X, Y;
            k = ((farAimPoint.y - aimLineStartPoint.position.y) / (farAimPoint.x - aimLineStartPoint.position.x));
            b = -k * farAimPoint.x + farAimPoint.y;
            //Y0 = k * X0 + b
            X = (groundY - farAimPoint.y) / k + farAimPoint.x;
            Y = groundY;
            lineRenderer.SetPosition(1, new Vector3(X, Y));
        }
    }
}
