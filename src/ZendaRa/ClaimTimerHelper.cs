/*
 * Gives the claim timers listed in ZendaRaData.claimTimerArray by name, after loading their state.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    public class ClaimTimerHelper : MonoBehaviour
    {
        public static ClaimTimerHelper Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
            foreach (ClaimTimerObject timer in ZendaRaData.Instance.claimTimerArray)
                timer.Init();
        }

        public ClaimTimerObject GetClaimTimer(string name)
        {
            return Array.Find(ZendaRaData.Instance.claimTimerArray, timer => timer.name == name);
        }
    }
}
