/*
 * Drives a horizontal carousel of shoe items inside a ScrollRect. Init measures the container,
 * builds the items once from the shoe entries of the equipment list, rewires the arrow buttons and
 * jumps to currentIndex. After that, Update runs SetContentStatus every frame. It scales items by
 * their distance from the centre, eases the panel toward the nearest item, fires
 * indexChangeDelegate when that item changes and toggles the arrows. Ending a drag only schedules
 * StopMovement after scrollingTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZendaRa;
using UnityEngine.EventSystems;

public class ShoeScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    RectTransform scrollPanelRt;
    RectTransform leftArrowRt;
    RectTransform rightArrowRt;
    private ScrollRect scrollRect;
    private List<GameObject> itemList;

    [HideInInspector]
    public Action indexChangeDelegate;

    public int itemCountInContainer;
    public float scrollingTime;

    public float itemScaleScope;

    public float baseScale;
    public float baseRotateZ;

    private float containerWidth;
    private float itemEdgeSpacing;
    private float itemSpacing;

    private int currentIndex;
    private int lastIndex;

    [HideInInspector]
    private bool scrollDisable;
    public int CurrentIndex
    {
        get { return currentIndex; }
    }
  
    public bool ScrollDisable
    {
        get
        { return scrollDisable; }

        set
        {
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

    float panleWidth;
    GameObject obj;
    bool initOnce = false;

    public void Init()
    {
        scrollPanelRt = transform.Find("mask/Panel").GetComponent<RectTransform>();
        leftArrowRt = transform.Find("left_arrow").GetComponent<RectTransform>();
        rightArrowRt = transform.Find("right_arrow").GetComponent<RectTransform>();
        scrollRect = GetComponent<ScrollRect>();

        containerWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
        itemEdgeSpacing = containerWidth / 2;
        // Example: a 900-wide container with itemCountInContainer 3 gives itemSpacing 300 and
        // itemEdgeSpacing 450; a count of zero makes the float division give infinity.
        itemSpacing = containerWidth / itemCountInContainer;

        // Items are created only on the first Init; later calls recompute spacing and rewire the
        // arrows but keep the existing items.
        if (!initOnce)
        {
            LoadObjects();
            initOnce = true;
        }

        // Clearing the listeners first keeps repeated Init calls from stacking handlers that would
        // move the panel several steps per click.
        rightArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        leftArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();

        rightArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            // Each arrow click shifts the panel by 0.8 of a spacing, and the per-frame easing in
            // SetContentStatus then settles it on the nearest item.
            scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x - itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
        });

        leftArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x + itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
        });

        // Centres the item at currentIndex, which SetStartPosition may have set beforehand: index
        // 2 with spacing 300 gives an x of -600.
        scrollPanelRt.anchoredPosition = new Vector2(-currentIndex * itemSpacing, scrollPanelRt.anchoredPosition.y);
    }
    void Update()
    {
        SetContentStatus();
    }

    void LoadObjects()
    {
        itemList = new List<GameObject>();
        RectTransform contentRt = scrollRect.content;
        List<EquipData> dataList_0 = GameData.Instance.equipDataList;
        List<EquipData> dataList = new List<EquipData>();
        for (int i = 0; i < dataList_0.Count; ++i)
        {
            if (dataList_0[i].position == EquipPartType.Shoe)
            {
                dataList.Add(dataList_0[i]);
            }
        }
        // Half a container of padding at each end lets the first and last items reach the centre:
        // 4 shoes with spacing 300 and edge 450 give 3*300 + 900 = 1800.
        panleWidth = (dataList.Count - 1) * itemSpacing + itemEdgeSpacing * 2;
        contentRt.sizeDelta = new Vector2(panleWidth, contentRt.sizeDelta.y);

        for (int i = 0; i < dataList.Count; i++)
        {
            obj = ResourceManager.Instance.GetObjectFromPool("View/HomeScene/shoe_item", true, 5, typeof(ShoeItemManager), false);
            ShoeItemManager itemManager = obj.GetComponent<ShoeItemManager>();

            obj.transform.Find("bgdown/profile").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["equip"][dataList[i].iconName[0]];
            obj.transform.Find("bgdown/profile").GetComponent<Image>().SetNativeSize();
            obj.transform.Find("name").GetComponent<Text>().text = dataList[i].name;

            obj.transform.SetParent(contentRt, false);
            obj.transform.localPosition = new Vector3(i * itemSpacing + itemEdgeSpacing, 20, 0);
            obj.transform.localScale = Vector3.one * baseScale;
            obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, baseRotateZ));
            itemManager.Init(dataList[i].Own);
            itemList.Add(obj);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Invoke("StopScroll", scrollingTime);
    }
    public void OnDrag(PointerEventData eventData)
    {
    }

    void StopScroll()
    {
        scrollRect.StopMovement();
    }

    void SetContentStatus()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            float distance = Mathf.Abs(itemList[i].transform.localPosition.x - (-scrollPanelRt.anchoredPosition.x + itemEdgeSpacing));
            if (distance <= itemEdgeSpacing)
            {
                // Within half a container of the centre, the scale grows to at most double
                // baseScale: with itemScaleScope 1 and edge 450, an item 225 away gets 1 + 0.5 =
                // 1.5 times baseScale.
                itemList[i].transform.localScale = Vector3.one * baseScale * (1 + Mathf.Clamp((1 - distance / (itemScaleScope * itemEdgeSpacing)), 0, 1));
            }
            else
            {
                itemList[i].transform.localScale = Vector3.one * baseScale;

            }
        }
        // containerWidth/2 equals itemEdgeSpacing, so this reduces to round(-x / itemSpacing): an
        // x of -640 with spacing 300 gives 2.
        currentIndex = Mathf.RoundToInt((-scrollPanelRt.anchoredPosition.x + containerWidth / 2 - itemEdgeSpacing) / itemSpacing);

        if (currentIndex >= 0 && currentIndex < itemList.Count)
        {
            // Each frame this eases the panel toward the exact offset of that item,
            // -index*itemSpacing; indexes outside the list during overscroll are not snapped.
            scrollPanelRt.anchoredPosition = Vector2.Lerp(scrollPanelRt.anchoredPosition, new Vector2(-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth / 2), scrollPanelRt.anchoredPosition.y), Time.deltaTime * 5);
        }

        if (currentIndex != lastIndex)
        {
            indexChangeDelegate();
        }

        lastIndex = currentIndex;
        float xPos = -scrollPanelRt.anchoredPosition.x;

        // The left arrow shows once the panel is at least half a spacing from the start, and the
        // right arrow hides within half a spacing of the far end.
        if (xPos >= itemSpacing / 2)
        {
            leftArrowRt.gameObject.SetActive(true);
        }
        else
        {
            leftArrowRt.gameObject.SetActive(false);
        }

        if (xPos >= panleWidth - containerWidth - itemSpacing / 2)
        {
            rightArrowRt.gameObject.SetActive(false);
        }
        else
        {
            rightArrowRt.gameObject.SetActive(true);
        }
    }

    public void OnItemChose()
    {
    }

    /// <summary>
    /// Only records the index; the panel moves to that item on the next Init.
    /// </summary>
    public void SetStartPosition(int index)
    {
        currentIndex = index;
    }

    /// <summary>
    /// The index follows the order of shoe entries in the equipment list.
    /// </summary>
    public void RefreshLock(int index)
    {
        itemList[index].GetComponent<ShoeItemManager>().Init(true);
    }
}
