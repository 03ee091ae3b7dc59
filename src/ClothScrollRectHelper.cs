/*
 * Drives a horizontal carousel of body equipment items inside a ScrollRect. Init measures the
 * container, builds one pooled item per Body entry on its first call, and wires the arrow buttons.
 * Each frame, Update enlarges items near the viewport centre, rounds the panel offset to the
 * nearest item index, eases the panel toward that item, and fires indexChangeDelegate when the
 * index changes. Arrow clicks and drags only move the panel, and this per-frame snap settles it.
 * Init must run before the first Update, because that pass reads itemList and the cached widths.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ClothScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [HideInInspector]
    public System.Action indexChangeDelegate;
    /// <summary>
    /// Number of items that fit across the container; the container width is divided by it to get
    /// itemSpacing, so it must be above zero.
    /// </summary>
    public int itemCountInContainer;
    public float scrollingTime;
    /// <summary>
    /// Fraction of half the container width over which the centre enlargement fades back to
    /// baseScale.
    /// </summary>
    public float itemScaleScope;
    public float baseScale;
    public float baseRotateZ;
    private RectTransform scrollPanelRt;
    private RectTransform leftArrowRt;
    private RectTransform rightArrowRt;
    private ScrollRect scrollRect;
    private List<GameObject> itemList;
    private float containerWidth;
    private float itemEdgeSpacing;
    private float itemSpacing;
    /// <summary>
    /// Rounded index of the item at the viewport centre, recomputed every frame; it can fall
    /// outside the list while the panel is overscrolled.
    /// </summary>
    private int currentIndex;
    private int lastIndex;
    [HideInInspector]
    private bool scrollDisable = false;
    public int CurrentIndex
    {
        get { return currentIndex; }
    }
    public bool ScrollDisable
    {
        get { return scrollDisable; }
        // scrollRect is cached by Init, so this setter needs Init to have run first.
        set {
            scrollDisable = value;
            if (scrollDisable)
            {
                scrollRect.enabled = false;
            }
            else
            {
                scrollRect.enabled = true;
            }
        }
    }

    private float panleWidth;
    private GameObject obj;
    private bool initOnce;
	public void Init() {
        scrollPanelRt = transform.Find("mask/Panel").GetComponent<RectTransform>();
        leftArrowRt = transform.Find("left_arrow").GetComponent<RectTransform>();
        rightArrowRt = transform.Find("right_arrow").GetComponent<RectTransform>();
        scrollRect = GetComponent<ScrollRect>();
        containerWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
        itemEdgeSpacing = containerWidth / 2;
        // Example: a 900-wide container with itemCountInContainer 3 gives itemEdgeSpacing 450 and
        // itemSpacing 300.
        itemSpacing = containerWidth / itemCountInContainer;
        // Items are built only once; later Init calls just refresh measurements, listeners and
        // position.
        if (!initOnce) {
            LoadObjects();
            initOnce = true;
        }

        // Clearing listeners first keeps repeated Init calls from stacking extra arrow handlers.
        rightArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        leftArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        rightArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(()=>{
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            // A shift of 0.8 of a step crosses the halfway point, so the per-frame rounding picks
            // the next item and the snap finishes the move; with spacing 300 the shift is 240, and
            // 240/300 rounds to 1.
            scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x - itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
        });
        leftArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(()=>{
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x + itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
        });
        // Because itemEdgeSpacing is half the width, offset -i*itemSpacing centres item i.
        scrollPanelRt.anchoredPosition = new Vector2(-currentIndex * itemSpacing, scrollPanelRt.anchoredPosition.y);
    }

    private void Update()
    {
        SetContentStatus();
    }

    private void LoadObjects()
    {
        itemList = new List<GameObject>();
        RectTransform content = scrollRect.content;

        List<EquipData> allEquipment = GameData.Instance.equipDataList;
        List<EquipData> equipDataList = new List<EquipData>();
        for (int i = 0; i < allEquipment.Count; i++)
        {
            if (allEquipment[i].position == EquipPartType.Body)
            {
                equipDataList.Add(allEquipment[i]);
            }
        }

        // Example: 5 items, spacing 300, edge 450 give 4*300 + 900 = 2100, so both the first and
        // the last item can reach the viewport centre.
        panleWidth = (equipDataList.Count - 1) * itemSpacing + 2 * itemEdgeSpacing;
        content.sizeDelta = new Vector2(panleWidth, content.sizeDelta.y);
        for (int i = 0; i < equipDataList.Count; i++)
        {
            obj = ZendaRa.ResourceManager.Instance.GetObjectFromPool("View/HomeScene/cloth_item", true, 5, typeof(ClothItemManager), false);
            var clothItemManager = obj.GetComponent<ClothItemManager>();

            obj.transform.Find("bgdown/profile").GetComponent<Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["equip"][equipDataList[i].iconName[0]];
            obj.transform.Find("bgdown/profile").GetComponent<Image>().SetNativeSize();
            obj.transform.Find("name").GetComponent<Text>().text = equipDataList[i].name;

            obj.transform.SetParent(content, false);
            // Item i sits at i*itemSpacing + itemEdgeSpacing, so with the panel at 0, item 0 lies
            // at the container's centre.
            obj.transform.localPosition = new Vector3(i * itemSpacing + itemEdgeSpacing, 20, 0);
            obj.transform.localScale = Vector3.one * baseScale;
            obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, baseRotateZ));
            
            // 换装锁逻辑
            clothItemManager.Init(equipDataList[i].Own);
            
            itemList.Add(obj);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Stopping the ScrollRect's inertia hands the remaining motion to the snap in
        // SetContentStatus.
        Invoke("StopScroll", scrollingTime);
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    private void StopScroll()
    {
        scrollRect.StopMovement();
    }

    private void SetContentStatus()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // -anchoredPosition.x + itemEdgeSpacing is the viewport centre in content coordinates.
            float distance = Mathf.Abs(itemList[i].transform.localPosition.x - (-scrollPanelRt.anchoredPosition.x + itemEdgeSpacing));
            // Example: with itemScaleScope 0.5 and edge 450, distance 0 gives 2×baseScale, 112.5
            // gives 1.5×, and 225 or more gives 1×.
            if (distance <= itemEdgeSpacing)
            {
                //越靠近中间的Item越大
                itemList[i].transform.localScale = Vector3.one * baseScale * (1 + Mathf.Clamp(1 - (distance / (itemScaleScope * itemEdgeSpacing)), 0.0f, 1.0f));
            }
            else
            {
                itemList[i].transform.localScale = Vector3.one * baseScale;
            }
        }

        //滑动换装
        currentIndex = (Mathf.RoundToInt((-scrollPanelRt.anchoredPosition.x + containerWidth / 2 - itemEdgeSpacing) / itemSpacing));
        // Since itemEdgeSpacing is half the width, the index reduces to round(-x / itemSpacing);
        // offset -420 with spacing 300 gives 1. The snap runs only while that index names a real
        // item.
        if (currentIndex >= 0 && currentIndex < itemList.Count)
        {
            // A factor of deltaTime*5 closes a share of the gap to -currentIndex*itemSpacing each
            // frame.
            scrollPanelRt.anchoredPosition = Vector2.Lerp(scrollPanelRt.anchoredPosition, new Vector2(-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth / 2), scrollPanelRt.anchoredPosition.y), Time.deltaTime * 5);
        }
        if (currentIndex != lastIndex)
        {
            // Called with no null check, so a handler must be assigned before the index can first
            // change.
            indexChangeDelegate();
        }
        lastIndex = currentIndex;

        float posx = -scrollPanelRt.anchoredPosition.x;
        if (posx >= itemSpacing / 2)
        {
            leftArrowRt.gameObject.SetActive(true);
        }
        else {
            leftArrowRt.gameObject.SetActive(false);
        }
        // panleWidth - containerWidth equals (n-1)*itemSpacing, so the right arrow hides within
        // half a step of the last item; with 5 items and spacing 300, that is from 1050.
        if (posx >= panleWidth - containerWidth - itemSpacing / 2) {
            rightArrowRt.gameObject.SetActive(false);
        }
        else {
            rightArrowRt.gameObject.SetActive(true);
        }
    }

    public void OnItemChose()
    {
    }

    /// <summary>
    /// Only records the index; Init applies it when it positions the panel.
    /// </summary>
    public void SetStartPosition(int index) {
        currentIndex = index;
    }

    // 解锁某一个衣服后发出通知刷新其中某一套衣服
    // index 是从左开始的序数
    public void RefreshLock (int index) {
        // index follows the Body-only order built in LoadObjects, not the full equipment list.
        itemList [index].GetComponent<ClothItemManager> ().Init (true);
    }
}
