/*
 * CurveData turns a curve position into a value. With CurveIntegralType None it scales Evaluate by
 * YmapToValue. In any other mode it divides the sampled height by a sum of curve samples and
 * multiplies by TotalIntegral. CurveHelper indexes its CurveData list by CurveId in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//方便处理AnimationCurve的工具
[System.Serializable]
public class CurveData
{
    //曲线id
    public string CurveId;

    //备注
    public string Remarks;

    //曲线积分方式
    public CurveIntegralType CurveIntegralType = CurveIntegralType.None;

    //总积分
    public float TotalIntegral;

    //均匀分段数(求积分时)
    public int TotalBlocks;

    //求总积分时用到
    private float total = 0f;

    private bool hasInit = false;


    [HideInInspector]
    [SerializeField]
    private AnimationCurve curve = new AnimationCurve();
    //曲线
    public AnimationCurve Curve
    { 
        get
        {
            return this.curve;
        }
        set
        {
            this.curve = value;
        }
    }

    public float GetValueAt(float pointerX)
    {
        if(this.CurveIntegralType == CurveIntegralType.None)
        {
            return this.curve.Evaluate(pointerX) * this.YmapToValue;
        }
        else
        {
            //只在第一次调用时初始化
            if(!hasInit)
            {
                // Samples TotalBlocks points at 0, 1/N, ..., (N-1)/N, once per instance; later
                // edits to Curve or TotalBlocks are not picked up. Example: N=4 on a flat curve of
                // height 1 gives total 4, so each call returns TotalIntegral/4, and four samples
                // add up to TotalIntegral.
                total = 0f;
                for (int i = 0; i < TotalBlocks; i++)
                {
                    total += this.curve.Evaluate((i * 1f / TotalBlocks));  
                }
                hasInit = true;
            }
            return (this.curve.Evaluate(pointerX) / this.total) * this.TotalIntegral;
        }
    }
    public float YmapToValue = 0f;
}
public class CurveHelper : MonoBehaviour
{
    [SerializeField]
    private List<CurveData> CurveData = null;

    public Dictionary<string, CurveData> CurveDictionary;

    void Awake()
    {
        // ToDictionary throws on a duplicate CurveId or a null key.
        this.CurveDictionary = this.CurveData.ToDictionary(dd => dd.CurveId , dd => dd);
    }
}
