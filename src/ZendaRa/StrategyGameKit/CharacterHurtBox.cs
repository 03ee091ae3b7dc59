/*
 * Applies a DamageInfo to the bound character. It may first push the character away from the
 * damage box and play a hit effect. Damage is attack minus defence, scaled by the hit part when
 * the attacker is a Player and rewritten by the attacker's final-damage buff if present, then
 * rounded and taken from blood, which is clamped to [0, MaxBlood]. At zero blood the character's
 * attacks end and it enters death. Otherwise it gets leg loss, a physics push, a possible blast-up
 * and the damage box's buffs. Init must run first to bind the character and cache the data.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色受击盒
    /// 角色接受DamageInfo
    /// </summary>
    public class CharacterHurtBox : MonoBehaviour, IHurtable
    {
        /// <summary>
        /// 当前受击体
        /// </summary>
        protected Character character;
        public string hurtPosition;
        /// <summary>
        /// Part multipliers read from global data once, in Init. Later changes to that data are not
        /// seen.
        /// </summary>
        private float head;
        private float body;
        private float leg;

        /// <summary>
        /// Scratch value overwritten on every hit.
        /// </summary>
        private float damageValue;

        private float factor1;
        private float factor2;

        private int pushDirection;

        /// <summary>
        /// 伤害制造者
        /// </summary>
        private Character damageCauser;

        /// <summary>
        /// 受击攻击技能
        /// </summary>
        private DamageBoxData damageBoxData;

        /// <summary>
        /// 伤害盒位置
        /// </summary>
        private Vector3 damageBoxPosition;

        /// <summary>
        /// 受击盒位置
        /// </summary>
        private Vector3 basePosition;

        /// <summary>
        /// 伤害盒信息
        /// </summary>
        private DamageInfo damageInfo;

        /// <summary>
        /// buffId数组
        /// </summary>
        private string[] buffIds;

        /// <summary>
        /// 攻击字典对象引用
        /// </summary>
        private Dictionary<string, AttackData> attackDataDictionary;

        /// <summary>
        /// buff数据引用
        /// </summary>
        private Dictionary<string, BuffData> buffDataDictionary;

        /// <summary>
        /// 标记当前经过的伤害盒是否为范围内伤害
        /// </summary>
        private bool rangeDamageBox;

        /// <summary>
        /// 容器
        /// </summary>
        static Dictionary<string, int> abs;
        /// <summary>
        /// 获取角色
        /// </summary>
        public virtual Character Character => character;

        /// <summary>
        /// Must run before any Damage call, which reads character and the cached dictionaries.
        /// </summary>
        public void Init(Character character)
        {
            this.character = character;

            factor1 = 0.05f;
            factor2 = 0f;
            // These are references to the shared dictionaries, not copies.
            attackDataDictionary = GameData.Instance.attackDataDictionary;
            buffDataDictionary = GameData.Instance.buffDataDictionary;

            head = GameData.Instance.globalDataDictionary["11"].value;
            body = GameData.Instance.globalDataDictionary["12"].value;
            leg = GameData.Instance.globalDataDictionary["13"].value;
            
        }

        public virtual void Damage(DamageInfo info)
        {
            // These fields keep the last hit and are overwritten on every call.
            damageInfo = info;
            damageCauser = info.DamageBox.Character;
            damageBoxData = info.DamageBox.DamageBoxData;
            damageBoxPosition = info.DamageBox.transform.position;
            basePosition = character.transform.position;

            //只有挨打者处于非硬直状态下 且非超级护盾buff状态，才会处理
            if (damageBoxData.targetShift > 0 && character.ContainsBuff(BuffType.Buff_SuperArmor) == false)
            {
                // Pushes away from the damage box. A box to the right of the collider gives -1,
                // and a box to the left or at the same X gives +1.
                if (info.DamageBox.transform.position.x > character.ColliderController.transform.position.x)
                {
                    pushDirection = -1;
                }
                else
                {
                    pushDirection = 1;
                }

                character.PushCharacter(damageBoxData.targetShift, damageBoxData.targetShiftTime, pushDirection);

                #region 挨打位置特效优化
                // An effect path of "-1" means no hit effect.
                if (!damageBoxData.targetEffectResourcePath.Equals("-1"))
                {
                    ParticleManager.Instance.PlayEffectWithRotation(damageBoxData.targetEffectResourcePath, damageBoxPosition, Quaternion.identity, character.transform, character.FacingDirection, false, -1);
                }
                #endregion
            }

            //==============================================角色伤害公式==============================================


            //基本伤害
            damageValue = damageCauser.AttackValue-character.DefenceValue;


            //部位加成
            rangeDamageBox = damageInfo.DamageBox.DamageBoxData.attackCountType == AttackCountType.RangeAttack ? true : false;

            // Part multipliers apply only to Player attackers, and other attackers deal the plain
            // difference. With attack 50, defence 20 and a head multiplier of 2, a head hit gives
            // 60. The difference is not floored at zero, so a negative value raises blood, up to
            // MaxBlood.
            if (info.DamageBox.Character is Player)
            {
                switch (info.HurtPart)
                {
                    case "Head":
                        damageValue *= head;
                        break;
                    case "LeftLeg_0":
                    case "LeftLeg_1":
                    case "LeftLeg_2":
                    case "RightLeg_0":
                    case "RightLeg_1":
                    case "RightLeg_2":
                        damageValue *= leg;
                        break;
                    case "Invincible1":
                    case "Invincible2":
                    case "Invincible3":
                    case "Invincible4":
                    case "Invincible5":
                    case "Invincible6":
                    case "Invincible7":
                    case "Invincible8":
                    case "Invincible9":
                        // Invincible parts take nothing from non-range boxes and the body
                        // multiplier from range attacks.
                        if (rangeDamageBox == false)
                        {
                            damageValue *= 0;
                        }
                        else
                        {
                            damageValue *= body;
                        }
                        break;
                    default:
                        // Any part not listed, torso hits included, uses the body multiplier.
                        damageValue *= body;
                        break;
                }
            }

            //特定稳定暴击角色盲点
            if (damageCauser.ContainsBuff(BuffType.Buff_FinalDamageChange))
            {
                // The buff component's result replaces the value before rounding.
                damageValue = damageCauser.GetComponent<Buff_FinalDamageChange>().CalculateDamage(damageValue);
            }
           

            // Mathf.Round sends halves to the even integer, so 12.5 becomes 12 and 13.5 becomes
            // 14.
            damageValue = Mathf.Round(damageValue);

            //伤害 = 攻击力 - 防御力
            character.OnDamage(info, new Vector2(character.Blood, character.Blood - damageValue));
            // Blood 30 hit for 45 is clamped to 0, which triggers the death branch below.
            character.SetBlood(Mathf.Clamp(character.Blood - damageValue, 0, character.MaxBlood));

            //判断类型，受击不同的效果
            //state 由当前运行状态变为目标状态
            //当前角色血量是否小于零
            if (character.Blood <= 0)
            {
                // Attacks end before the switch to death, and the death movement receives this
                // hit's info.
                character.Attacks.FinishWholeAttack();

                ((DeathMovement_Common)character.DeathMovement).DamageInfo = info;
                character.NextMovement = character.DeathMovement;
            }
            else
            {
                //受击之后基本都需要用到双腿残缺状态
                character.SkeletonController.LegLosed = true;

                //设置受击力度
                character.ColliderController.AddForce(info.Collider2D.tag, Vector2.one * 4f * damageBoxData.strength);

                //受击是否会被击飞
                if (damageBoxData.canBlastUp)
                {

                    // Blast-up needs a blast-up movement and is blocked by Freeze or SuperArmor.
                    if (character.BlastUpMovement != null && character.ContainsBuff(BuffType.Buff_Freeze) == false && character.ContainsBuff(BuffType.Buff_SuperArmor) == false)
                    {
                        if (character.CurrentMovement is DodgeMovement)
                        {
                            // A dodge in progress has its coroutines stopped before blast-up takes
                            // over.
                            character.DodgeMovement.StopAllCoroutines();
                        }

                        character.NextMovement = character.BlastUpMovement;
                        // Blast velocity is blastUpHeigh × timeScale × 0.2. A height of 10 gives 2
                        // at timeScale 1 and 1 at timeScale 0.5.
                        character.BlastUpMovement.BlastVelocityRemain = info.DamageBox.DamageBoxData.blastUpHeigh * Time.timeScale * 0.2f;
                    }
                }

                // Buffs apply in the same way whatever the attacker type.
                if (info.DamageBox.Character is Player)
                {
                    //buff状态
                    DealWithBuffIfExist(info);
                }
                else
                {
                    DealWithBuffIfExist(info);
                }
            }
        }







        #region 非范围伤害 -常规受击
        /// <summary>
        /// Changes state only, not blood. It moves to death at zero blood, and otherwise to
        /// DamageMovement with no info unless the character is dizzy or frozen.
        /// </summary>
        public void Damage()
        {
            //当前角色血量是否小于零
            if (character.Blood <= 0)
            {
                character.Attacks.FinishWholeAttack();
                character.NextMovement = character.DeathMovement;
            }
            else
            {
                // Dizzy and frozen states are not interrupted by the damage state.
                if (character.CurrentMovement != character.DizzyMovement && character.CurrentMovement != character.Freezemovement)
                {
                    character.NextMovement = character.DamageMovement;
                    character.DamageMovement.DamageInfo = null;

                }
            }
        }
        #endregion

        #region 状态类型受击伤害

        /// <summary>
        /// 受击的buff状态处理
        /// </summary>
        /// <param name="info"></param>
        protected void DealWithBuffIfExist(DamageInfo info, bool overrideValue = false, float value = 0)
        {
            

            // The buff ids are '|'-separated, so "3|7" gives two ids. Ids missing from the buff
            // dictionary are skipped.
            buffIds = info.DamageBox.DamageBoxData.buffId.Split(new char[] { '|' });

            for (int i = 0; i < buffIds.Length; i++)
            {
                if (buffDataDictionary.ContainsKey(buffIds[i]))
                {
                    BuffData buffData = buffDataDictionary[buffIds[i]];
                    switch (buffData.buffType)
                    {
                        case BuffType.Buff_Freeze:
                            // Freeze is blocked by either the lasting or the temporary anti-freeze
                            // buff.
                            if (character.ContainsBuff(BuffType.Buff_AntiFreeze) == false && character.ContainsBuff(BuffType.Buff_AntiFreeze_Temp) ==false)
                            {
                                if (overrideValue == false)
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), info.DamageBox.Character, character);

                                }
                                else
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData, value), info.DamageBox.Character, character);
                                }
                            }
                            break;
                        case BuffType.Buff_Dizzy:
                            // Dizzy is blocked by the anti-dizzy buff.
                            if (character.ContainsBuff(BuffType.Buff_AntiDizzy) == false)
                            {
                                if (overrideValue == false)
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), info.DamageBox.Character, character);
                                }
                                else
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData, value), info.DamageBox.Character, character);
                                }
                            }
                            break;

                        default:
                            // overrideValue picks the BuffInfo constructor that takes value. Both
                            // calls in Damage use the defaults.
                            if (overrideValue == false)
                            {
                                BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), info.DamageBox.Character, character);
                            }
                            else
                            {
                                BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData, value), info.DamageBox.Character, character);
                            }
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
