/*
 * A named reward that can be claimed once a day (a period is a day of TimeManager's clock).
 * ContinuePeriods counts the days claimed in a row, -1 before the first claim; Refresh starts the
 * count again when a day was missed. The state is kept in PlayerPrefs under the timer's name.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class ClaimTimerObject
    {
        private const int PERIOD_SECONDS = 86400;

        public string name;

        private int lastClaimPeriod;
        private int continuePeriods;

        public int ContinuePeriods
        {
            get { return continuePeriods; }
        }

        public bool IsReady
        {
            get { return CurrentPeriod > lastClaimPeriod; }
        }

        private int CurrentPeriod
        {
            get { return TimeManager.Instance.TimeStamp / PERIOD_SECONDS; }
        }

        public void Init()
        {
            lastClaimPeriod = PlayerPrefs.GetInt(name + "_LastClaimPeriod", -1);
            continuePeriods = PlayerPrefs.GetInt(name + "_ContinuePeriods", -1);
        }

        public void Claim()
        {
            continuePeriods++;
            lastClaimPeriod = CurrentPeriod;
            Save();
        }

        public void Refresh()
        {
            if (lastClaimPeriod != -1 && CurrentPeriod > lastClaimPeriod + 1)
            {
                continuePeriods = -1;
                Save();
            }
        }

        private void Save()
        {
            PlayerPrefs.SetInt(name + "_LastClaimPeriod", lastClaimPeriod);
            PlayerPrefs.SetInt(name + "_ContinuePeriods", continuePeriods);
        }
    }
}
