/*
 * Pause menu: entering it pauses TimeManager, and exiting unpauses and destroys the view's
 * GameObject. InitOnce finds the buttons and labels, picks a text or image title by language,
 * fills localized texts and registers click handlers. Music and sound buttons toggle AudioManager
 * flags and refresh their labels and on/off icons; close and continue pop the context, and exit
 * asks for confirmation in endless mode or loads the home scene directly in normal mode.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class PauseContext : BaseContext
{
    public PauseContext()
        : base(new UIType("View/FightScene/Pause"))
    {

    }
}

public class PauseView : BaseView
{
    private Button music;
    private Button sound;
    private Button exit;
    private Button close;
    private Button Continue;
    private Text musicText;
    private Text soundText;
    private Text quitGame;
    private Text title;
    private Text resume;
    private GameObject titleImg;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        Init();
        Regist();

    }

    public override void OnEnter(BaseContext context)
    {
        // Time stays paused while the menu is open; it resumes in OnExit or on the normal-mode
        // exit path.
        TimeManager.Instance.Pause(true);
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
        // Runs after the base exit and the unpause, so the view object is gone once it is popped.
        GameObject.Destroy(this.gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void OnClickMusic()
    {
        AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
        RefreshMusicButton();
        AudioManager.Instance.PlayTone("UI_Click");
    }

    private void OnClickSound()
    {
        AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
        RefreshSoundButton();
        AudioManager.Instance.PlayTone("UI_Click");
    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }

    private void OnClickExit()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Endless mode only pushes a confirmation tip; normal mode loads HomeScene and unpauses
        // here, and any other mode does nothing.
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless)
        {
            Singleton<ContextManager>.Instance.Push(new CommonTipContext("117", false, true, false));
        }
        else if (GunBloodGameData.Instance.currentGameMode == GameMode.Normal)
        {
            Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
            TimeManager.Instance.UnPause(true);
        }
    }

    private void OnclickContinue()
    {
        Singleton<ContextManager>.Instance.Pop();
    }

    private void Init()
    {
        music = transform.Find("box_2/Button_music").GetComponent<Button>();
        sound = transform.Find("box_2/Button_sound").GetComponent<Button>();
        close = transform.Find("box_2/Button_close").GetComponent<Button>();
        exit = transform.Find("box_2/Button_suggestion").GetComponent<Button>();
        musicText = transform.Find("box_2/Button_music/Text").GetComponent<Text>();
        soundText = transform.Find("box_2/Button_sound/Text").GetComponent<Text>();
        quitGame = transform.Find("box_2/Button_suggestion/Text").GetComponent<Text>();
        title = transform.Find("box_2/titlebg/title").GetComponent<Text>();
        resume = transform.Find("box_2/Button_continue/Text").GetComponent<Text>();
        Continue = transform.Find("box_2/Button_continue").GetComponent<Button>();
        titleImg = transform.Find("box_2/titlebg/Image").gameObject;

        // Chinese shows the text title; every other language shows the image title instead.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                titleImg.SetActive(false);
                title.gameObject.SetActive(true);
                break;
            default:
                titleImg.SetActive(true);
                title.gameObject.SetActive(false);
                break;
        }
        RefreshMusicButton();
        RefreshSoundButton();
        quitGame.text = LTLocalization.GetText("43");
        title.text = LTLocalization.GetText("42");
        resume.text = LTLocalization.GetText("91");


    }

    public void RefreshMusicButton()
    {
        // Follows the current MusicStatus, so it is called after each toggle; it sets the label
        // through XJText.Reset with one value for on and another for off and shows exactly one of
        // the two icons.
        if (AudioManager.Instance.MusicStatus)
        {
            musicText.GetComponent<XJText>().Reset(23);
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(false);
        }
        else
        {
            musicText.GetComponent<XJText>().Reset(24);
            transform.Find("box_2/Button_music/musicOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_music/musicOff").gameObject.SetActive(true);
        }
    }

    public void RefreshSoundButton()
    {
        // Same scheme as RefreshMusicButton, driven by SoundStatus and the soundOn and soundOff
        // icons.
        if (AudioManager.Instance.SoundStatus)
        {
            soundText.GetComponent<XJText>().Reset(44);
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(true);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(false);
        }
        else
        {
            soundText.GetComponent<XJText>().Reset(45);
            transform.Find("box_2/Button_sound/soundOn").gameObject.SetActive(false);
            transform.Find("box_2/Button_sound/soundOff").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called once from InitOnce after Init has found the buttons, so each button gets a single
    /// listener.
    /// </summary>
    private void Regist()
    {
        music.onClick.AddListener(delegate { OnClickMusic(); });
        sound.onClick.AddListener(delegate { OnClickSound(); });
        exit.onClick.AddListener(delegate { OnClickExit(); });
        close.onClick.AddListener(delegate { OnClickClose(); });
        Continue.onClick.AddListener(delegate { OnclickContinue(); });
    }

}
