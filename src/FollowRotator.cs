/*
 * Swings a list of transforms around the Z axis toward a target, with smoothing. Init must run
 * before Update: it allocates the target and smoothed angle arrays and starts every unit at its
 * initRotation. FaceTarget sets each unit's target angle from the direction to the target, and
 * ReturnInitRotation resets the targets. Update eases each unit's local Z rotation toward its
 * target every frame.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RotateUnit
{
    public Transform unit;
    public float initRotation;
    //主旨是瞄准缺口!!!
    [Header("角度偏移量补正,正数为实际旋转角度大于计算值,负数反之,默认为0")]
    [Range(-1,1)]
    public float blendFactor = 0;
    [Range(0,1)]
    public float lerpSpeed = 0.2f;
    //主旨是瞄准缺口!!!
    [Header("旋转积极程度,相同的输入角度,rotationRate越大旋转角越大, 默认为1")]
    [Range(0,10)]
    public float rotationRate = 1;
}

public class FollowRotator : MonoBehaviour
{

    public List<RotateUnit> RotateUnitList = null;

    private Vector3 vector;
    private float angle;

    //矫正值
    private float deltaTheta;
    //实际应该旋转的值
    private float theta;
    [HideInInspector]
    public float[] targetRotation = null;

    [HideInInspector]
    public float[] lerpRotation = null;

    public void Init()
    {
        targetRotation = new float[RotateUnitList.Count];
        lerpRotation = new float[RotateUnitList.Count];
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            lerpRotation[i] = RotateUnitList[i].initRotation;
        }
        ReturnInitRotation();
    }

    //旋转朝向目标,目前只处在Z平面上摆动
    public float FaceTarget(Vector3 transformPosition, Vector3 targetPosition)
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            //除去z轴影响
            vector = (targetPosition - transformPosition).Abs(Axis.X).ResetZ();
            //需要计算旋转角度

            //主旨是瞄准缺口!!!  由于锚点设置的特别,缺少部分视觉效果旋转角度需要额外补正
            angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
            // angle is the elevation of the direction above the XZ plane, from 0 to 90, made
            // negative when the target lies below.
            if (vector.y < 0)
                angle = -angle;
            //补正
            deltaTheta = (90 - angle) * RotateUnitList[i].blendFactor;
            theta = angle * RotateUnitList[i].rotationRate + deltaTheta;
            targetRotation[i] = theta + RotateUnitList[i].initRotation;
        }
        // Always returns 0; the results live in targetRotation.
        return 0;
    }

    public void ReturnInitRotation()
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            targetRotation[i] = RotateUnitList[i].initRotation;
        }
    }

    private void Update()
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            // Closes a fixed fraction of the gap each frame, so speed depends on frame rate.
            // lerpSpeed 0.2 removes 20% of the remaining difference per frame.
            lerpRotation[i] = Mathf.Lerp(lerpRotation[i], targetRotation[i], RotateUnitList[i].lerpSpeed);
            RotateUnitList[i].unit.localRotation = Quaternion.Euler(new Vector3(0, 0, lerpRotation[i]));
        }
    }
}
