/*
 * Singleton attached on demand to the UIRoot object. It keeps the active HUDTextPlus instances and
 * calls LazyUpdate on each every frame so they follow their targets. HUDTextPlus adds itself in
 * Init and removes itself in Recycle.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

public class HUDTextManager : MonoBehaviour
{
    private static HUDTextManager Instance;
    public List<HUDTextPlus> HUDTextPlusList = null;

    //效果更新管理,处理跟随目标,多Text位置重叠等问题
    [SerializeField]
    [Header("正在被管理的HUDText总数")]
    int count;

    private HUDTextManager() { }
    public static HUDTextManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = GameObject.Find("UIRoot").AddComponent<HUDTextManager>();
        }
        return Instance;
    }

    void Awake()
    {
        HUDTextPlusList = new List<HUDTextPlus>(100);
    }

    private void Update()
    {
        count = HUDTextPlusList.Count;
        for (int i = 0; i < count; i++)
        {
            HUDTextPlusList[i].LazyUpdate();
        }
    }
}
