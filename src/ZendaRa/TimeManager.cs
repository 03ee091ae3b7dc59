/*
 * The game clock. TimeStamp counts seconds since TimeZeroPoint: the framework seeds it at start-up
 * and it then runs on with real time. Pause and UnPause stop and restart game time.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    public class TimeManager : MonoBehaviour
    {
        public static readonly DateTime TimeZeroPoint = new DateTime(1970, 1, 1);

        private int timeStamp;
        private float timeStampSetAt;

        public static TimeManager Instance { get; private set; }

        public static float FrameTime
        {
            get { return Time.deltaTime; }
        }

        public bool IsPaused { get; private set; }

        public int TimeStamp
        {
            get { return timeStamp + (int)(Time.realtimeSinceStartup - timeStampSetAt); }
            set
            {
                timeStamp = value;
                timeStampSetAt = Time.realtimeSinceStartup;
            }
        }

        private void Awake()
        {
            Instance = this;
        }

        public void Pause(bool stopTime)
        {
            IsPaused = true;
            if (stopTime)
                Time.timeScale = 0;
        }

        public void UnPause(bool startTime = false)
        {
            IsPaused = false;
            if (startTime)
                Time.timeScale = 1;
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }
    }
}
