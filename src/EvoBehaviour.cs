/*
 * Base class for behaviours that caches the game's weapon data dictionary in Awake; any override
 * of Awake must call the base for weaponDataDic to be set.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

/// <summary>
/// Evo通用的脚本基类
/// </summary>

public class EvoBehaviour : MonoBehaviour
{
    public Dictionary<string, WeaponData> weaponDataDic;

    public virtual void Awake()
    {
        weaponDataDic = GameData.Instance.weaponDataDictionary;
    }

    /// <summary>
    /// 通过cs打印信息
    /// </summary>
    /// <param name="message">信息</param>
    public virtual void Debug_Log(string message)
    {
        Debugx.Log(message);
    }

    protected virtual void YieldReturnNull(Callback method)
    {
        // Runs the callback at once, in the same frame, without yielding.
        method();
    }
}
