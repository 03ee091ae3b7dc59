/*
 * Routes events by string name. Only names listed in ZendaRaData.Instance.eventKeyList when
 * EventCenter is constructed are accepted. Any call with another name logs an error and does
 * nothing. Each name keeps one multicast EventHandler that collects its listeners.
 * PostNotification calls the listeners in the order they were added, and the delayed form waits on
 * a coroutine first. IapEventArgs is the payload for a purchase result, holding the outcome and
 * the product id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public class IapEventArgs : EventArgs
    {
        public IapEventArgs(bool success, string id)
        {
            Success = success;
            iapProductId = id;

        }
        public virtual bool Success { get; set; }
        public virtual string iapProductId { get; set; }
    }

    public class EventCenter
    {
        //事件字典
        private Dictionary<string, EventHandler> xjEventDictionary;
        //类型字典
        private HashSet<string> eventKeyHashSet;
        public static EventCenter Instance { get { return Singleton<EventCenter>.Instance; } }

        /// <summary>
        /// This runs on the first access to Instance, so ZendaRaData.Instance must already be
        /// loaded by then.
        /// </summary>
        public EventCenter()
        {
            xjEventDictionary = new Dictionary<string, EventHandler>();
            eventKeyHashSet = new HashSet<string>();
            // The key list is copied once, so names added to it later stay unknown for the life of
            // this instance.
            List<string> list = ZendaRaData.Instance.eventKeyList;
            for (int i = 0; i < list.Count; i++)
            {
                eventKeyHashSet.Add(list[i]);
            }
        }
        //设置监听该事件类型event
        public void AddListener(string eventName, EventHandler callback)
        {
            if (!eventKeyHashSet.Contains(eventName))
            {
                Debugx.LogError("未配置此事件类型: " + eventName);
                return;
            }
            if (xjEventDictionary.ContainsKey(eventName))
            {
                // Adding the same callback twice makes it run twice per notification.
                xjEventDictionary[eventName] = (EventHandler)Delegate.Combine(xjEventDictionary[eventName], callback);
            }
            else
            {
                xjEventDictionary.Add(eventName, callback);
            }
        }

        //移除监听该事件类型event
        public void RemoveListener(string eventName, EventHandler callback)
        {
            if (!eventKeyHashSet.Contains(eventName))
            {
                Debugx.LogError("未配置此事件类型: " + eventName);
                return;
            }
            if (xjEventDictionary.ContainsKey(eventName))
            {
                // Removing the last callback leaves the key mapped to null rather than deleting
                // it, which is why PostNotification also checks for null.
                xjEventDictionary[eventName] = (EventHandler)Delegate.Remove(xjEventDictionary[eventName], callback);
            }
            else
            {
                Debugx.LogWarning("移除时间回调失败，字典中无此类型事件");
            }
        }

        //通知此事件类型为eventName的监听者，回调func
        public void PostNotification(string eventName, object sender, EventArgs args)
        {
            if (!eventKeyHashSet.Contains(eventName))
            {
                Debugx.LogError("未配置此事件类型: " + eventName);
                return;
            }
            if (xjEventDictionary.ContainsKey(eventName))
            {
                if (xjEventDictionary[eventName] != null)
                {
                    xjEventDictionary[eventName](sender, args);
                }
                else
                {
                    Debugx.LogWarning("发送事件： " + eventName + " 通知失败，无监听者");
                }
            }
            else
            {
                Debugx.LogWarning("发送事件： " + eventName + " 通知失败，无监听者");
            }
        }

        //延迟通知
        public void PostNotificationDelay(string eventName, object sender, EventArgs args,
            MonoBehaviour owner, float delayTime)
        {
            // The coroutine belongs to owner, so if owner is destroyed or deactivated before the
            // delay ends, the event is never posted.
            owner.StartCoroutine(PostNotification(eventName, sender, args, delayTime));
        }

        System.Collections.IEnumerator PostNotification(string eventName, object sender, EventArgs args, float delayTime)
        {
            // With a delay of zero or less, nothing yields, and the event is posted during
            // StartCoroutine itself. WaitForSeconds uses scaled time, so a delay does not run out
            // while Time.timeScale is 0.
            if (delayTime > 0f)
            {
                yield return new WaitForSeconds(delayTime);
            }

            PostNotification(eventName, sender, args);
        }

        //移除监听
        public void RemoveAllListener(string eventName)
        {
            if (!eventKeyHashSet.Contains(eventName))
            {
                Debugx.LogError("未配置此事件类型: " + eventName);
                return;
            }
            // Removing a name that has no listeners is silently ignored.
            xjEventDictionary.Remove(eventName);
        }
    }
}
