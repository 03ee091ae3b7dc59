/*
 * Drives a horizontal weapon carousel on a ScrollRect. Init caches the child transforms, derives
 * spacing from the container width, builds the items once and wires the arrow buttons. Each frame,
 * Update enlarges items near the viewport center and turns the panel offset into CurrentIndex. It
 * then eases the panel onto that item, calls indexChangeDelegate when the index changes, and
 * toggles the arrows at the ends. itemList and weaponDataList1 share one order, so CurrentIndex
 * indexes both, and Init must run before the first Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using ZendaRa;
using UnityEngine.UI;

public class Gun1ScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

	RectTransform scrollPanelRt;

	RectTransform leftArrowRt;

	RectTransform rightArrowRt;

	[HideInInspector]
	public Action indexChangeDelegate;

	/// <summary>
	/// itemSpacing is container width divided by this, so it must be nonzero; width 600 and 3 gives
	/// 200.
	/// </summary>
	public int itemCountInContainer;

	public float scrollingTime;//停止拖动后到停止覆动所需时间

	public float itemScaleScope;//item缩放系数，值越大,缩放范围越广


	public float baseScale;//基本缩放比例
	public float baseRotateZ;


	#region
	ScrollRect scrollRect;

	[HideInInspector]
	public List<GameObject> itemList;

	[HideInInspector]
	public List<WeaponData> weaponDataList1;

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
	/// Once true, later Init calls keep the existing items and data list instead of loading again.
	/// </summary>
	[HideInInspector]
	public bool initOnce;

	public int CurrentIndex{
		get{
			return currentIndex;
		}
	}
	/// <summary>
	/// Only toggles the ScrollRect, so dragging stops while arrow clicks and per-frame snapping
	/// still move the panel.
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
			weaponDataList1 = new List<WeaponData>();
			LoadObjects();
			initOnce = true;
		}
		// Clearing first keeps repeated Init calls from stacking duplicate click handlers.
		rightArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		leftArrowRt.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		rightArrowRt.gameObject.GetComponent<Button>().onClick.AddListener(() =>
		{
			AudioManager.Instance.PlayTone("UI_Click");
			// A 0.8-spacing step rounds to the neighbouring index, and the snap finishes the move:
			// spacing 200, offset 0 to -160, round(0.8)=1.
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
		List<WeaponData> tempWeaponDataList = GameData.Instance.weaponDataList;
		int countInCompose = 0;
		for (int i = 0; i < tempWeaponDataList.Count; i++)
		{
			// Unowned Compose weapons get no item, and the width below excludes them: 10 weapons,
			// 2 skipped, spacing 200, width 600 gives 7*200+600=2000.
			if (tempWeaponDataList[i].Type == GunType.Compose && !tempWeaponDataList[i].Own)
			{
				countInCompose++;
			}
		}
		panleWidth = (tempWeaponDataList.Count - 1 - countInCompose) * itemSpacing + 2 * itemEdgeSpacing;
		contentRt.sizeDelta = new Vector2(panleWidth, contentRt.sizeDelta.y);
		int falseCount = 0;
		for (int i = 0; i < tempWeaponDataList.Count; i++)
		{
			if (tempWeaponDataList[i].Type == GunType.Compose && !tempWeaponDataList[i].Own)
			{
				falseCount++;
				continue;
			}
			obj = ResourceManager.Instance.GetObjectFromPool("View/HomeScene/gun_item", true, 5);
			obj.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["GunSpriteArray"][tempWeaponDataList[i].iconName[0]];
			obj.GetComponent<Image>().SetNativeSize();
			obj.transform.SetParent(contentRt, false);
			// Subtracting falseCount closes gaps, so with weapon 1 skipped, weapon 2 takes slot 1.
			obj.transform.localPosition = new Vector3((i - falseCount) * itemSpacing + itemEdgeSpacing, 0, 0);
			obj.transform.localScale = Vector3.one * baseScale;
			obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, baseRotateZ));
			itemList.Add(obj);
			weaponDataList1.Add(tempWeaponDataList[i]);
		}
	}


	#region  接口
	public void OnBeginDrag(PointerEventData eventData)
	{

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// Stops the ScrollRect's inertia after the delay so the per-frame snap settles the panel.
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
				// Scale is 2x base at the center, falling with distance over itemScaleScope
				// half-widths: width 600, scope 1, distance 150 gives 1.5x.
				itemList[i].transform.localScale = Vector3.one * baseScale * (1 + Mathf.Clamp(1 - dis / (itemScaleScope * itemEdgeSpacing), 0, 1f));
			}
			else
			{
				itemList[i].transform.localScale = Vector3.one * baseScale;
			}
		}
		#endregion

		#region 索引计算
		// The half-width terms cancel, leaving offset over spacing, rounded: -330 / 200 = 1.65, so
		// index 2.
		currentIndex = Mathf.RoundToInt((-scrollPanelRt.anchoredPosition.x + containerWidth / 2 - itemEdgeSpacing) / itemSpacing);
		#endregion

		#region 位置校正
		if (currentIndex >= 0 && currentIndex < itemList.Count)
		{
			// Each frame covers a deltaTime*5 share of the gap to -currentIndex*itemSpacing;
			// out-of-range indexes get no correction.
			scrollPanelRt.anchoredPosition = Vector2.Lerp(scrollPanelRt.anchoredPosition, new Vector2(-(currentIndex * itemSpacing + itemEdgeSpacing - containerWidth / 2), scrollPanelRt.anchoredPosition.y), Time.deltaTime * 5);
		}
		#endregion

		#region item选中回调
		if (currentIndex != lastIndex)
		{
			// There is no null check, so it must be assigned before Init. lastIndex starts at 0,
			// so a start index of 3 fires it on the first frame.
			indexChangeDelegate();
		}
		lastIndex = currentIndex;
		#endregion

		#region 动静选择箭头
		float transformPosX = -scrollPanelRt.anchoredPosition.x;
		if (transformPosX >= itemSpacing / 2)
		{
			leftArrowRt.gameObject.SetActive(true);
		}
		else
		{
			leftArrowRt.gameObject.SetActive(false);
		}

		// The last item's offset is panleWidth minus container width; the right arrow hides within
		// half a spacing of it (1400 hides from 1300).
		if (transformPosX >= (panleWidth - containerWidth - itemSpacing / 2))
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
	/// Only stores the index for Init to apply, because Update recomputes currentIndex from the
	/// panel position every frame.
	/// </summary>
	public void SetStartPosition(int index)
	{
		currentIndex = index;
	}
}
