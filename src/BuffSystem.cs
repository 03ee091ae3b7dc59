/*
 * Applies and removes buff components on characters. GetInstance attaches one BuffSystem to the
 * object tagged UIRoot on first use and caches it in a static field. AddSingleBuff finds the buff
 * class by reflection from the BuffType enum name, adds it as a component on the target and plays
 * its effect. The ForceRemove methods call OnRemove, take the buff out of the character's BuffList
 * and destroy the component. CreateDefaultBuffData builds a BuffData template, which BuffTrigger
 * then overwrites field by field.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using System;

public class BuffSystem : MonoBehaviour
{
    /// <summary>
    /// 缓存
    /// </summary>
    private static BuffSystem instance;

    private BuffSystem() { }

    /// <summary>
    /// 获取Buff系统单例
    /// </summary>
    /// <returns></returns>
    public static BuffSystem GetInstance()
    {
        // The cached instance is reused. If no object is tagged UIRoot, instance stays null, an
        // error is reported and null is returned, so the next call searches again.
        if(instance == null)
        {
            GameObject uiRoot = GameObject.FindWithTag("UIRoot");
            if (uiRoot != null)
            {
                instance = uiRoot.AddComponent<BuffSystem>();
            }
            if (instance == null)
            {
                Debugx.LogError("Buff系统没有找到要附着的游戏物体\"UIRoot\".");
            }
        }
        return instance;
    }

    /// <summary>
    /// 新增单个Buff
    /// </summary>
    /// <param name="buffInfo">配置数据</param>
    /// <param name="causer">施加Buff的单位</param>
    /// <param name="sufferer">施加Buff的目标</param>
    public void AddSingleBuff(BuffInfo buffInfo, ZendaRa.StrategyGameKit.Character causer, ZendaRa.StrategyGameKit.Character sufferer)
    {
        //判断目标是否可用
        if (sufferer == null)
        {
            Debugx.Log(causer.gameObject.name + "的" + buffInfo.BuffData.buffType.ToString() + "Buff的施放目标没有找到");
            return;
        }
        //Buff脚本预处理
        ZendaRa.StrategyGameKit.Buff buff;
        //通过反射获取Buff类型
        Type type = Type.GetType(buffInfo.BuffData.buffType.ToString());
        // Type.GetType with a bare name only finds types in the global namespace of the calling
        // assembly or mscorlib. The buff class must therefore be named exactly like the enum
        // member and declared outside any namespace, as Buff_InfiniteHP is.
        if (type == null)
        {
            Debugx.LogWarning("没有找到此名称Buff文件,确保Buff脚本名和枚举名一致 -- " + buffInfo.BuffData.buffType.ToString());
            return;
        }
        //第一次添加Buff -- 覆盖
        if (sufferer.gameObject.GetComponent(type) == null)
        {
            // A component is only created when the sufferer has none of this type. If one already
            // exists, Init is not called again and its removal timer keeps running, but the effect
            // below still plays.
            buff = sufferer.gameObject.AddComponent(type) as ZendaRa.StrategyGameKit.Buff;
            buff.Init(buffInfo, causer, sufferer);
        }
        //右方向为正
        int direction = sufferer.transform.position.x > causer.transform.position.x ? 1 : -1;
        //播放Buff特效
        ParticleManager.Instance.PlayEffectWithRotation(buffInfo.BuffData.effectResourcePath, sufferer.transform.position, sufferer.transform.rotation, sufferer.transform, direction,false);
    }

    /// <summary>
    /// 强制移除单个Buff
    /// </summary>
    /// <param name="buffType">Buff类型</param>
    /// <param name="sufferer">施加Buff的目标</param>
    public void ForceRemoveSingleBuff(BuffType buffType, ZendaRa.StrategyGameKit.Character sufferer)
    {
        //判断目标是否可用
        if (sufferer == null)
        {
            Debugx.Log("目标不存在");
            return;
        }
        System.Type type = System.Type.GetType(buffType.ToString());
        // Exactly one matching component must be present. With zero or several, the method logs
        // and returns without removing anything.
        UnityEngine.Component[] buffs = sufferer.gameObject.GetComponents(type);
        //检查数量是否大于1
        if (buffs.Length > 1)
        {
            Debugx.Log("在" + sufferer.gameObject.name + "身上找到了多个类型为" + buffType.ToString() + "的Buff");
            return;
        }
        //检查数量是否等于0
        if (buffs.Length == 0)
        {
            Debugx.Log("在" + sufferer.gameObject.name + "身上没有找到类型为" + buffType.ToString() + "的Buff");
            return;
        }
        //执行移除
        ZendaRa.StrategyGameKit.Buff buff = buffs[0] as ZendaRa.StrategyGameKit.Buff;
        // OnRemove runs before the buff leaves BuffList and is destroyed, so subclasses can still
        // use character_goal to restore stats, as Buff_InfiniteHP does.
        buff.OnRemove();
        sufferer.BuffList.Remove(buff);
        UnityEngine.Object.Destroy(buffs[0]);
    }

    /// <summary>
    /// 强制移除Buff系统上的所有Buff
    /// </summary>
    /// <param name="character"></param>
    public void ForceRemoveAllBuff(ZendaRa.StrategyGameKit.Character character)
    {
        // GetComponentsInChildren also collects Buff components on active child objects. BuffList
        // is then cleared as a whole rather than entry by entry.
        ZendaRa.StrategyGameKit.Buff[] buffs = character.GetComponentsInChildren<ZendaRa.StrategyGameKit.Buff>();

        for (int i = 0; i < buffs.Length; i++)
        {
            buffs[i].OnRemove();
            // Destroy takes effect at the end of the frame, so the components still exist for the
            // rest of this frame.
            Destroy(buffs[i]);
        }
        character.BuffList.Clear();
    }

    public BuffData CreateDefaultBuffData(BuffType buffType)
    {
        // With a duration of float.MaxValue, the removal coroutine that Buff.Init starts does not
        // finish within any realistic play time.
        return new BuffData
        {
            Id = "DefaultBuffData",
            buffType = buffType,
            duration = float.MaxValue,
            value = 0,
            interval = float.MaxValue,
            effectResourcePath = "-1"
        };
    }
}
