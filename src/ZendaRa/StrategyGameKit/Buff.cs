/*
 * Base component for buffs on a Character. Init stores the data and both characters, adds the buff
 * to the target's BuffList once, and starts a coroutine that, after duration seconds, calls
 * OnRemove, removes the entry and destroys the component. While enabled, it listens for
 * CHARACTER_DEAD and, when its own target dies, leaves BuffList and destroys itself without
 * calling OnRemove. Subclasses override Init, OnRemove and DoLateUpdate, which runs every
 * LateUpdate. BuffInfo pairs a BuffData with an optional override value.
 */
using System.Collections;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    public class Buff : MonoBehaviour
    {
        /// <summary>
        /// 间隔计时器
        /// </summary>
        protected float intervalTimer = 0f;

        /// <summary>
        /// Buff配置数据
        /// </summary>
        public BuffData buffData;


        /// <summary>
        /// 施加Buff的目标
        /// </summary>
        protected Character character_goal;

        /// <summary>
        /// 施加Buff的单位
        /// </summary>
        protected Character character_causer;

        private void OnEnable()
        {
            Singleton<EventCenter>.Instance.AddListener("CHARACTER_DEAD", OnCharacterDead);
        }

        private void OnDisable()
        {
            Singleton<EventCenter>.Instance.RemoveListener("CHARACTER_DEAD", OnCharacterDead);
        }

        /// <summary>
        /// 初始化Buff
        /// </summary>
        /// <param name="buffInfo">配置数据</param>
        /// <param name="character_causer">施加Buff的单位</param>
        /// <param name="character_goal">施加Buff的目标</param>
        public virtual void Init(BuffInfo buffInfo, Character character_causer,Character character_goal)
        {
            this.buffData = buffInfo.BuffData;
            this.character_causer = character_causer;
            this.character_goal = character_goal;
            // The Contains check keeps a repeated Init from listing the same component twice.
            if (character_goal.BuffList.Contains(this) == false)
            {
                character_goal.BuffList.Add(this);
            }
            // The coroutine runs on this component, so destroying it or deactivating its
            // GameObject earlier stops the timed removal.
            StartCoroutine(Remove(buffInfo.BuffData.duration));
        }

        /// <summary>
        /// Unity LateUpdate
        /// </summary>
        private void LateUpdate()
        {
            DoLateUpdate();
        }

        /// <summary>
        /// buff移除
        /// </summary>
        /// <param name="duration">持续时间</param>
        /// <returns></returns>
        IEnumerator Remove(float duration)
        {
            yield return Yielders.GetWaitForSeconds(duration);
            OnRemove();
            character_goal.BuffList.Remove(this);
            Destroy(this);
        }

        protected virtual void DoBuff()
        {

        }

        /// <summary>
        /// MonoBehaviour::LateUpdate中调用的方法
        /// </summary>
        protected virtual void DoLateUpdate()
        {

        }

        /// <summary>
        /// Buff移除时调用的方法
        /// </summary>
        public virtual void OnRemove()
        {

        }

        /// <summary>
        /// 角色死亡时调用的方法
        /// </summary>
        /// <param name="sender">角色</param>
        /// <param name="e"></param>
        protected virtual void OnCharacterDead(object sender, System.EventArgs e)
        {
            // On death, OnRemove is skipped, so restorations in subclasses, such as
            // Buff_InfiniteHP resetting MaxBlood, do not run.
            if (this.character_goal == (Character)sender)
            {
                this.character_goal.BuffList.Remove(this);
                Destroy(this);
            }
        }
    }
}

public class BuffInfo
{
    public BuffData BuffData;
    /// <summary>
    /// Only the two-argument constructor sets OverrideValue to true, together with OverridedValue.
    /// </summary>
    public bool OverrideValue = false;
    public float OverridedValue;

    public BuffInfo(BuffData buffData)
    {
        this.BuffData = buffData;
        this.OverrideValue = false;
    }

    public BuffInfo(BuffData buffData, float overridedValue)
    {
        this.BuffData = buffData;
        this.OverrideValue = true;
        this.OverridedValue = overridedValue;
    }
}
