/*
 * A settings panel that InitOnce builds by finding its buttons, labels and on/off icons under
 * box_2. It picks a title text or image by language, syncs the icons with AudioManager, then
 * attaches one click handler per button. The music and sound buttons flip the matching
 * AudioManager flag and redraw their icons and label. Rate and suggestion hand off to Utility, and
 * close pops the context; OnExit destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class SettingView : BaseView
    {
        Button music;
        Button sound;
        Button rateUs;
        Button suggestion;

        Button close;

        Text musicText;
        Text soundText;
        Text rateUsText;
        Text suggestionText;
        Text title;
        GameObject titleImg;

        Image soundOn;
        Image soundOff;
        Image musicOn;
        Image musicOff;

        #region 继承方法
        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
        }

        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            // Destroys the panel on exit, so any new instance has to be wired again by InitOnce.
            Destroy(this.gameObject);
        }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
        }

        /// <summary>
        /// Init must run before Register, because Register attaches handlers to the buttons that
        /// Init finds.
        /// </summary>
        public override void InitOnce(BaseContext context)
        {
            base.InitOnce(context);
            Init();
            Register();
        }
        #endregion

        void Init()
        {
            music = transform.Find("box_2/Button_music").GetComponent<Button>();
            musicText = transform.Find("box_2/Button_music/Text").GetComponent<Text>();

            sound = transform.Find("box_2/Button_sound").GetComponent<Button>();
            soundText = transform.Find("box_2/Button_sound/Text").GetComponent<Text>();

            rateUs = transform.Find("box_2/Button_rate").GetComponent<Button>();
            suggestion = transform.Find("box_2/Button_suggestion").GetComponent<Button>();

            close = transform.Find("box_2/Button_close").GetComponent<Button>();
            title = transform.Find("box_2/title").GetComponent<Text>();
            rateUsText = transform.Find("box_2/Button_rate/Text").GetComponent<Text>();
            suggestionText = transform.Find("box_2/Button_suggestion/Text").GetComponent<Text>();

            soundOn = transform.Find("box_2/Button_sound/soundOn").GetComponent<Image>();
            soundOff = transform.Find("box_2/Button_sound/soundOff").GetComponent<Image>();
            musicOn = transform.Find("box_2/Button_music/musicOn").GetComponent<Image>();
            musicOff = transform.Find("box_2/Button_music/musicOff").GetComponent<Image>();

            titleImg = transform.Find("box_2/title_img/Image").gameObject;
            title.text = LTLocalization.GetText("22");
            // Chinese shows the localized text title; every other language shows the title image
            // instead.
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

            // Draws the icons and labels from the current AudioManager flags, so the panel opens
            // matching them.
            RefreshSoundStatus();
            RefreshMusicStatus();
        }
        void Register()
        {
            music.onClick.AddListener(OnClickMusic);
            sound.onClick.AddListener(OnClickSound);
            rateUs.onClick.AddListener(OnClickRateUs);
            suggestion.onClick.AddListener(OnClickSuggestions);
            close.onClick.AddListener(OnClickReturnBack);
        }

        #region 按键方法
        void OnClickMusic()
        {
            // Flips the shared AudioManager flag and then redraws from it, so the icons show the
            // flag's value after the change.
            AudioManager.Instance.MusicStatus = !AudioManager.Instance.MusicStatus;
            RefreshMusicStatus();
            AudioManager.Instance.PlayTone("UI_Click");

        }

        void OnClickSound()
        {

            AudioManager.Instance.SoundStatus = !AudioManager.Instance.SoundStatus;
            RefreshSoundStatus();
            AudioManager.Instance.PlayTone("UI_Click");

        }

        void OnClickRateUs()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Utility.RateUs();
        }

        void OnClickSuggestions()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Passes the developer email from the plugin manager config to Utility.SendEmail.
            Utility.SendEmail(ZendaRaData.Instance.pluginManagerConfig.developerEmail);
        }

        void OnClickReturnBack()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        }
        #endregion

        /// <summary>
        /// Exactly one of the on and off images is active at a time, and the label is reset through
        /// its XJText component with a separate id for each state.
        /// </summary>
        void RefreshSoundStatus()
        {
            if (AudioManager.Instance.SoundStatus)
            {
                soundText.GetComponent<XJText>().Reset(44);
                soundOn.gameObject.SetActive(true);
                soundOff.gameObject.SetActive(false);
            }
            else
            {
                soundText.GetComponent<XJText>().Reset(45);
                soundOn.gameObject.SetActive(false);
                soundOff.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Follows the same pattern as RefreshSoundStatus, with its own pair of ids for the music
        /// label.
        /// </summary>
        void RefreshMusicStatus()
        {
            if (AudioManager.Instance.MusicStatus)
            {
                musicText.GetComponent<XJText>().Reset(23);
                musicOn.gameObject.SetActive(true);
                musicOff.gameObject.SetActive(false);
            }
            else
            {
                musicText.GetComponent<XJText>().Reset(24);
                musicOn.gameObject.SetActive(false);
                musicOff.gameObject.SetActive(true);
            }
        }


    }
}
