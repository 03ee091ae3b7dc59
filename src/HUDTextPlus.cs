/*
 * Pooled floating text shown over a followed transform. CreateText takes an instance from
 * ResourceManager's pool, points it at the transform and registers it with HUDTextManager. A Play
 * overload then moves it under the first child of UIRoot, applies font, color and size from
 * BloodTextConfig, restarts its DOTween animation and schedules Recycle after lifeCycle seconds.
 * Recycle unregisters it and returns it to the pool. In between, HUDTextManager repositions it
 * every frame through LazyUpdate.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

//效果1:跳跃出现
//效果2:持续作用(可设置时长)
//效果3:消失

//可运行参数1:字体类型(大 中 小)
//可运行参数2:颜色
//可运行参数3:字体大小调整

public class HUDTextPlus : PoolObject
{
    private HUDTextConfig config;

    private DOTweenAnimation dotweenAnimation;
    private Text text;
    private Transform followdeTransform;

    [HideInInspector]
    public int fontIndex;

    [HideInInspector]
    public int colorIndex;

    [HideInInspector]
    public int fontSize;

    [HideInInspector]
    public float lifeCycle = 0.0F;

    private Transform UIRoot;
    private Transform attachedUI;

    private static HUDTextPlus hudTextPlus;
    
    /// <summary>
    /// Runs once per pooled object. It caches components, config and UIRoot, and sets the defaults
    /// that Play(string) uses.
    /// </summary>
    public override void InitOnce()
    {
        this.dotweenAnimation = GetComponentInChildren<DOTweenAnimation>();
        this.text = GetComponentInChildren<Text>();
        this.config = GunBloodGameData.Instance.BloodTextConfig;
        this.fontIndex = 0;
        this.colorIndex = 0;
        this.fontSize = config.initTextSize;
        this.lifeCycle = 3.0f;
        this.UIRoot = GameObject.Find("UIRoot").transform;
    }

    private void Init( Transform followdeTransform)
    {
        if(this.attachedUI == null)
        {
            // The attach target is looked up on the first Init and kept across pool reuse.
            this.attachedUI = this.UIRoot.GetChild(0);
        }
        this.followdeTransform = followdeTransform;
        this.transform.position = followdeTransform.position;
        HUDTextManager.GetInstance().HUDTextPlusList.Add(this);
    }



    public void Play( string text, int fontIndex, int colorIndex , int fontSize = 20)
    {
        this.fontIndex = fontIndex;
        this.colorIndex = colorIndex;
        this.fontSize = fontSize;
        Play(text);
    }

    /// <summary>
    /// colorIndex and fontSize keep whatever the previous Play on this pooled instance left.
    /// </summary>
    public void Play( string text, int fontIndex)
    {
        this.fontIndex = fontIndex;
        Play(text);
    }

    public void Play( string text)
    {
        transform.SetParent(this.attachedUI);
        transform.localScale = Vector3.one;
        this.text.text = text;
        this.text.font = config.fonts[fontIndex];
        this.text.fontSize = this.fontSize;
        this.text.color =  config.color[colorIndex];
        this.dotweenAnimation.DORestart() ;
        // Invoke by name requires Recycle to keep this exact method name.
        Invoke("Recycle", lifeCycle);
    }


    public void LazyUpdate()
    {
        if (followdeTransform != null)
        {
            // Copies the target's X and Y and fixes Z at 0.
            this.transform.position = new Vector3(followdeTransform.position.x, followdeTransform.position.y, 0);
        }
    }

    private void Recycle()
    {
        HUDTextManager.GetInstance().HUDTextPlusList.Remove(this);
        ZendaRa.ResourceManager.Instance.ReturnObjectToPool(this.gameObject, true);
    }

    public static HUDTextPlus CreateText( Transform followdeTransform )
    {
        var hudTextPlus = ResourceManager.Instance.GetObjectFromPool(GunBloodGameData.Instance.BloodTextConfig.prefabPath, true , 20,typeof(HUDTextPlus),false);
        // The static field is overwritten on every call.
        HUDTextPlus.hudTextPlus = hudTextPlus.GetComponent<HUDTextPlus>();
        HUDTextPlus.hudTextPlus.Init(followdeTransform);
        return HUDTextPlus.hudTextPlus;
    }
}
