/*
 * Runs a horizontal helmet carousel on a ScrollRect. Init reads the layout, builds one pooled item
 * per helmet once and binds the arrow buttons. Each frame, Update scales items by their distance
 * from the viewport center and derives CurrentIndex from the panel offset. It eases the panel onto
 * that index, calls indexChangeDelegate on a change and hides each arrow near its end. Items
 * follow the helmet order of GameData's equipment list, which RefreshLock indexes into, and Init
 * must run before the first Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using ZendaRa;
using UnityEngine.UI;

public class HelmetScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

	RectTransform scrollPanelRt;

	RectTransform leftArrowRt;

	RectTransform rightArrowRt;

	[HideInInspector]
	public Action indexChangeDelegate;

	/// <summary>
	/// Divides the container width into itemSpacing, so it must be nonzero; width 600 and 3 gives
	/// 200.
	/// </summary>
	public int itemCountInContainer;

	public float scrollingTime;//停止拖动后到停止覆动所需时间

	public float itemScaleScope;//item缩放系数，值越大,缩放范围越广

	
	public float baseScale;//基本缩放比例
	public float baseRotateZ;


	#region
	ScrollRect scrollRect;

	List<GameObject> itemList;

	float containerWidth;

	float itemEdgeSpacing;//container中 边缘item到边缘的距离

	float itemSpacing;//item之间间距

	int currentIndex;

	int lastIndex;//区分当前索引变化了但是currentIndex还没赋值

	[HideInInspector]
	bool scrollDisable;


	#endregion

	float panleWidth;


	GameObject obj;

	/// <summary>
	/// Keeps later Init calls from loading a second set of items.
	/// </summary>
	bool initOnce;

	public int CurrentIndex{
		get{
			return currentIndex;
		}
	}
	/// <summary>
	/// Turns off only the ScrollRect, so dragging stops while arrows and snapping still move the
	/// panel.
	/// </summary>
	public bool ScrollDisable
	{
		get
		{
			return scrollDisable;
		}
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
	public void Init()
	{

		scrollPanelRt = transform.Find("mask/Panel").GetComponent<RectTransform>();
		leftArrowRt = transform.Find("left_arrow").GetComponent<RectTransform>();
		rightArrowRt = transform.Find("right_arrow").GetComponent<RectTransform>();
		scrollRect = GetComponent<ScrollRect>();

		containerWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
		itemEdgeSpacing = containerWidth / 2;
		itemSpacing = containerWidth / itemCountInContainer;

		if (!initOnce)
		{
		
			LoadObjects();
			initOnce = true;
		}
		// Clearing listeners before adding keeps repeated Init calls from stacking handlers.
		rightArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		leftArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		rightArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(() =>
		{
			AudioManager.Instance.PlayTone("UI_Click");
			// A 0.8-spacing step rounds to the adjacent index, and the snap completes it: spacing
			// 200, 0 to -160, round(0.8)=1.
			scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x - itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
		});
		leftArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(() =>
		{
			AudioManager.Instance.PlayTone("UI_Click");
			scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x + itemSpacing * 0.8f, scrollPanelRt.anchoredPosition.y);
		});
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
		List<EquipData> tmepEquipList = GameData.Instance.equipDataList;
		List<EquipData> equipDataList = new List<EquipData>();

		for (int i = 0; i < tmepEquipList.Count; i++)
		{
			// Only helmet-slot equipment is shown, and it keeps its order from the source list.
			if (tmepEquipList[i].position == EquipPartType.Helmet)
			{
				equipDataList.Add(tmepEquipList[i]);
			}
		}
		// Spans the first to the last item center plus half a container per side: 5 helmets,
		// spacing 200, width 600 gives 1400.
		panleWidth = (equipDataList.Count - 1) * itemSpacing + 2 * itemEdgeSpacing;
		contentRt.sizeDelta = new Vector2(panleWidth, contentRt.sizeDelta.y);
		for (int i = 0; i < equipDataList.Count; i++)
		{
			obj = ResourceManager.Instance.GetObjectFromPool("View/HomeScene/helmet_item", true, 5,typeof(HelmetItemManager));
			HelmetItemManager helmetItemManager = obj.GetComponent<HelmetItemManager>();
			obj.transform.Find("bgdown/profile").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["equip"][equipDataList[i].iconName[0]];
			obj.transform.Find("bgdown/profile").GetComponent<Image>().SetNativeSize();
			obj.transform.Find("name").GetComponent<Text>().text = equipDataList[i].name;
			obj.transform.SetParent(contentRt, false);
			// Items sit 20 units above the content's origin line.
			obj.transform.localPosition = new Vector3(i * itemSpacing + itemEdgeSpacing,20, 0);
			obj.transform.localScale = Vector3.one * baseScale;
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, baseRotateZ));
			// Unowned helmets show the lock mark; RefreshLock can clear it later.
			helmetItemManager.Init(equipDataList[i].Own);
			itemList.Add(obj);
		}
	}


	#region  接口
	public void OnBeginDrag(PointerEventData eventData)
	{

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// After the delay, inertia is stopped so the per-frame snap settles the panel.
		Invoke("StopScroll", scrollingTime);
	}

	public void OnDrag(PointerEventData eventData)
	{

	}

	void StopScroll()
	{
		scrollRect.StopMovement();
	}

	#endregion
	void SetContentStatus()
	{
		#region 动态改变item状态
		for (int i = 0; i < itemList.Count; i++)
		{
			float dis = Mathf.Abs(itemList[i].transform.localPosition.x - (-scrollPanelRt.anchoredPosition.x + itemEdgeSpacing));
			if (dis <= itemEdgeSpacing)
			{
				// Scale is 2x base at the center, shrinking with distance: width 600, scope 1,
				// distance 150 gives 1.5x.
				itemList[i].transform.localScale = Vector3.one * baseScale * (1 + Mathf.Clamp(1 - dis / (itemScaleScope * itemEdgeSpacing), 0, 1f));
			}
			else
			{
				itemList[i].transform.localScale = Vector3.one * baseScale;
			}
		}
		#endregion

		#region 索引计算
		// The half-width terms cancel, giving -offset / spacing rounded: -330 / 200 = 1.65, so 2.
		currentIndex = Mathf.RoundToInt((-scrollPanelRt.anchoredPosition.x + containerWidth / 2 - itemEdgeSpacing) / itemSpacing);
		#endregion

		#region 位置校正
		if (currentIndex >= 0 && currentIndex < itemList.Count)
		{
			// Each frame closes a deltaTime*5 share of the gap to the item; out-of-range indexes
			// are left alone.
			scrollPanelRt.anchoredPosition = Vector2.Lerp(scrollPanelRt.anchoredPosition, new Vector2(-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth / 2), scrollPanelRt.anchoredPosition.y), Time.deltaTime*5);
		}
		#endregion

		#region item选中回调
		if (currentIndex != lastIndex)
		{
			// Called without a null check, so it must be assigned before Init; a nonzero start
			// index fires it on the first frame.
			indexChangeDelegate();
		}
		lastIndex = currentIndex;
		#endregion

		#region 动静选择箭头
		float transformPosX = -scrollPanelRt.anchoredPosition.x;
		if (transformPosX >= itemSpacing/2)
		{
			leftArrowRt.gameObject.SetActive(true);
		}
		else
		{
			leftArrowRt.gameObject.SetActive(false);
		}

		// The right arrow hides within half a spacing of the last item's offset, panleWidth minus
		// container width.
		if (transformPosX >= (panleWidth - containerWidth-itemSpacing/2))
		{
			rightArrowRt.gameObject.SetActive(false);
		}
		else
		{
			rightArrowRt.gameObject.SetActive(true);
		}
		#endregion
	}

	public void OnItemChose()
	{
	}



	/// <summary>
	/// Only Init applies this, since Update recomputes currentIndex every frame.
	/// </summary>
	public void SetStartPosition(int index)
	{
		currentIndex = index;
	}

	/// <summary>
	/// index is an itemList position, in the same order as the filtered helmets; it must lie in
	/// range.
	/// </summary>
	public void RefreshLock(int index)
	{
		itemList[index].GetComponent<HelmetItemManager>().Init(true);
	}
}
