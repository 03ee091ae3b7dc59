/*
 * A receiver that listens for SEND_MESSAGE while enabled and compares each sender to the Message
 * set in the Inspector. The listener is removed on disable, so disabled objects get no callbacks.
 */
using UnityEngine;
using ZendaRa;

public class MessageReceiver : MonoBehaviour {
    /// <summary>
    /// 消息接收器
    /// </summary>
    [Header("在Inspector上填信息")]
    public string Message;

    //注册事件
    private void OnEnable()
    {
        Singleton<EventCenter>.Instance.AddListener("SEND_MESSAGE", OnReceive);
    }

    //注销事件
    private void OnDisable()
    {
        Singleton<EventCenter>.Instance.RemoveListener("SEND_MESSAGE", OnReceive);
    }

    private void OnReceive(object sender, System.EventArgs e)
    {
        if (sender.Equals(Message))
        {
            //依次查询消息是否匹配接收器，匹配才接收
        }
    }
}
