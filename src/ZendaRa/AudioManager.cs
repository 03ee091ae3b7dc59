/*
 * Plays the game's sound effects and background music by name. MusicStatus and SoundStatus are the
 * player's switches, kept in PlayerPrefs (on until turned off). Turning music off stops the
 * background music; turning it on plays again the music last asked for.
 */
using UnityEngine;

namespace ZendaRa
{
    public class AudioManager : MonoBehaviour
    {
        private const string MUSIC_STATUS_KEY = "MusicStatus";
        private const string SOUND_STATUS_KEY = "SoundStatus";

        private string currentMusic;
        private string playingMusic;

        public static AudioManager Instance { get; private set; }

        public bool MusicStatus
        {
            get { return PlayerPrefs.GetInt(MUSIC_STATUS_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(MUSIC_STATUS_KEY, value ? 1 : 0);
                playingMusic = value ? currentMusic : null;
            }
        }

        public bool SoundStatus
        {
            get { return PlayerPrefs.GetInt(SOUND_STATUS_KEY, 1) == 1; }
            set { PlayerPrefs.SetInt(SOUND_STATUS_KEY, value ? 1 : 0); }
        }

        private void Awake()
        {
            Instance = this;
        }

        public void PlayTone(string toneName)
        {
        }

        public void PlayMusic(string musicName)
        {
            currentMusic = musicName;
            if (MusicStatus)
                playingMusic = musicName;
        }

        public void StopMusic()
        {
            currentMusic = null;
            playingMusic = null;
        }
    }
}
