/*
 * Story sequence that shows queued story sprites one per button click while time is paused.
 * Detection starts it only in the scene with build index 1. A click past the last sprite ends it
 * and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ZendaRa;

public class Script01 : Story
{
    Image image;
    Button button;
    int currentIndex;
    public int[] spriteIndexQueue;

    protected override void Start()
    {
        base.Start();
        image = GetComponentInChildren<Image>();
        button = GetComponentInChildren<Button>();
        button.onClick.AddListener(OnClick);

        // The first sprite is assigned but stays hidden until Play enables the image; an empty
        // spriteIndexQueue throws on this index.
        image.sprite = GunBloodGameData.Instance.StorySprite[spriteIndexQueue[currentIndex]];
        image.enabled = false;
    }

    private void OnClick()
    {
        currentIndex++;
        // Example: with a queue of three, the third click makes currentIndex 3, so the story ends
        // instead of indexing past the array.
        if (currentIndex < spriteIndexQueue.Length)
        {
            image.sprite = GunBloodGameData.Instance.StorySprite[spriteIndexQueue[currentIndex]];
        }
        else
        {
            End();
        }
    }

    public override void OnDetect()
    {
        base.OnDetect();
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            Play();
            CancelInvoke("Detect");
        }
    }

    public override bool Play()
    {
        if (base.Play())
        {
            currentIndex = 0;
            image.enabled = true;
            TimeManager.Instance.Pause(true);
        }
        // Reports true whether or not base.Play accepted; the index reset, image and pause happen
        // only when it did.
        return true;
    }

    public override void End()
    {
        TimeManager.Instance.UnPause(true);
        base.End();
    }
}
