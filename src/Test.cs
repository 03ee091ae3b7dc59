/*
 * In Awake, creates the ZendaRaFramework from "Prefab/Framework" and registers LoadEventSuccess as
 * its load callback, which branches on SUCCESS and NETWORK_TIMEOUT. DelaySend builds a Login
 * message with fixed values and sends it through NetManager.
 */
using UnityEngine;
using Msg;
using ZendaRa;

public class Test : MonoBehaviour {

    void Awake()
    {
        ZendaRaFramework framework = ZendaRaFramework.Create("Prefab/Framework");
        framework.loadEvent = LoadEventSuccess;

    }

	
    void LoadEventSuccess(LoadEvenetType type)
    {
        if (type == LoadEvenetType.SUCCESS)
        {
        }
        else if(type == LoadEvenetType.NETWORK_TIMEOUT)
        {

        }
    }

    // Update is called once per frame
    void Update () {
        
	}

    void DelaySend()
    {
        Login login = new Login();
        login.AppId = "1";
        login.AppKey = "2";
        login.SocialNetworkType = 1;
        login.Userid = "8888";
        login.UserName = "sample player";

        NetManager.Instance.SendMessage(login);
    }
}
