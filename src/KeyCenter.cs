/*
 * Holds PlayerPrefs key names as static strings. ResetAll deletes every PlayerPrefs entry and then
 * calls Init, which, like ShowAllValues, has an empty body.
 */
using UnityEngine;

public class KeyCenter
{
    public static string FightCandidateConfigKey = "FightCandidateConfigKey"; //FightCandidateConfig.cs 挑战关卡选择的候选配置表ID

    public static string FIRST_PURCHASE_IS_OVER = "FIRST_PURCHASE_IS_OVER"; //首充时效是否结束标志

    public static string FIRST_ENTER_GAME = "FIRST_ENTER_GAME"; //第一次进游戏

    public static void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        Init();
    }

    public static void Init()
    {
    }

    public static void ShowAllValues()
    {
    }
}
