/*
 * At Start, caches the parent Character, this object's Text and the shared attack data table, and
 * forces showLog to true. The public counters and character fields are not written anywhere in
 * this class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public class DebugLog : MonoBehaviour
{
    private Text text;
    private Character character;
    private string log;
    public bool showLog = true;
    public int warningNum;
    public int attack1Num;
    public int attack2Num;
    public Character MinDistanceCharacter1;
    public Character MinDistanceCharacter2;
    public int SkillIndex;
    private Dictionary<string, AttackData> attackDataDictionary;

    // Use this for initialization
    void Start()
    {
        character = GetComponentInParent<Character>();
        text = GetComponent<Text>();
        showLog = true;
        attackDataDictionary = GameData.Instance.attackDataDictionary;
    }
}
