/*
 * Singleton that holds the queue of stories whose scripts should run, saves it by story name
 * through PlayerPrefsX, and instantiates each queued story's prefab as its child. Start loads any
 * saved queue, keeps the object across scene loads, and waits for the framework so that ReDetect
 * runs after data loads. ReDetect removes duplicates from the queue, puts the entries in the order
 * they have in Stories, and loads each prefab that is not already a child, then starts its
 * detection loop.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
public sealed class StorySystem : MonoBehaviour {
    public Story[] Stories;                     //剧情数组
    public List<Story> StoryHeader;             //开始剧情队列
    public static StorySystem Instance;
    public bool HasStoryPlaying;                //是否有剧情在播放
    Story story;


    //保存开始队列
    public void SaveStoryHeader() {
        // The array is sized to the queue, so queue entries not found in Stories leave null slots
        // at the end of the saved array.
        string[] storyIds = new string[StoryHeader.Count];
        int index = 0;
        //遍历开始队列
        for (int i = 0; i < StoryHeader.Count; i++) {
            //遍历剧情数组
            for (int j = 0; j < Stories.Length; j++) {
                if (Stories[j].Equals(StoryHeader[i])) {//id相同 保存id
                    storyIds[index] = Stories[j].name;
                    index++;
                }
            }
        }
        PlayerPrefsX.SetStringArray("StoryHeader", storyIds);//保存到本地
    }
    //读取开始队列
    public void LoadStoryHeader() {
        if (StoryHeader != null) {
            StoryHeader.Clear();
        } else {
            StoryHeader = new List<Story>(4);
        }
        // The queue is rebuilt in the order of Stories, not the saved order; a name saved twice
        // adds that story twice.
        string[] storyIds = PlayerPrefsX.GetStringArray("StoryHeader");//从本地读取剧情的id
        for (int i = 0; i < Stories.Length; i++) {
            for (int j = 0; j < storyIds.Length; j++) {
                if (storyIds[j].Equals(Stories[i].name)) {//如果本地数组id相同 则添加到开始队列
                    StoryHeader.Add(Stories[i]);
                }
            }
        }
    }

    /// <summary>
    /// 清除保存的剧情相关的信息 
    /// 仅在剧情编辑，游戏开始的时候用  请勿在游戏过程中使用
    /// </summary>
    public void ClearSaveData() {
        PlayerPrefs.DeleteKey("StoryHeader");
        for (int i = 0; i < Stories.Length; i++) {
            Stories[i].HasPlayedCount = 0;
        }
    }
    void Awake() {
        Instance = this;
    }
    void Start() {
        if (PlayerPrefsX.GetStringArray("StoryHeader").Length > 0) {
            LoadStoryHeader();//读取保存的剧情队列
        }
        DontDestroyOnLoad(gameObject);//设置剧情系统不会自动销毁
        StartCoroutine(WaitFrameworkInit());//等待框架data加载完毕再开始加载剧情

    }
    System.Collections.IEnumerator WaitFrameworkInit() {
        while (ZendaRaFramework.Instance == null) {
            // Waits one frame at a time until the framework singleton exists, then subscribes;
            // ReDetect runs on each AfterLoadData event.
            yield return 0;
        }
        ZendaRaFramework.Instance.loadEvent += obj => {
            if (obj == LoadEvenetType.AfterLoadData) {
                ReDetect();
            }
        };
    }
    /// <summary>
    /// 重新检测剧情
    /// </summary>
    public void ReDetect() {
        HashSet<Story> storyHashSet = new HashSet<Story>(StoryHeader);
        StoryHeader.Clear();
        foreach (Story story in storyHashSet) {
            StoryHeader.Add(story);
        }
        List<Story> storyList = new List<Story>(10);
        storyList.Clear();
        for (int i = 0; i < Stories.Length; i++) {
            for (int j = 0; j < StoryHeader.Count; j++) {
                if (StoryHeader[j].Equals(Stories[i])) {
                    storyList.Add(Stories[i]);
                }
            }
        }
        for (int i = 0; i < storyList.Count; i++) {
            if (transform.Find(storyList[i].gameObject.name) ==
                null) {
                GameObject gameObject = Resources.Load("Prefab/StoryScript/" + storyList[i].gameObject.name) as GameObject;
                story = Instantiate<GameObject>(gameObject, transform).GetComponent<Story>();
                // The instance is renamed to the prefab name, without Unity's "(Clone)" suffix, so
                // the Find check above recognises it on later calls.
                story.name = storyList[i].gameObject.name;
                story.StartDetect();
            }
        }
    }
}
