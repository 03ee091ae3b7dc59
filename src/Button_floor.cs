/*
 * Floor button whose click stores the chosen stage id and MainMission mode on GunBloodGameData,
 * loads FightScene and hides its "huang" child.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
public class Button_floor : MonoBehaviour
{

    private Button floorBtn;

    public string id;
    private GameObject particle;

    public void Init(string id)
    {
        this.id = id;
        // Init must run before any click, and each call adds another listener.
        floorBtn = GetComponent<Button>();

        particle = transform.Find("huang").gameObject;

        floorBtn.onClick.AddListener(()=>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            GunBloodGameData.Instance.currentStageId = id;
            GunBloodGameData.Instance.currentGameMode = GameMode.MainMission;
            ZendaRa.Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
            
           
            particle.SetActive(false);
        });


    }

}
