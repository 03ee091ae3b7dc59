/*
 * Same click-through story as Script01, but detection starts it only in the scene with build index
 * 2 while the current stage id is "1020". Play pauses time and shows the first queued sprite. Each
 * click moves to the next sprite, and a click past the last one calls End, which unpauses before
 * the base end runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ZendaRa;

public class Script02 : Story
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

        image.sprite = GunBloodGameData.Instance.StorySprite[spriteIndexQueue[currentIndex]];
        image.enabled = false;
    }

    private void OnClick()
    {
        currentIndex++;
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
        if (SceneManager.GetActiveScene().buildIndex == 2 && GunBloodGameData.Instance.currentStageId.Equals("1020"))
        {
            Play();
            // Once started, any pending Invoke of Detect on this component is cancelled, so
            // detection does not start the story again.
            CancelInvoke("Detect");
        }
    }

    public override bool Play()
    {
        if (base.Play())
        {
            TimeManager.Instance.Pause(true);
            currentIndex = 0;
            image.enabled = true;
            
        }
        return true;
    }


    public override void End()
    {
        TimeManager.Instance.UnPause(true);
        base.End();
    }
}
