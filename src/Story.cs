/*
 * Base class for one story script. It limits how often the story plays, allows only one story at a
 * time through StorySystem.HasStoryPlaying, and on End passes its place in the queue to its
 * successors. Subclasses override OnDetect and Play and call the base versions for these shared
 * checks.
 */
using System.Collections.Generic;
using UnityEngine;
public class Story : MonoBehaviour {
    public int PlayTimesLimit = 1;
    [SerializeField]
    public int HasPlayedCount = 0;
    public List<Story> NextStoryList;
    protected StorySystem storySystem;
    protected virtual void Start() {
    }
    public void StartDetect() {
        if (IsInvoking("OnDetect")) {
            CancelInvoke("OnDetect");
        }
        // Cancels any polling already running first, so repeated calls keep a single 0.3-second
        // OnDetect loop.
        InvokeRepeating("OnDetect", 0, 0.3f);
    }
    public virtual void OnDetect() {
        if (StorySystem.Instance.HasStoryPlaying) {
            return;
        }
    }
    public virtual bool Play() {
        if (HasPlayedCount >= PlayTimesLimit) {
            return false;
        }
        if (StorySystem.Instance.HasStoryPlaying) {
            return false;
        }

        StorySystem.Instance.HasStoryPlaying = true;
        return true;
    }
    public virtual void End() {
        HasPlayedCount++;
        // The key is the runtime type name, so all instances of one subclass share a stored count.
        PlayerPrefs.SetInt(GetType().ToString(), HasPlayedCount);
        StorySystem.Instance.HasStoryPlaying = false;

        storySystem = StorySystem.Instance;
        // Matches this story in StoryHeader by name, replaces it with NextStoryList and removes
        // duplicates; the queue is then saved and rebuilt through ReDetect.
        for (int i = 0; i < storySystem.StoryHeader.Count; i++) {
            if (storySystem.StoryHeader[i].name.Equals(name)) {
                storySystem.StoryHeader.Remove(storySystem.StoryHeader[i]);
                storySystem.StoryHeader.AddRange(NextStoryList);
                storySystem.StoryHeader.RemoveRepeatObj();
            }
        }
        Destroy(gameObject);
        storySystem.SaveStoryHeader();
        storySystem.ReDetect();

    }
}
