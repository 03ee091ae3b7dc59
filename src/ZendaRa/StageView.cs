/*
 * Stage-select panel: it shows one floor button per chapter stage whose id starts with the digit
 * of the current difficulty, greys out difficulty buttons above the first digit of the player's
 * main-mission progress id, and moves background layers as the floor list scrolls. InitOnce runs
 * Init, which finds child objects, reads progress and builds the floors, then Register wires the
 * buttons. A difficulty button stores the choice in GunBloodGameData, destroys the floors, sets
 * HomeSceneManager's refresh and isChooseDifficulty flags and pops the view; OnExit destroys the
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
	public class StageView : BaseView
	{
		public static StageView Instance;
		public GameObject prefab;
		private Button returnBtn;
		private Button easyBtn;
		private Button normalBtn;
		private Button hardBtn;
		private List<ChapterData> chapterDataList;
		private Transform floorParent;
		private string highStageId;
		private string fightStageId;
		private int iHighStageId;
		private int iFightStageId;
		private Transform bgTran;
		private Transform bg1Tran;
		private ScrollRect scroRect;
		private List<GameObject> list;
		private float scroRect_MinHight;
		private float scroRect_MaxHight;
		private GameObject blackObj;
		private List<string> stageIdList;
		[HideInInspector]
		public bool isRefresh;

		/// <summary>
		/// Instance refers to this panel only while it is enabled and is null otherwise.
		/// </summary>
		void OnEnable()
		{
			Instance = this;
		}
		void OnDisable()
		{
			Instance = null;
		}

		public override void OnEnter(BaseContext context)
		{
			base.OnEnter(context);
		}
		public override void OnExit(BaseContext context)
		{
			base.OnExit(context);


			// The floor buttons are children of this panel and are destroyed with it.
			GameObject.Destroy(gameObject);
		}

		public override void OnPause(BaseContext context)
		{
			base.OnPause(context);
		}

		public override void OnResume(BaseContext context)
		{
			base.OnResume(context);
		}

		public override void InitOnce(BaseContext context)
		{
			base.InitOnce(context);

			// Init must come first because Register attaches listeners to the buttons Init looks
			// up.
			Init();
			Register();
		}

		private void Init()
		{
			returnBtn = transform.Find("box_2/Button_close").GetComponent<Button>();
			easyBtn = transform.Find("box_2/difficulty/easy").GetComponent<Button>();
			normalBtn = transform.Find("box_2/difficulty/normal").GetComponent<Button>();
			hardBtn = transform.Find("box_2/difficulty/hard").GetComponent<Button>();
			floorParent = transform.Find("box_2/floorbg/content").transform;
			bgTran = transform.Find("box_2/bg").transform;
			bg1Tran = transform.Find("box_2/bg1").transform;
			scroRect = transform.Find("box_2/floorbg").GetComponent<ScrollRect>();
			blackObj = transform.Find("black").gameObject;

			chapterDataList = GameData.Instance.chapterDataList;
			// Stage ids must be numeric strings, since both ids are parsed and compared as
			// integers below.
			highStageId = GameData.Instance.profileList[0].MainMissionProgress;
			fightStageId = GunBloodGameData.Instance.currentStageId;
			iHighStageId = int.Parse(highStageId);
			iFightStageId = int.Parse(fightStageId);

			list = new List<GameObject>();

			string s0 = highStageId.Substring(0, 1);
			// The digit is stored before the branch, so the else branch reads back this same value
			// and both branches grey the same buttons; only the first also resets
			// currentStageDifficulty from progress, while the second keeps the difficulty picked
			// with a difficulty button.
			PlayerPrefs.SetString("StageDifficulty", s0);
			if (HomeSceneManager.isChooseDifficulty == false)
			{
				// Digit "1" leaves only easy open, "2" easy and normal, "3" all three;
				// Button.enabled false blocks clicks and the grey sprite shows it, and any other
				// digit changes nothing.
				switch (s0)
				{
					case "1":
						GunBloodGameData.Instance.currentStageDifficulty = StageDifficulty.Easy;
						normalBtn.enabled = false;
						normalBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
						hardBtn.enabled = false;
						hardBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
						break;
					case "2":
						GunBloodGameData.Instance.currentStageDifficulty = StageDifficulty.Normal;
						hardBtn.enabled = false;
						hardBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
						break;
					case "3":
						GunBloodGameData.Instance.currentStageDifficulty = StageDifficulty.Hard;
						break;
				}
			}
			else//HomeScene下 选难度直接生成地板
			{
				switch (PlayerPrefs.GetString("StageDifficulty"))
				{
					case "1":
						normalBtn.enabled = false;
						normalBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
						hardBtn.enabled = false;
						hardBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
						break;
					case "2":
						hardBtn.enabled = false;
						hardBtn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
						break;
					case "3":
						break;
				}
			}

			// list[0] must exist, so the current difficulty needs at least one stage or this line
			// throws.
			GenerateFloor();
			list[0].GetComponent<ContentHelper>().OnPosChanged += OnPosChanged;
		}

		private void OnPosChanged(object sender, EventArgs args)
		{
			// The background follows the content's per-frame movement, clamped to y in [-999,
			// 4.6]; bg1 takes a tenth of bg's whole position, e.g. bg at (0, 4, 0) moved up 1
			// clamps to 4.6 and puts bg1 at (0, 0.46, 0).
			bgTran.position = new Vector3(bgTran.position.x, Mathf.Clamp(bgTran.position.y + list[0].GetComponent<ContentHelper>().deltaFramePos.y, -999, 4.6f), bgTran.position.z);
			bg1Tran.position = bgTran.position * 0.1f;
		}

		private void Register()
		{
			returnBtn.onClick.AddListener(OnCloseButtonClick);
			easyBtn.onClick.AddListener(OnEasyButtonClick);
			normalBtn.onClick.AddListener(OnNormalButtonClick);
			hardBtn.onClick.AddListener(OnHardButtonClick);
		}

		private void GenerateFloor()
		{
			stageIdList = new List<string>();
			// Stages keep chapter order; a stage is kept when its first character matches the
			// current difficulty's digit.
			for (int i = 0; i < chapterDataList.Count; i++)
			{
				for (int j = 0; j < chapterDataList[i].chapterList.Length; j++)
				{
					switch (GunBloodGameData.Instance.currentStageDifficulty)
					{
						case StageDifficulty.Easy:
							if (chapterDataList[i].chapterList[j].Substring(0, 1) == "1")
							{
								stageIdList.Add(chapterDataList[i].chapterList[j]);
							}
							break;
						case StageDifficulty.Normal:
							if (chapterDataList[i].chapterList[j].Substring(0, 1) == "2")
							{
								stageIdList.Add(chapterDataList[i].chapterList[j]);
							}
							break;
						case StageDifficulty.Hard:
							if (chapterDataList[i].chapterList[j].Substring(0, 1) == "3")
							{
								stageIdList.Add(chapterDataList[i].chapterList[j]);
							}
							break;
					}
				}
			}

			// One grid cell of height per stage, e.g. 20 stages with a 150-unit cell give 3000.
			floorParent.GetComponent<RectTransform>().sizeDelta = new Vector2(floorParent.GetComponent<RectTransform>().sizeDelta.x, stageIdList.Count * floorParent.GetComponent<GridLayoutGroup>().cellSize.y);

			for (int i = 0; i < stageIdList.Count; i++)
			{
				GameObject go = ResourceManager.Instance.GetObjectFromPool("View/HomeScene/Button_floor", true);
				go.transform.SetParent(floorParent);
				// SetParent keeps world transform by default, so local scale and position are
				// reset after parenting.
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				go.GetComponent<Button_floor>().Init(stageIdList[i]);
				// The last floor is labelled Rooftop (天台 in Chinese); the others are numbered,
				// e.g. index 0 reads "1 F".
				if (i == stageIdList.Count - 1)
				{
					switch (LTLocalization.LanguageType)
					{
						case LanguageType.CN:
							go.transform.Find("Text").GetComponent<Text>().text = "天台";
							break;
						default:
							go.transform.Find("Text").GetComponent<Text>().text = "Rooftop";
							break;
					}
				}
				else
				{
					go.transform.Find("Text").GetComponent<Text>().text = (i + 1) + " F";
				}
				list.Add(go);

				// Integer comparison with the progress id splits floors into locked (greater),
				// current (equal) and reached (smaller); with progress 2003, every hard 3xxx floor
				// is locked and every easy 1xxx floor counts as reached.
				int iStageId = int.Parse(stageIdList[i]);
				if (iStageId > iHighStageId)
				{
					go.GetComponent<Button>().enabled = false;
					// Sprite choice depends on position in the list: first, last or middle.
					if (i == 0)
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["004"];
					}
					else if (i == stageIdList.Count - 1)
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["008"];
					}
					else
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["006"];
					}
				}
				else if (iStageId == iHighStageId)
				{
					// The highlight is hidden at normal scale when the "3020" entry has Clear set,
					// and otherwise shown with the button enlarged to 1.1.
					if (GameData.Instance.stageDataDictionary["3020"].Clear)
					{
						go.transform.Find("huang").gameObject.SetActive(false);
						go.transform.localScale = Vector3.one;
					}
					else
					{
						go.transform.Find("huang").gameObject.SetActive(true);
						go.transform.localScale = Vector3.one * 1.1f;
					}
					go.transform.Find("Text").gameObject.SetActive(true);
					if (i == 0)
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["004"];
					}
					else if (i == stageIdList.Count - 1)
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["008"];
					}
					else
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["006"];
					}

					//滚动条下滑到正确位置
					if (HomeSceneManager.enterHomeSceneMode == EnterHomeSceneMode.EnterFromStageScene)
					{
						// Either entry mode scrolls the content to half its height, e.g. 1500 for
						// a 3000-unit list.
						floorParent.GetComponent<RectTransform>().anchoredPosition = new Vector3(floorParent.localPosition.x, floorParent.GetComponent<RectTransform>().sizeDelta.y / 2, 0);
					}
					else
					{
						floorParent.GetComponent<RectTransform>().anchoredPosition = new Vector3(floorParent.localPosition.x, floorParent.GetComponent<RectTransform>().sizeDelta.y / 2, 0);
					}
				}
				else
				{
					// After a difficulty change the content is also scrolled to half its height
					// while placing reached floors.
					if (HomeSceneManager.isChooseDifficulty == true)
					{
						floorParent.GetComponent<RectTransform>().anchoredPosition = new Vector3(floorParent.localPosition.x, floorParent.GetComponent<RectTransform>().sizeDelta.y / 2, 0);
						go.transform.Find("Text").gameObject.SetActive(true);
					}

					go.transform.Find("Text").gameObject.SetActive(true);
					if (i == 0)
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["005"];
					}
					else if (i == stageIdList.Count - 1)
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["008"];
					}
					else
					{
						go.GetComponent<Button>().image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["StageBtnSpriteArray"]["007"];
					}
				}
			}
		}

		private void OnCloseButtonClick()
		{
			AudioManager.Instance.PlayTone("UI_Click");
			// Clearing the flag makes the next Init derive the difficulty from progress again.
			HomeSceneManager.isChooseDifficulty = false;
			Singleton<ContextManager>.Instance.Pop();
		}

		private void OnEasyButtonClick()
		{
			AudioManager.Instance.PlayTone("UI_Click");
			// The chosen difficulty is set before the pop so the refreshed view keeps it, because
			// isChooseDifficulty true skips the reset in Init.
			GunBloodGameData.Instance.currentStageDifficulty = StageDifficulty.Easy;
			ClearFloor();
			HomeSceneManager.Instance.isRefresh = true;
			HomeSceneManager.isChooseDifficulty = true;
			Singleton<ContextManager>.Instance.Pop();
		}
		private void OnNormalButtonClick()
		{
			AudioManager.Instance.PlayTone("UI_Click");
			GunBloodGameData.Instance.currentStageDifficulty = StageDifficulty.Normal;
			ClearFloor();
			HomeSceneManager.Instance.isRefresh = true;
			HomeSceneManager.isChooseDifficulty = true;
			Singleton<ContextManager>.Instance.Pop();
		}
		private void OnHardButtonClick()
		{
			AudioManager.Instance.PlayTone("UI_Click");
			GunBloodGameData.Instance.currentStageDifficulty = StageDifficulty.Hard;
			ClearFloor();
			HomeSceneManager.Instance.isRefresh = true;
			HomeSceneManager.isChooseDifficulty = true;
			Singleton<ContextManager>.Instance.Pop();
		}

		//闪黑屏
		private IEnumerator FlashBlack()
		{
			// Shows the black overlay for 0.6 seconds; it only runs when started as a coroutine.
			blackObj.SetActive(true);
			yield return new WaitForSeconds(0.6f);
			blackObj.SetActive(false);
		}

		private void ClearFloor()
		{
			for (int i = 0; i < list.Count; i++)
			{
				// Destroy takes effect at the end of the frame, so the buttons remain visible
				// until then.
				Destroy(list[i]);
			}
			stageIdList.Clear();
		}
	}
}
