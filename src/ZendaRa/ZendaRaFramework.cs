/*
 * Boots the game through a persistent manager. Start runs a coroutine that loads ZendaRaData from
 * Resources and adds GameData and a TimeManager. It sets the time stamp from the server or the
 * local clock, adds the audio, claim timer, plugin and IAP components, and reports the outcome
 * through loadEvent. While the server time request runs, progress mirrors its progress. The
 * rate-us and notification flags are cached in fields and persisted to PlayerPrefs as 1 or 0.
 */
using System;
using System.Collections;
using ZendaRa;
using UnityEngine;

namespace ZendaRa
{
    public class ZendaRaFramework : BaseManager
    {
        public static string KEY_ALLOW_RATE_US = "allow_rate_us";
        /// <summary>
        /// Seconds, compared with summed Time.deltaTime, so the server time request is abandoned
        /// once about 20 seconds of frame time have passed.
        /// </summary>
        private const int NETWORK_TIMEOUT = 20;
        private static ZendaRaFramework instance;

        [HideInInspector]
        public float progress = 0; //the progress of game loading

        [Tooltip("使用服务器时间，发布的时候选中")]
        public bool useServerTime;

        /// <summary>
        /// The server time request; it stays null until DoInitFramework starts it, and
        /// WWWTimeIsDown relies on that.
        /// </summary>
        private WWW wwwTime;

        public string[] gameDataToLoad;

        private bool allowRateusPopup;
        private bool notificationSwitch;


        public static ZendaRaFramework Instance
        {
            get
            {
                return instance;
            }
        }

        private void Awake()
        {
            // The latest Awake takes the static instance, and DontDestroyOnLoad keeps the object
            // across scene loads.
            instance = this;
            DontDestroyOnLoad(gameObject);   
            Application.targetFrameRate = 60;
        }

        /// <summary>
        /// Destroys any existing framework object, then instantiates the prefab at path. Destroy is
        /// deferred to the end of the frame, while the new object's Awake runs during Instantiate
        /// and sets instance again. A missing prefab makes Instantiate throw.
        /// </summary>
        public static ZendaRaFramework Create(string path)
        {
            if (instance != null)
            {
                Destroy(Instance.gameObject);
                instance = null;
            }

            GameObject go = Resources.Load<GameObject>(path);
            GameObject goInst = Instantiate(go);
            DontDestroyOnLoad(goInst);
            return goInst.GetComponent<ZendaRaFramework>();
        }

        /// <summary>
        /// Setting writes the flag to PlayerPrefs at once; getting returns only the cached field,
        /// which InitGlobalValue fills at startup.
        /// </summary>
        public bool AllowRateusPopup
        {
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
                }
                else
                {
                    PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 0);
                }
                allowRateusPopup = value;
            }
            get { return allowRateusPopup; }
        }

        void Start()
        {
            StartCoroutine(DoInitFramework());
            // Runs in this same frame because the coroutine yields at its first asset load; for
            // example, a 1080x1920 screen gives 0.5625.
            ZendaRa.Utility.DeviceAspect = (float)Screen.width / Screen.height;
        }

        /// <summary>
        /// A missing key defaults to allowed. When allowed, the popup is switched on only once the
        /// DailyGift claim timer's ContinuePeriods reaches 4. With 3 periods the field keeps its
        /// prior value, which is false on a fresh component.
        /// </summary>
        public void InitGlobalValue()
        {
            if (!PlayerPrefs.HasKey(KEY_ALLOW_RATE_US))
                PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
            int allowRateusFlag = PlayerPrefs.GetInt(KEY_ALLOW_RATE_US);
            if (allowRateusFlag == 0)
                allowRateusPopup = false;
            else{
                if (ClaimTimerHelper.Instance.GetClaimTimer("DailyGift").ContinuePeriods >= 4)
                    allowRateusPopup = true;
            }
            
        }

        /// <summary>
        /// 通知开关
        /// </summary>
        public bool NotificationSwitch
        {
            get
            {
                return notificationSwitch;
            }

            set
            {
                notificationSwitch = value;
                if (notificationSwitch)
                    PlayerPrefs.SetInt("notification", 1);
                else
                    PlayerPrefs.SetInt("notification", 0);
            }
        }

        /// <summary>
        /// The first run stores 1, so notifications default to on; after that, any non-zero stored
        /// value reads as on.
        /// </summary>
        void InitNotificationStatus()
        {
            if (!PlayerPrefs.HasKey("notification"))
            {
                PlayerPrefs.SetInt("notification", 1);
                notificationSwitch = true;
            }
            else
            {
                notificationSwitch = PlayerPrefs.GetInt("notification") == 0 ? false : true;
            }
        }

        /// <summary>
        /// Copies the request's progress into progress every frame until it finishes, running
        /// beside DoInitFramework's own wait loop.
        /// </summary>
        IEnumerator GetLoadProgress()
        {
            while (!wwwTime.isDone)
            {
                yield return null;
                progress = wwwTime.progress;
            }
        }

        /// <summary>
        /// Returns false both before the request exists and while it is still running.
        /// </summary>
        public bool WWWTimeIsDown()
        {
            if (wwwTime != null)
                return wwwTime.isDone;
            return false;
        }

        IEnumerator DoInitFramework()
        {

            

            //zero load from local resource
            string zendaRaDataPath = "GameData/ZendaRaData";
            ResourceRequest zendaRaDataReq = Resources.LoadAsync(zendaRaDataPath);
            yield return zendaRaDataReq;
            ZendaRaData zendaRaData = zendaRaDataReq.asset as ZendaRaData;
            // A missing asset, or one that is not a ZendaRaData, throws NullReferenceException
            // here, which ends the coroutine without any loadEvent.
            zendaRaData.Init();
            Resources.UnloadUnusedAssets();

            //initial all game asset values
            GameData gd = gameObject.AddComponent<GameData>();
            gd.Init();

            //init time manager
            TimeManager timeManager = gameObject.AddComponent<TimeManager>();

            if (useServerTime)
            {
                //deal with network's time
                float networkTimer = 0;
                bool timeOut = false;
                wwwTime = WebServerConnecter.Instance.GetTimeStamp();
                StartCoroutine(GetLoadProgress());
                // Example: at 60 fps each frame adds about 0.0167, so roughly 1200 frames pass
                // before networkTimer exceeds 20.
                while (!wwwTime.isDone)
                {
                    if (networkTimer > NETWORK_TIMEOUT)
                    {
                        timeOut = true;
                        break;
                    }

                    networkTimer += Time.deltaTime;
                    yield return null;
                }

                // On timeout, as on a server error below, the request is disposed and the
                // coroutine stops, so no later components are added and SUCCESS is never sent.
                if (timeOut)
                {
                    wwwTime.Dispose();
                    if (loadEvent != null)
                        loadEvent(LoadEvenetType.NETWORK_TIMEOUT);
                    yield break;
                }
                

                // An empty response body counts as a server error, the same as a transport error.
                if (!string.IsNullOrEmpty(wwwTime.error) || string.IsNullOrEmpty(wwwTime.text))
                {
                    wwwTime.Dispose();
                    if (loadEvent != null)
                        loadEvent(LoadEvenetType.SERVER_ERROR);
                    yield break;
                }

                WebDataModel.TimestampModel timeModel = JsonUtility.FromJson<WebDataModel.TimestampModel>(wwwTime.text);
                // A status of false falls back to the local clock, the same
                // seconds-since-TimeZeroPoint value used when useServerTime is off.
                if (timeModel.status)
                {
                    timeManager.TimeStamp = timeModel.time;
                }
                else
                {
                    // Convert.ToInt32 rounds the total seconds and throws OverflowException if
                    // they exceed the int range.
                    timeManager.TimeStamp = Convert.ToInt32((DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
                }
            }
            else
            {
                timeManager.TimeStamp = Convert.ToInt32((DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
            }

            //audio load
            gameObject.AddComponent<AudioManager>();

            //claim timer init
            gameObject.AddComponent<ClaimTimerHelper>();

            gameObject.AddComponent<PluginManager>();

            // Its Start reads GameData.Instance, so GameData has to be added before it.
            gameObject.AddComponent<XJIAPManager>();


            gameObject.AddComponent<IapResultManager>();
            // Called after ClaimTimerHelper is added, because it reads ClaimTimerHelper.Instance.
            InitGlobalValue();
            yield return new WaitForEndOfFrame();

            if (loadEvent != null)
            {
                loadEvent(LoadEvenetType.SUCCESS);
                Debugx.Log("SUCCESS");
            }
        }


    }

}
