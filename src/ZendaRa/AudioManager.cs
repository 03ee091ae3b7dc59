/*
 * Plays the game's sound effects and background music by name, from the clips named in ZendaRaData's
 * tone and music lists (Resources "Audio/<name>"). MusicStatus and SoundStatus are the player's switches,
 * kept in PlayerPrefs (on until turned off). Turning music off stops the background music; turning it
 * on plays again the music last asked for.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public class AudioManager : MonoBehaviour
    {
        private const string MUSIC_STATUS_KEY = "MusicStatus";
        private const string SOUND_STATUS_KEY = "SoundStatus";

        private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        private AudioSource musicSource;
        private AudioSource toneSource;

        public static AudioManager Instance { get; private set; }

        public bool MusicStatus
        {
            get { return PlayerPrefs.GetInt(MUSIC_STATUS_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(MUSIC_STATUS_KEY, value ? 1 : 0);
                if (value)
                    musicSource.Play();
                else
                    musicSource.Stop();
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
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            toneSource = gameObject.AddComponent<AudioSource>();
            foreach (string clipName in ZendaRaData.Instance.toneNameList)
                clips[clipName] = Resources.Load<AudioClip>("Audio/" + clipName);
            foreach (string clipName in ZendaRaData.Instance.musicNameList)
                clips[clipName] = Resources.Load<AudioClip>("Audio/" + clipName);
        }

        public void PlayTone(string toneName)
        {
            if (SoundStatus && clips.ContainsKey(toneName))
                toneSource.PlayOneShot(clips[toneName]);
        }

        public void PlayMusic(string musicName)
        {
            musicSource.clip = clips.ContainsKey(musicName) ? clips[musicName] : null;
            if (MusicStatus)
                musicSource.Play();
        }

        public void StopMusic()
        {
            musicSource.clip = null;
            musicSource.Stop();
        }
    }
}
