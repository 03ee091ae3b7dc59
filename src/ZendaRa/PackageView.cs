/*
 * Runs the bag screen. InitOnce looks up the UI parts by hierarchy path, binds GameData's
 * collections by reference and wires the buttons. On each enter, RefreshPackageItem destroys the
 * old slots and GeneratePackageItem builds one slot per owned non-gun record, splitting chips from
 * other items and sizing the scroll content. Clicking a slot calls ItemOnClick, which shows one
 * right-hand panel: compose for chips, use for consumables, description otherwise. Using or
 * composing changes record quantities directly, and composing rebuilds the list and posts a
 * ComposeFinished notification. In FightScene the view also pauses time while open and tracks the
 * player's HP.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using DG.Tweening;

namespace ZendaRa
{
    /// <summary>
    /// 背包界面视图类
    /// </summary>
    public class PackageView : BaseView
    {
        //返回按钮
        private Button ReturnBtn;
        //道具描述
        private GameObject descriptionObj;
        //道具使用
        private GameObject useObj;
        //碎片合成
        private GameObject composeObj;
        /// <summary>
        /// Parent of the bag slots. This is the same transform that scrollPanelRt is taken from.
        /// </summary>
        private Transform parentTran;
        /// <summary>
        /// 背包道具数据
        /// </summary>
        List<ItemRecordData> itemRecordDataList;
        /// <summary>
        /// Shared with GameData. DisplayCompose reads it to find the owned record of the compose
        /// target.
        /// </summary>
        Dictionary<string, ItemRecordData> itemRecordDictionary;
        /// <summary>
        /// 用于加载的合成碎片obj集合
        /// </summary>
        List<GameObject> composePackageList;
        /// <summary>
        /// Item definitions keyed by item id, holding name, description, type, stack limit
        /// OverlyLine and EffectCount. Also shared with GameData.
        /// </summary>
        Dictionary<string, ItemData> itemDataDictionary;
        /// <summary>
        /// After GeneratePackageItem, each slot here holds its own index in this list. DisplayUse
        /// stores that index and OnUseButtonClick uses it.
        /// </summary>
        List<GameObject> itemObjList;//用于加载的obj集合
        /// <summary>
        /// Recipes. Each has a target Id and up to five conditionId/conditionIdCount pairs, where
        /// "-1" marks an unused pair.
        /// </summary>
        List<ComposeData> composeDataList;
        /// <summary>
        /// Ingredient slots currently shown in the compose panel. DisplayCompose and
        /// DeleteComposeElements destroy them before the panel is redrawn.
        /// </summary>
        List<GameObject> composeElementsList;

        /// <summary>
        /// 用于加载的遮罩背景
        /// </summary>
        private GameObject bgUpObj;

        private RectTransform scrollPanelRt;
        private ScrollRect scrollRect;
        /// <summary>
        /// Content height computed for the current slot count in GeneratePackageItem.
        /// </summary>
        private float panleHigh;
        /// <summary>
        /// Viewport height, read once in Init. It is the base unit for sizing the content: each
        /// extra slot adds one twenty-fourth of it.
        /// </summary>
        private float containerHigh;

        private Text desceiptionText;
        private Text nameText;
        private Text desceiption1Text;
        private Image icon;
        private Button useBtn;

        /// <summary>
        /// Id of the consumable shown in the use panel. DisplayUse sets it and OnUseButtonClick
        /// reads it.
        /// </summary>
        private string itemId;
        /// <summary>
        /// Index into itemObjList of that consumable's slot. It is set alongside itemId.
        /// </summary>
        private int itemObjId;

        private Button composeItemBtn;
        private Transform composeParentTran;
        private Text composeNameText;
        private Text composeDesceiptionText;
        private Image composeIcon;
        private Image composeItemIcon;

        private Button composeBtn;

        /// <summary>
        /// Chip shown in the compose panel. GetComposeItemIdByComposeElementId reads this field
        /// instead of taking a parameter, so DisplayCompose sets it first.
        /// </summary>
        private string composeElemenetId;
        private int[] itemArrayId;

        /// <summary>
        /// Target id of the recipe that lists the shown chip, or "-1" when no recipe lists it.
        /// </summary>
        private string composeItemId;

        /// <summary>
        /// 合成道具框的整条线
        /// </summary>
        private GameObject lineObj;

        /// <summary>
        /// 标记是否已完成合成
        /// </summary>
        private bool isComposeFinished;

        public Action ComposeFinished;

        /// <summary>
        /// Assigned only when Init runs in FightScene, where its HP event drives OnHpChanged.
        /// </summary>
        private Character character;

        /// <summary>
        /// 界面进入
        /// </summary>
        public override void OnEnter(BaseContext context)
        {
            // Each time the bag opens, the right panel starts empty and the slots are rebuilt from
            // the current records, so counts changed elsewhere are shown.
            base.OnEnter(context);
            this.gameObject.SetActive(true);
            HideRightDisplayView();
            RefreshPackageItem();
            if (Singleton<SMSceneManager>.Instance.CurrentScene == "FightScene")
            {
                // In a fight, game time stops while the bag is open and the dimming background is
                // hidden. OnExit undoes the pause.
                TimeManager.Instance.Pause(true);
                bgUpObj.SetActive(false);
            }
        }

        /// <summary>
        /// 界面退出
        /// </summary>
        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            this.gameObject.SetActive(false);// 退出 隐藏自己
            // Matches the pause taken in OnEnter, so time only resumes for fights.
            if (Singleton<SMSceneManager>.Instance.CurrentScene == "FightScene")
            {
                TimeManager.Instance.UnPause(true);

            }
        }

        /// <summary>
        /// 界面暂停
        /// </summary>
        public override void OnPause(BaseContext context)
        {
            // Only defers to the base class; the view object is left active here.
            base.OnPause(context);
        }

        /// <summary>
        /// 界面恢复
        /// </summary>
        public override void OnResume(BaseContext context)
        {
            // Reactivates the view object once the context resumes.
            base.OnResume(context);
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// 加载资源并初始化
        /// </summary>
        public override void InitOnce(BaseContext context)
        {
            // Init must run before Register, because Register adds listeners to buttons that Init
            // looks up.
            base.InitOnce(context);
            Init();
            Register();
        }

        private void Init()
        {
            // Every lookup depends on the prefab's child hierarchy under box_2. A renamed node
            // makes Find return null, and the GetComponent call on it then throws.
            ReturnBtn = transform.Find("box_2/bg/Button_close").GetComponent<Button>();
            descriptionObj = transform.Find("box_2/packagedisplay/decription").gameObject;
            useObj = transform.Find("box_2/packagedisplay/use").gameObject;
            composeObj = transform.Find("box_2/packagedisplay/compose").gameObject;

            // Same node as scrollPanelRt below. Slots are parented to the scroll content itself.
            parentTran = transform.Find("box_2/packagebg/mask/content").transform;

            // The description panel's text sits on the panel object itself, not on a child.
            desceiptionText = transform.Find("box_2/packagedisplay/decription").GetComponent<Text>();
            nameText = transform.Find("box_2/packagedisplay/use/name").GetComponent<Text>();
            desceiption1Text = transform.Find("box_2/packagedisplay/use/description").GetComponent<Text>();
            icon = transform.Find("box_2/packagedisplay/use/icon").GetComponent<Image>();
            useBtn = transform.Find("box_2/packagedisplay/use/usebtn").GetComponent<Button>();

            composeItemBtn = transform.Find("box_2/packagedisplay/compose/composebg/item").GetComponent<Button>();
            composeNameText = transform.Find("box_2/packagedisplay/compose/name").GetComponent<Text>();
            composeDesceiptionText = transform.Find("box_2/packagedisplay/compose/description").GetComponent<Text>();
            composeIcon = transform.Find("box_2/packagedisplay/compose/icon").GetComponent<Image>();
            // composeItemIcon and composeItemBtn are on the same "composebg/item" object.
            composeItemIcon = transform.Find("box_2/packagedisplay/compose/composebg/item").GetComponent<Image>();
            composeBtn = transform.Find("box_2/packagedisplay/compose/composebtn").GetComponent<Button>();
            composeParentTran = transform.Find("box_2/packagedisplay/compose/composebg/elements").transform;

            lineObj = transform.Find("box_2/packagedisplay/compose/composebg/line1").gameObject;

            bgUpObj = transform.Find("box_2/bgup").gameObject;

            scrollPanelRt = transform.Find("box_2/packagebg/mask/content").GetComponent<RectTransform>();
            scrollRect = transform.Find("box_2/packagebg").GetComponent<ScrollRect>();
            // Captured once, so later size changes of the scroll area do not affect content
            // sizing.
            containerHigh = scrollRect.GetComponent<RectTransform>().sizeDelta.y;

            // These are GameData's own collection objects, so quantity changes made in this view
            // are visible to the rest of the game and the other way round.
            itemRecordDictionary = GameData.Instance.itemRecordDataDictionary;
            itemDataDictionary = GameData.Instance.itemDataDictionary;
            itemRecordDataList = GameData.Instance.itemRecordDataList;
            composeDataList = GameData.Instance.composeDataList;

            composePackageList = new List<GameObject>();
            itemObjList = new List<GameObject>();
            composeElementsList = new List<GameObject>();

            // The HP subscription is made only if the view is first initialised while FightScene
            // is current.
            if (Singleton<SMSceneManager>.Instance.CurrentScene == "FightScene")
            {
                character = GunBloodGameData.Instance.MainPlayer;
                character.ChangeHPEvent += OnHpChanged;
            }
        }

        /// <summary>
        /// Greys out and disables the use button whenever the player is at or above max HP, and
        /// restores it otherwise. It does this whichever item the use panel shows.
        /// </summary>
        void OnHpChanged(object sender,float value)
        {
            if (GunBloodGameData.Instance.MainPlayer.Blood >= GunBloodGameData.Instance.MainPlayer.MaxBlood)
            {
                useBtn.enabled = false;
                useBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
            }
            else
            {
                useBtn.enabled = true;
                useBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
            }
        }

        private void Register()
        {
            // Each listener is added once, since Register is only called from InitOnce.
            ReturnBtn.onClick.AddListener(OnReturnButtonClick);
            useBtn.onClick.AddListener(OnUseButtonClick);
            composeBtn.onClick.AddListener(OnComposeButtonClick);
        }

        /// <summary>
        /// 生成道具列表
        /// </summary>
        private void GeneratePackageItem()
        {
            // Expects the slot lists to be empty, which RefreshPackageItem ensures before calling
            // this.
            GameObject itemObj = Resources.Load("View/HomeScene/package_item") as GameObject;

            for (int i = 0; i < itemRecordDataList.Count; i++)
            {
                // Records with zero quantity and all Gun records get no slot.
                if (itemRecordDataList[i].Quantity > 0 && itemRecordDataList[i].Type != ItemType.Gun)
                {
                    GameObject obj = Instantiate<GameObject>(itemObj);
                    obj.transform.SetParent(parentTran);
                    obj.transform.localScale = Vector3.one;
                    // The icon comes from the "bagpack" sprite collection keyed by item id, so
                    // that collection must contain every item id listed in the records.
                    obj.transform.Find("icon").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][itemRecordDataList[i].ItemID];
                    if (itemRecordDataList[i].Type == ItemType.Compound_Chip)
                    {
                        // Chip slots are collected in composePackageList, which
                        // IsHadElementByComposeElementId and DeletePackageComposeElements search.
                        // They are initialised with the record index i.
                        composePackageList.Add(obj);
                        obj.GetComponent<Package_item>().Init(itemRecordDataList[i].ItemID, itemRecordDataList[i].Type, i, ItemOnClick);
                    }
                    else
                    {
                        // Other slots are initialised by the loop below. Its last pass gives the
                        // new slot its own index in itemObjList.
                        itemObjList.Add(obj);
                    }

                    for (int j = 0; j < itemObjList.Count; j++)
                    {
                        obj.GetComponent<Package_item>().Init(itemRecordDataList[i].ItemID, itemRecordDataList[i].Type, j, ItemOnClick);
                    }
                }
            }

            // Content height grows by one twenty-fourth of the viewport height for each slot
            // beyond the first, or beyond the second when both kinds exist. Example: viewport 480
            // with 5 consumables and no chips gives (5 - 1) * 20 + 480 = 880. With 3 chips and 2
            // others it gives (5 - 2) * 20 + 480 = 540.
            if (composePackageList.Count > 0 || itemObjList.Count > 0)
            {
                RectTransform s = scrollRect.content;

                if (composePackageList.Count > 0 && itemObjList.Count == 0)
                {
                    panleHigh = (composePackageList.Count + itemObjList.Count - 1) * (containerHigh / 24) + containerHigh;
                }
                else if (itemObjList.Count > 0 && composePackageList.Count == 0)
                {
                    panleHigh = (composePackageList.Count + itemObjList.Count - 1) * (containerHigh / 24) + containerHigh;
                }
                else
                {
                    panleHigh = (composePackageList.Count + itemObjList.Count - 2) * (containerHigh / 24) + containerHigh;
                }

                // After a compose, the content is positioned by half its new height. Otherwise it
                // is positioned by a fixed offset minus half the growth over the previous content
                // height, which must be read before the size is set below.
                if (isComposeFinished)
                {
                    scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x, -panleHigh/2);
                    // One-shot flag, set by OnComposeButtonClick and cleared here.
                    isComposeFinished = false;
                }
                else
                {
                    scrollPanelRt.anchoredPosition = new Vector2(scrollPanelRt.anchoredPosition.x, -301.500f - ((panleHigh - s.sizeDelta.y)/2));
                }


                // The new height is applied only after the position above used the old one.
                s.sizeDelta = new Vector2(s.sizeDelta.x, panleHigh);

                // Scrolling is switched on only for more than 20 slots. RefreshPackageItem removes
                // the old slots with DestroyImmediate, so they are not counted here.
                if (s.childCount > 20)
                {
                    scrollRect.enabled = true;
                }
                else
                {
                    scrollRect.enabled = false;
                }
            }
        }

        private void OnReturnButtonClick()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Closes the bag by popping its context off the ContextManager stack.
            Singleton<ContextManager>.Instance.Pop();
        }

        private void ItemOnClick(string itemId, ItemType type, int id)
        {
            // The id argument matters only for Consume slots, where it is the itemObjList index.
            // Unable and every other non-chip type show the same description panel.
            switch (type)
            {
                case ItemType.Compound_Chip:
                    descriptionObj.SetActive(false);
                    useObj.SetActive(false);
                    composeObj.SetActive(true);
                    DisplayCompose(itemId);
                    break;
                case ItemType.Consume:
                    descriptionObj.SetActive(false);
                    useObj.SetActive(true);
                    composeObj.SetActive(false);
                    DisplayUse(itemId, id);
                    break;
                case ItemType.Unable:
                    descriptionObj.SetActive(true);
                    useObj.SetActive(false);
                    composeObj.SetActive(false);
                    DisplayDescription(itemId);
                    break;
                default:
                    descriptionObj.SetActive(true);
                    useObj.SetActive(false);
                    composeObj.SetActive(false);
                    DisplayDescription(itemId);
                    break;
            }
        }

        /// <summary>
        /// 消耗品使用按钮监听响应
        /// </summary>
        private void OnUseButtonClick()
        {
            // Acts on every Consume record whose id equals itemId. It takes one from the quantity
            // first, then applies the item's EffectCount.
            AudioManager.Instance.PlayTone("UI_Click");

            for (int i = 0; i < GameData.Instance.itemRecordDataList.Count; i++)
            {
                if (GameData.Instance.itemRecordDataList[i].ItemID == itemId
                    && GameData.Instance.itemRecordDataList[i].Type == ItemType.Consume)
                {
                    GameData.Instance.itemRecordDataList[i].Quantity--;
                    // For ids "100", "101" and "102", the matching EffectCount is added to the
                    // Gold of profile "0".
                    switch (GameData.Instance.itemRecordDataList[i].ItemID)
                    {
                        case "100":
                            GameData.Instance.profileDictionary["0"].Gold += (int)itemDataDictionary["100"].EffectCount;
                            break;
                        case "101":
                            GameData.Instance.profileDictionary["0"].Gold += (int)itemDataDictionary["101"].EffectCount;
                            break;
                        case "102":
                            GameData.Instance.profileDictionary["0"].Gold += (int)itemDataDictionary["102"].EffectCount;
                            break;
                    }

                    // For ids "104", "105" and "106", if Blood is below MaxBlood, Blood plus
                    // EffectCount is passed to SetBlood; otherwise MaxBlood is passed. Example:
                    // Blood 80, MaxBlood 100 and EffectCount 30 pass 110.
                    switch (GameData.Instance.itemRecordDataList[i].ItemID)
                    {
                        case "104":
                            if (GunBloodGameData.Instance.MainPlayer.Blood >= GunBloodGameData.Instance.MainPlayer.MaxBlood)
                            {
                                GunBloodGameData.Instance.MainPlayer.SetBlood(GunBloodGameData.Instance.MainPlayer.MaxBlood, false);
                            }
                            else
                            {
                                GunBloodGameData.Instance.MainPlayer.SetBlood(GunBloodGameData.Instance.MainPlayer.Blood + itemDataDictionary["104"].EffectCount, false);
                            }
                            break;
                        case "105":
                            if (GunBloodGameData.Instance.MainPlayer.Blood >= GunBloodGameData.Instance.MainPlayer.MaxBlood)
                            {
                                GunBloodGameData.Instance.MainPlayer.SetBlood(GunBloodGameData.Instance.MainPlayer.MaxBlood, false);
                            }
                            else
                            {
                                GunBloodGameData.Instance.MainPlayer.SetBlood(GunBloodGameData.Instance.MainPlayer.Blood + itemDataDictionary["105"].EffectCount, false);
                            }
                            break;
                        case "106":
                            if (GunBloodGameData.Instance.MainPlayer.Blood >= GunBloodGameData.Instance.MainPlayer.MaxBlood)
                            {
                                GunBloodGameData.Instance.MainPlayer.SetBlood(GunBloodGameData.Instance.MainPlayer.MaxBlood, false);
                            }
                            else
                            {
                                GunBloodGameData.Instance.MainPlayer.SetBlood(GunBloodGameData.Instance.MainPlayer.Blood + itemDataDictionary["106"].EffectCount, false);
                            }
                            break;
                    }

                    // Updates the slot label through the itemObjList index captured by DisplayUse.
                    itemObjList[itemObjId].GetComponent<Package_item>().RefreshCount(itemId, ItemType.Consume);

                    // At zero the slot object is destroyed and the use panel is closed. The list
                    // entry is replaced only at the next RefreshPackageItem.
                    if (GameData.Instance.itemRecordDataList[i].Quantity == 0)
                    {
                        Destroy(itemObjList[itemObjId]);
                        useObj.SetActive(false);
                    }
                }
            }
        }

        private void OnComposeElementButtonClick(string id)
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Opens a PackageItemContext on top of the bag for the clicked ingredient id.
            Singleton<ContextManager>.Instance.Push(new PackageItemContext(id));
        }

        private void OnComposeItemButtonClick(string id)
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Same as for an ingredient, but for the compose target shown in the panel.
            Singleton<ContextManager>.Instance.Push(new PackageItemContext(id));
        }

        private void OnComposeButtonClick()
        {
            // Set first, so the rebuild triggered through GenerateComposeItemObj uses the
            // post-compose scroll position.
            isComposeFinished = true;
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Push(new ComposeItemContext(composeItemId));
            // Order matters. DeletePackageComposeElements walks composePackageList, so it must run
            // before GenerateComposeItemObj rebuilds the slots and clears that list.
            DeleteComposeElements();
            DeletePackageComposeElements();
            GenerateComposeItemObj();
            HideRightDisplayView();

            // composeItemId is not changed by the rebuild, so the target's type can still be
            // looked up here.
            ItemType type = itemDataDictionary[composeItemId].Type;

            // Listeners registered for "ComposeFinished" receive the target's ItemType.
            Singleton<EventCenter>.Instance.PostNotification("ComposeFinished", this,
               new ComposeFinishedEventArgs(type));
        }

        private void HideRightDisplayView()
        {
            // descriptionObj is left as it is. ItemOnClick sets all three panels explicitly.
            composeObj.SetActive(false);
            useObj.SetActive(false);
        }

        #region 展示道具详情

        /// <summary>
        /// 展示道具详情
        /// </summary>
        private void DisplayDescription(string id)
        {
            // Shows only the item's Description. Name and icon are not part of the description
            // panel.
            desceiptionText.text = itemDataDictionary[id].Description;
        }

        #endregion

        #region 展示消耗品

        /// <summary>
        /// 展示消耗品
        /// </summary>
        private void DisplayUse(string eid,int id)
        {
            // Stores the id and slot index for OnUseButtonClick, then fills the panel from the
            // item definition and the "bagpack" sprite.
            itemId = eid;
            itemObjId = id;
            nameText.text = itemDataDictionary[eid].Name;
            icon.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][eid];
            icon.SetNativeSize();
            desceiption1Text.text = itemDataDictionary[eid].Description;

            // In HomeScene, ids "104", "105" and "106" get a grey, disabled button, and other
            // consumables get an enabled red one.
            if (Singleton<SMSceneManager>.Instance.CurrentScene == "HomeScene")
            {
                if (eid == "104" || eid == "105" || eid == "106")
                {
                    useBtn.enabled = false;
                    useBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                }
                else
                {
                    useBtn.enabled = true;
                    useBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                }
            }
            else if (Singleton<SMSceneManager>.Instance.CurrentScene == "FightScene")
            {
                // In FightScene the button changes here only when Blood equals MaxBlood. Otherwise
                // it keeps the state last set, for example by OnHpChanged. In any other scene it
                // is not touched.
                if (GunBloodGameData.Instance.MainPlayer.Blood == GunBloodGameData.Instance.MainPlayer.MaxBlood)
                {
                    if (eid == "104" || eid == "105" || eid == "106")
                    {
                        useBtn.enabled = false;
                        useBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                    }
                    else
                    {
                        useBtn.enabled = true;
                        useBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                    }
                }
            }
        }
        #endregion

        #region 展示合成碎片

        /// <summary>
        /// 展示合成碎片
        /// </summary>
        private void DisplayCompose(string eid)
        {
            // Must be set before GetComposeItemIdByComposeElementId runs, because that method
            // reads this field.
            composeElemenetId = eid;
            composeNameText.text = itemDataDictionary[eid].Name;
            composeDesceiptionText.text = itemDataDictionary[eid].Description;
            composeItemId = GetComposeItemIdByComposeElementId();

            composeIcon.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][eid];
            composeIcon.SetNativeSize();
            composeItemIcon.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][composeItemId];
            composeItemIcon.SetNativeSize();

            composeItemBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][itemDataDictionary[composeItemId].Id];
            composeItemBtn.gameObject.GetComponent<Compose_item>().Init(composeItemId, OnComposeItemButtonClick);

            // One flag per requirement. A single false disables the compose button.
            List<bool> items = new List<bool>();

            List<ComposeElement> compose = GetComposeElementByComposeItemId(composeItemId);

            GameObject element_item = Resources.Load("View/HomeScene/element_item") as GameObject;

            //加载条线
            if (compose.Count > 0)
            {
                // The connector line width is fixed for 2, 3 or 4 ingredients. Any other count
                // keeps the previous width.
                switch (compose.Count)
                {
                    case 2:
                        lineObj.GetComponent<RectTransform>().sizeDelta = new Vector2(235, 5);
                        break;
                    case 3:
                        lineObj.GetComponent<RectTransform>().sizeDelta = new Vector2(312, 5);
                        break;
                    case 4:
                        lineObj.GetComponent<RectTransform>().sizeDelta = new Vector2(350, 5);
                        break;
                }

                // The previous recipe's ingredient slots are destroyed only when the new recipe
                // has ingredients.
                for (int i = 0; i < composeElementsList.Count; i++)
                {
                    Destroy(composeElementsList[i]);
                }
            }

            for (int i = 0; i < compose.Count; i++)
            {
                composeItemBtn.enabled = true;

                GameObject obj = Instantiate<GameObject>(element_item);
                obj.transform.SetParent(composeParentTran);
                obj.transform.localScale = Vector3.one;
                composeElementsList.Add(obj);
                // Ownership here means a chip slot exists in composePackageList, that is, the chip
                // had a positive quantity when the list was last built.
                bool isHaveElement = IsHadElementByComposeElementId(compose[i].composeElementId);
                // An ingredient is satisfied only if it is owned and its Compound_Chip record
                // holds at least the required count. Example: need 3, have 2 gives false. An
                // ingredient with no Compound_Chip record adds no flag and its slot is not
                // initialised.
                for (int j = 0; j < GameData.Instance.itemRecordDataList.Count; j++)
                {
                    if (GameData.Instance.itemRecordDataList[j].ItemID == compose[i].composeElementId
                        && GameData.Instance.itemRecordDataList[j].Type == ItemType.Compound_Chip)
                    {
                        if (isHaveElement && GameData.Instance.itemRecordDataList[j].Quantity >= compose[i].composeElementCount)
                        {
                            items.Add(true);
                        }
                        else
                        {
                            items.Add(false);
                        }

                        obj.GetComponent<Compose_element>().Init(compose[i].composeElementId,compose[i].composeElementCount, isHaveElement, OnComposeElementButtonClick);
                    }
                }
            }

            ItemRecordData composeRecord;
            // Non-gun targets also block composing when they have no record or the owned count has
            // reached OverlyLine. Example: OverlyLine 99 and quantity 99 add a false. Gun targets
            // skip this check, since composing them only marks them owned.
            if (itemDataDictionary[composeItemId].Type != ItemType.Gun
                && (!itemRecordDictionary.TryGetValue(composeItemId, out composeRecord) || composeRecord.Quantity >= itemDataDictionary[composeItemId].OverlyLine))
            {
                items.Add(false);
            }

            // The loop stops at the first false and leaves the button grey. If the list is empty,
            // the button keeps its previous state.
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] == false)
                {
                    composeBtn.enabled = false;
                    composeBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                    break;
                }
                else
                {
                    composeBtn.enabled = true;
                    composeBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                }
            }
        }

        /// <summary>
        /// 判断玩家是否拥有某一个合成碎片
        /// </summary>
        private bool IsHadElementByComposeElementId(string id)
        {
            // Checks slot objects rather than records, so the answer reflects the list built by
            // the last GeneratePackageItem.
            for (int j = 0; j < composePackageList.Count; j++)
            {
                if (composePackageList[j].GetComponent<Package_item>().itemId == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过合成碎片id获得对应的目标合成道具id
        /// </summary>
        private string GetComposeItemIdByComposeElementId()
        {
            // Returns the Id of the first recipe, in list order, with any condition equal to the
            // current chip. Conditions holding "-1" are skipped. If no recipe matches, it returns
            // "-1".
            for (int i = 0; i < composeDataList.Count; i++)
            {
                if (composeDataList[i].conditionId1 != "-1" && composeDataList[i].conditionId1 == composeElemenetId)
                {
                    return composeDataList[i].Id;
                }

                if (composeDataList[i].conditionId2 != "-1" && composeDataList[i].conditionId2 == composeElemenetId)
                {
                    return composeDataList[i].Id;
                }

                if (composeDataList[i].conditionId3 != "-1" && composeDataList[i].conditionId3 == composeElemenetId)
                {
                    return composeDataList[i].Id;
                }

                if (composeDataList[i].conditionId4 != "-1" && composeDataList[i].conditionId4 == composeElemenetId)
                {
                    return composeDataList[i].Id;
                }

                if (composeDataList[i].conditionId5 != "-1" && composeDataList[i].conditionId5 == composeElemenetId)
                {
                    return composeDataList[i].Id;
                }
            }
            return "-1";
        }

        /// <summary>
        /// 通过合成道具id获得对应的合成碎片集合
        /// </summary>
        private List<ComposeElement> GetComposeElementByComposeItemId(string id)
        {
            // Appends each non-"-1" condition in order 1 to 5 with its count. If several recipes
            // share the id, the ingredients of all of them are appended. An unknown id gives an
            // empty list.
            List<ComposeElement> elements = new List<ComposeElement>();
            for (int i = 0; i < composeDataList.Count; i++)
            {
                if (composeDataList[i].Id == id)
                {
                    if (composeDataList[i].conditionId1 != "-1")
                    {
                        ComposeElement e1 = new ComposeElement();
                        e1.composeElementId = composeDataList[i].conditionId1;
                        e1.composeElementCount = composeDataList[i].conditionIdCount1;
                        elements.Add(e1);
                    }
                    if (composeDataList[i].conditionId2 != "-1")
                    {
                        ComposeElement e2 = new ComposeElement();
                        e2.composeElementId = composeDataList[i].conditionId2;
                        e2.composeElementCount = composeDataList[i].conditionIdCount2;
                        elements.Add(e2);
                    }
                    if (composeDataList[i].conditionId3 != "-1")
                    {
                        ComposeElement e3 = new ComposeElement();
                        e3.composeElementId = composeDataList[i].conditionId3;
                        e3.composeElementCount = composeDataList[i].conditionIdCount3;
                        elements.Add(e3);
                    }

                    if (composeDataList[i].conditionId4 != "-1")
                    {
                        ComposeElement e4 = new ComposeElement();
                        e4.composeElementId = composeDataList[i].conditionId4;
                        e4.composeElementCount = composeDataList[i].conditionIdCount4;
                        elements.Add(e4);
                    }

                    if (composeDataList[i].conditionId5 != "-1")
                    {
                        ComposeElement e5 = new ComposeElement();
                        e5.composeElementId = composeDataList[i].conditionId5;
                        e5.composeElementCount = composeDataList[i].conditionIdCount5;
                        elements.Add(e5);
                    }
                }
            }
            return elements;
        }

        /// <summary>
        /// 删除合成展示界面上所显示的碎片obj和按钮监听
        /// </summary>
        private void DeleteComposeElements()
        {
            // Also disables the target button. DisplayCompose re-enables it only for a recipe that
            // has ingredients.
            for (int i = 0; i < composeElementsList.Count; i++)
            {
                Destroy(composeElementsList[i]);
            }
            composeItemBtn.enabled = false;
        }

        /// <summary>
        /// 消耗背包里拥有的合成碎片
        /// </summary>
        private void DeletePackageComposeElements()
        {
            // For each ingredient with a chip slot, subtracts the required count from its
            // Compound_Chip record. Example: have 5 and need 3 leaves 2 and refreshes the label;
            // have 3 and need 3 leaves 0 and destroys the slot.
            List<ComposeElement> compose = GetComposeElementByComposeItemId(composeItemId);
            for (int i = 0; i < compose.Count; i++)
            {
                for (int j = 0; j < composePackageList.Count; j++)
                {
                    if (composePackageList[j].GetComponent<Package_item>().itemId == compose[i].composeElementId)
                    {
                        for (int k = 0; k < GameData.Instance.itemRecordDataList.Count; k++)
                        {
                            if (GameData.Instance.itemRecordDataList[k].ItemID == compose[i].composeElementId
                                && GameData.Instance.itemRecordDataList[k].Type == ItemType.Compound_Chip)
                            {
                                GameData.Instance.itemRecordDataList[k].Quantity -= compose[i].composeElementCount;

                                if (GameData.Instance.itemRecordDataList[k].Quantity == 0)
                                {
                                    Destroy(composePackageList[j]);
                                }
                                else
                                {
                                    composePackageList[j].GetComponent<Package_item>().RefreshCount(compose[i].composeElementId, ItemType.Compound_Chip);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据合成道具Id生成道具obj
        /// </summary>
        private void GenerateComposeItemObj()
        {

            // A Gun target is marked owned in weaponDataDictionary.
            if (itemDataDictionary[composeItemId].Type == ItemType.Gun)
            {
                GameData.Instance.weaponDataDictionary[composeItemId].Own = true;
            }

            // Only Compound_Full or Consume records of the target gain one here.
            for (int i = 0; i < GameData.Instance.itemRecordDataList.Count; i++)
            {
                if (GameData.Instance.itemRecordDataList[i].ItemID == composeItemId)
                {
                    if (GameData.Instance.itemRecordDataList[i].Type == ItemType.Compound_Full
                        || GameData.Instance.itemRecordDataList[i].Type == ItemType.Consume)
                    {
                        // Compares with != against OverlyLine, so a record already at the limit is
                        // left unchanged. Example: OverlyLine 10 and quantity 9 gives 10, while
                        // quantity 10 stays 10.
                        if (GameData.Instance.itemRecordDataList[i].Quantity !=
                            GameData.Instance.itemDataDictionary[GameData.Instance.itemRecordDataList[i].ItemID].OverlyLine)
                        {
                            GameData.Instance.itemRecordDataList[i].Quantity++;
                        }
                    }
                }
            }

            // The rebuild runs while isComposeFinished is still set, so the content is positioned
            // by half its height.
            RefreshPackageItem();
        }

        /// <summary>
        /// 按背包当前数据重建道具列表
        /// </summary>
        private void RefreshPackageItem()
        {
            // DestroyImmediate removes the old slots at once, so the child count checked in
            // GeneratePackageItem includes only the new slots.
            for (int i = 0; i < itemObjList.Count; i++)
            {
                DestroyImmediate(itemObjList[i]);
            }
            for (int j = 0; j < composePackageList.Count; j++)
            {
                DestroyImmediate(composePackageList[j]);
            }

            // Clearing both lists keeps GeneratePackageItem's indices and counts starting from
            // zero.
            itemObjList.Clear();
            composePackageList.Clear();

            GeneratePackageItem();
        }
        #endregion
    }
}
