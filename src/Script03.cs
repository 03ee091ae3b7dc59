/*
 * A Story that shows a click-through run of story sprites while time is paused. Start wires the
 * child Button to OnClick and hides the child Image. OnDetect starts playback on build index 2
 * when the current stage id is "2020", and Play resets the index, shows the image and pauses time.
 * Each click advances through the queue, and End unpauses after the last sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Script03 : Story
{

    private Image image;
    private Button button;

    private int currentIndex;
    public int[] spriteIndexQueue;

    protected override void Start()
    {
        base.Start();
        image = this.GetComponentInChildren<Image>();
        button = this.GetComponentInChildren<Button>();
        button.onClick.AddListener(OnClick);
        image.sprite = GunBloodGameData.Instance.StorySprite[spriteIndexQueue[currentIndex]];
        image.enabled = false;
    }

    private void OnClick()
    {
        // With spriteIndexQueue {4, 7}, the first click shows StorySprite[7], and the second
        // reaches index 2, which equals Length, so the story ends.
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

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2 
            && GunBloodGameData.Instance.currentStageId.Equals("2020"))
        {
            Play();
            // Cancels pending Invoke calls of Detect on this component, so detection stops once
            // playback has started.
            this.CancelInvoke("Detect");
        }
    }

    public override bool Play()
    {
        if (base.Play())
        {
            currentIndex = 0;
            image.enabled = true;

            ZendaRa.TimeManager.Instance.Pause(true);
        }

        // This returns true even when base.Play() declines, in which case the index, image and
        // pause are left unchanged.
        return true;
    }

    public override void End()
    {
        ZendaRa.TimeManager.Instance.UnPause(true);
        base.End();
    }
}
