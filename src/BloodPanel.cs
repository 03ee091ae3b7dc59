/*
 * Keeps a health bar and floating health-change numbers in step with a Character's health. Init
 * must run first: it stores the values, sets the fill and reads the text config. ChangeBlood
 * stores new values and either sets the fill at once or starts a coroutine. After delayTime, that
 * coroutine spawns "-N" or "+N" text at the character's "BloodTextPoint" and then sets the fill.
 * lastTimeBlood is the value last shown, so each number is the change since then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

//血条类
public class BloodPanel : MonoBehaviour
{
    public HUDTextPlus bloodText;
    public Image bloodBar;
    float lastTimeBlood = 0f;
    float currentBlood, bloodMax;

    HUDTextConfig config;

    private float lerp_fillAmount;
    Character character;
    GameObject go;

    //先调用，初始化各种变量
    public void Init(Character character, float currentBlood, float bloodMax)
    {
        this.currentBlood = currentBlood;
        this.bloodMax = bloodMax;
        this.lastTimeBlood = currentBlood;
        bloodBar.fillAmount = currentBlood / bloodMax;
        this.character = character;
        
        config = GunBloodGameData.Instance.BloodTextConfig;
    }

    ///血量修改接口，showUI =true
    public void ChangeBlood(float currentBlood, float bloodMax, bool showUI = true, float delayTime = 0)
    {
        this.currentBlood = currentBlood;
        this.bloodMax = bloodMax;
        if (showUI)
        {
            StartCoroutine(ShowChangeBloodUI(delayTime));
        }
        else
        {
            lastTimeBlood = currentBlood;
            bloodBar.fillAmount = currentBlood / bloodMax;
        }
    }

    //显示血条接口
    IEnumerator ShowChangeBloodUI(float delayTime)
    {
        yield return Yielders.GetWaitForSeconds(delayTime);
        //-
        if (currentBlood < lastTimeBlood)
        {
            HUDTextPlus.CreateText(character.PointController.GetPoint("BloodTextPoint")).Play("-" + (int)(lastTimeBlood - currentBlood), 0, 1, 20);

        }
        //+
        else if (currentBlood - lastTimeBlood > 1)
        {
            // Gains of 1 or less show nothing; a rise from 50 to 53.6 shows "+3" because the cast
            // truncates.
            HUDTextPlus.CreateText(character.PointController.GetPoint("BloodTextPoint")).Play("+" + (int)(currentBlood - lastTimeBlood), 1, 1, 20);
        }


        lastTimeBlood = currentBlood;
        bloodBar.fillAmount = currentBlood / bloodMax;
    }

}
