/*
 * Runs the player's gun attacks. Init turns the profile's equipped weapon ids into attacks and
 * full magazines, and PrepareAttackData checks ammo and cooldown before arming an attack. Attack
 * fires it through DoAttack, which spends a round, restarts the cooldown and starts a coroutine
 * that creates damage boxes or projectiles segment by segment. RunCD ticks cooldowns only in idle,
 * ground, dodge, stand-up or attack states, and ends the after-roll once the selected attack's
 * cooldown runs out. forceControl holds the attack state from arming until that after-roll or an
 * interrupt, and the class registers itself as the global IGunInfo so ammo counts can be read
 * elsewhere.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    public class Attacks_Player : Attacks_Customized, IGunInfo
    {
        protected Vector3 targetPosition;     // 攻击对象的坐标
        protected Character target;         // 攻击对象
        protected Character previousTarget; // 上一个攻击对象
        protected Player player;
        protected PlayerInput playerInput;
        protected List<Attack> AttackList_CDover;
        bool wantsAttack; // 释放技能前摇没放完的
        CharacterData characterData;
        /// <summary>
        /// Set when an attack is armed and cleared by FinishOneAfterRoll,
        /// FinishAttackWithoutResetCD or BreakControl; ForceMaintainControl returns it.
        /// </summary>
        private bool forceControl;
        string[] attacksArray;//保存玩家装备的武器ID

        /// <summary>
        /// Copies of the selected weapon's rounds left and capacity, refreshed in Init and on every
        /// DoMove for readers through IGunInfo.
        /// </summary>
        public int CurrentAmmoRemain { get; set; }
        public int TotalAmmo { get; set; }

        [Header("当前的丹药量")]
        public int[] CurrentAmmo;//0是右枪，1是左枪
        [Header("弹药容量")]
        public int[] AmmoMax;//0是右枪，1是左枪

        private float ran;
        private string[] segmentArray;
        private string damageBoxId;
        private DamageBoxData damageBoxData;
        private string projectileId;
        private ProjectileData projectileData;
        private ProjectileInfo projectileInfo;
        /// <summary>
        /// When true the attack pose is shown, otherwise the idle pose of the same weapon; Reset,
        /// Init and LosingControl all set it back to true.
        /// </summary>
        public bool AttackAnim;
        private RotateTransform rotateTransform;
        protected PropType propType;
        protected DamageBoxInfo damageBoxInfo;

        /// <summary>
        /// Builds the enum name from the current attack id, so attack id "3" maps to attack3 or
        /// idle3; Enum.Parse throws if no such member exists.
        /// </summary>
        public override AnimationState AnimationState
        {
            get
            {
                if (AttackAnim)
                {
                    return (AnimationState)Enum.Parse(typeof(AnimationState), "attack" + AttackList[CurrentAttack].attackData.Id); ;
                }
                else
                {
                    return (AnimationState)Enum.Parse(typeof(AnimationState), "idle" + AttackList[CurrentAttack].attackData.Id); ;
                }
            }
        }


        /// <summary>
        /// 检查当前集合里是否还有弹药，以及欲切换成的Gun是否有弹药
        /// </summary>
        private bool AmmoCheck()
        {
            bool gunchange=false;
            int current=0;
            // The loop keeps the last index that still has rounds. Any such magazine leads to
            // SwitchGunMovement, and only when all are empty does it reload through AmmoMovement;
            // both paths return false.
            for (int i = 0; i < CurrentAmmo.Length; i++)
            {
                if (CurrentAmmo[i] > 0) {
                    gunchange = true; 
                    current=i;
                }
            }
            if (gunchange)
            {
                player.NextMovement=player.SwitchGunMovement;
                return false;
            }
            else
            {
                player.AmmoMovement.AddAmmo(currentAttack);
                return false;
            }
        }

        /// <summary>
        /// 汇总所需要的攻击目标信息
        /// </summary>
        /// <param name="targetPosition">鼠标点击的坐标</param>
        /// <param name="attackIndex">攻击的序号</param>
        public override void PrepareAttackData(Vector3 targetPosition, int attackIndex)
        {
            // The index is stored before the checks, so even a refused request changes the
            // selected attack. An empty magazine starts a reload instead of firing, and a cooldown
            // still running just ignores the request.
            this.CurrentAttack = attackIndex;
            if (CurrentAmmo[CurrentAttack] == 0) {
                player.AmmoMovement.AddAmmo(currentAttack);
                return;
            }
            if (this.AttackList[attackIndex].CurrentCD > 0)
            {
                return;
            }
            else
            {
                // The old target moves to previousTarget and target is cleared, so the shot is
                // launched with no target character and only the given position.
                previousTarget = target;
                target = null;
                this.targetPosition = targetPosition;

                // wantsAttack is what WantsAttack reports until DoAttack fires; forceControl keeps
                // this state active until FinishOneAfterRoll, FinishAttackWithoutResetCD or
                // BreakControl clears it.
                wantsAttack = true;
                forceControl = true;
            }
        }


        public override bool WantsAttack()
        {
            return wantsAttack;
        }

        /// <summary>
        /// Returns the component to a blank state: attack lists are emptied but kept for reuse,
        /// selection and counters go back to zero, AttackAnim returns to true, and the instance
        /// registers itself again as the global IGunInfo.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            targetPosition = Vector3.zero;
            target = null;
            previousTarget = null;
            AttackCount = 0;
            RollState = RollState.NONE;
            this.CurrentAttack = 0;
            characterData = null;

            if (AttackList != null)
            {
                AttackList.Clear();
            }
            if (AttackList_CDover != null)
            {
                AttackList_CDover.Clear();
            }

            wantsAttack = false;
            if (AttackList != null)
            {
                ResetAllCD();
            }

            AttackAnim = true;

            GunBloodGameData.Instance.IGunInfo = this;
        }

        /// <summary>
        /// Puts every attack on its full cooldown, so none can fire until RunCD counts it down.
        /// </summary>
        private void ResetAllCD()
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                AttackList[i].CurrentCD = AttackList[i].attackData.CDMax;
            }
        }

        /// <summary>
        /// Reset runs first because it empties AttackList; the lists are then reused if they
        /// already exist and created otherwise.
        /// </summary>
        public override Movement Init(Character character)
        {
            Reset();
            this.character = character;

            player = (Player)character;

            rotateTransform = GetComponentInChildren<RotateTransform>();
            playerInput = (PlayerInput)player.Input;

            AttackCount = 0;
            RollState = RollState.NONE;
            AttackAnim = true;
            characterData = character.CharacterData;

            this.damageBoxInfo = new DamageBoxInfo();
            this.projectileInfo = new ProjectileInfo();

            previousTarget = null;

            if (AttackList == null)
            {
                this.AttackList = new List<Attack>();
            }
            if (AttackList_CDover == null)
            {
                this.AttackList_CDover = new List<Attack>();
            }

            // The weapon id array is cloned because its entries are overwritten with skill ids
            // below, which would otherwise change the stored profile array.
            attacksArray = (string[])GameData.Instance.profileDictionary["0"].WeaponId.Clone();
            AmmoMax = new int[attacksArray.Length];
            CurrentAmmo = new int[attacksArray.Length];

            // For each weapon the magazine starts full at its capasity, and its slot in
            // attacksArray is replaced by its skill id. With two weapons of capacity 30 and 7,
            // AmmoMax and CurrentAmmo both become [30, 7].
            for (int i = 0; i < attacksArray.Length; i++)
            {
                AmmoMax[i] = GameData.Instance.weaponDataDictionary[attacksArray[i]].capasity;
                CurrentAmmo[i]= AmmoMax[i];
                attacksArray[i] = GameData.Instance.weaponDataDictionary[attacksArray[i]].skillID;
            }

            for (int i = 0; i < attacksArray.Length; i++)
            {
                // Skill ids without attack data are skipped; passive attacks fire once right away
                // on the player and are not added to AttackList.
                if (GameData.Instance.attackDataDictionary.ContainsKey(attacksArray[i]))
                {
                    var attackData = GameData.Instance.attackDataDictionary[attacksArray[i]];

                    var attack = new Attack(attackData, 0F);

                    if (attackData.attackType == AttackType.PassiveAttack)    // 如果攻击是被动的
                    {
                        DoAttack(attackData, character, character.transform.position);
                    }
                    else
                    {
                        this.AttackList.Add(attack);
                        // startActive attacks begin on a full cooldown; others start at 0 and can
                        // fire at once, since PrepareAttackData only refuses while CurrentCD is
                        // above 0.
                        if (attack.attackData.startActive)
                        {
                            attack.CurrentCD = attack.attackData.CDMax;
                        }
                        else
                        {
                            attack.CurrentCD = 0F;
                        }
                    }
                }
            }

            GunBloodGameData.Instance.IGunInfo = this;

            // Sets the readable ammo figures for the initially selected weapon before the first
            // DoMove refreshes them.
            CurrentAmmoRemain = CurrentAmmo[CurrentAttack];
            TotalAmmo = AmmoMax[CurrentAttack];
            return base.Init(character);
        }

        // 继续执行角逐，以防出现武器在不能攻击时过掉CD的情况
        public override bool ForceMaintainControl()
        {
            return forceControl;
        }

        /// <summary>
        /// After this check previousTarget always equals target.
        /// </summary>
        public override void GainingControl()
        {
            base.GainingControl();
            if (previousTarget != target)
            {
                previousTarget = target;
            }
        }

        /// <summary>
        /// Leaving the state restores the attack-pose flag so the next entry starts with the attack
        /// animation.
        /// </summary>
        public override bool LosingControl()
        {
            AttackAnim = true;
            return base.LosingControl();
        }

        /// <summary>
        /// 射击逻辑
        /// </summary>
        public override bool DoMove()
        {
            // If the player died while the shot's before-roll was still running, pending segment
            // coroutines are stopped so no more boxes or projectiles are created.
            if (RollState == RollState.BEFORE_ATTACK && character.CurrentMovement is DeathMovement)
            {
                StopAllCoroutines();
            }
            // Keeps the IGunInfo ammo figures in step with the selected attack's magazine.
            CurrentAmmoRemain = CurrentAmmo[CurrentAttack];
            TotalAmmo = AmmoMax[CurrentAttack];
            // Delegating to GroundMovement lets the player keep moving while this attack state is
            // active.
            character.GroundMovement.DoMove();
            return true;
        }

        // 只有非攻击状态才会跑CD，AttackLoop只执行CD相关逻辑
        public override void RunCD()
        {
            if (AttackList != null)
            {
                // Cooldowns only tick in these states, so time spent in any other movement does
                // not count. Each step subtracts deltaTime times the character's TimeScale; at
                // TimeScale 0.5 a 1 s cooldown takes 2 s.
                if (character.CurrentMovement is GroundMovement || character.CurrentMovement is IdleMovement || character.CurrentMovement is DodgeMovement || character.CurrentMovement is StandUpMovement || character.CurrentMovement == character.Attacks)
                {
                    for (int i = 0; i < AttackList.Count; i++)
                    {
                        if (AttackList[i].CurrentCD >= 0F)
                        {
                            AttackList[i].CurrentCD -= Time.deltaTime * character.TimeScale;
                            // An attack whose cooldown has gone below zero stops ticking; when the
                            // selected attack's cooldown is below zero, FinishOneAfterRoll ends
                            // its after-roll.
                            if (AttackList[CurrentAttack].CurrentCD < 0)
                            {
                                FinishOneAfterRoll();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// StopAllCoroutines cancels segments still pending from an earlier shot before the new one
        /// is launched; the muzzle effect follows.
        /// </summary>
        public override void Attack()
        {
            base.Attack();
            StopAllCoroutines();
            DoAttack(AttackList[CurrentAttack].attackData, target, targetPosition);
            PlaySE();
        }

        private Transform gunMouse = null;
        private Quaternion gunSErotation;

        private GunType gunType;//枪种类
        /// <summary>
        /// Plays the muzzle effect at AimLineStartPoint. When facing left, the point's rotation is
        /// turned 180 degrees about z, and the effect is parented to the point so it follows the
        /// gun. SMG and Compose share one effect; other gun types play none.
        /// </summary>
        private void PlaySE()
        {
            gunMouse = player.PointController.GetPoint("AimLineStartPoint");
            if (player.FacingDirection == 1) {
                gunSErotation = gunMouse.rotation;
            }
            else { gunSErotation = Quaternion.Euler(gunMouse.rotation.eulerAngles + Vector3.forward * 180); }

            gunType = GameData.Instance.weaponDataDictionary[player.ShootController.CurrentWeaponDataId].Type;

            switch (gunType)
            {
                case GunType.AWP:
                    ParticleManager.Instance.PlayEffectWithRotation(player.ShootController.AWPSE, gunMouse.position, gunSErotation).transform.SetParent(gunMouse);
                    break;
                case GunType.SMG:
                case GunType.Compose:
                    ParticleManager.Instance.PlayEffectWithRotation(player.ShootController.SMGSE, gunMouse.position, gunSErotation).transform.SetParent(gunMouse);
                    break;
                case GunType.HandGun:
                    ParticleManager.Instance.PlayEffectWithRotation(player.ShootController.HandGunSE, gunMouse.position, gunSErotation).transform.SetParent(gunMouse);
                    break;
                case GunType.ShotGun:
                    ParticleManager.Instance.PlayEffectWithRotation(player.ShootController.ShotGunSE, gunMouse.position, gunSErotation).transform.SetParent(gunMouse);
                    break;
                default: break;
            }
        }



        //换弹//换弹更新数据
        public void AmmoInstallOver() {
            // Refills to capacity the magazine at ShootController's CurrentWeaponIndex, not at
            // CurrentAttack.
            CurrentAmmo[player.ShootController.CurrentWeaponIndex] = AmmoMax[player.ShootController.CurrentWeaponIndex];
        }

        // 换弹被打断
        public void AmmoInstallBreak()
        {
        }

        // 技能后摇完时调用回调
        public override void FinishOneAfterRoll()
        {
            // Ending the after-roll releases forced control, lets ShootController take input again
            // and clears the roll state.
            base.FinishOneAfterRoll();
            forceControl = false;
            player.ShootController.IgnoreInputWhileCD = false;
            RollState = RollState.NONE;
        }

        /// <summary>
        /// Interrupt path, called from BlastUpMovement_Common.GainingControl through
        /// character.Attacks. It drops the armed attack; if the cooldown had already run out it
        /// restarts at CDMax, otherwise the remaining cooldown is kept.
        /// </summary>
        public override void FinishAttackWithoutResetCD()
        {
            base.FinishAttackWithoutResetCD();
            wantsAttack = false;
            forceControl = false;
            // 对CD清零则Reset CD
            if (AttackList[CurrentAttack].CurrentCD < 0)
            {
                AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
            }

            // Stops pending segments and returns the follow rotator to its initial rotation when
            // there is one.
            StopAllCoroutines();
            if (this.character.SkeletonController.FollowRotator != null)
            {
                this.character.SkeletonController.FollowRotator.ReturnInitRotation();
            }
            RollState = RollState.NONE;
            
        }

        /// <summary>
        /// Used by Init for passive attacks and by Attack for armed ones; only non-passive attacks
        /// spend a round and restart their cooldown.
        /// </summary>
        private void DoAttack(AttackData attackData, Character target, Vector3 targetPosition)
        {
            base.DoAttack(attackData);
            // The same recoil rotation is applied in both cases; only its last flag differs, true
            // when facing left.
            if (player.FacingDirection == 1)
            {
                rotateTransform.RotateWithBack(0, 0.5f, 0.01f, 0.1f, false);
            }
            else
            {
                rotateTransform.RotateWithBack(0, 0.5f, 0.01f, 0.1f, true);
            }
            AttackCount++;
            if (attackData.attackType != AttackType.PassiveAttack)
            {
                CurrentAmmo[CurrentAttack]--;
                AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
            }

            segmentArray = attackData.segments;
            // Only the coroutine for the attack's prop type is started; propType is then recorded
            // so that only that kind of coroutine calls OnAfterAttackRoll when it finishes.
            switch (attackData.propType)
            {
                case PropType.DamageBox:
                    StartCoroutine(LaunchDamageBox(segmentArray, attackData.Id));
                    break;
                case PropType.Projectile:
                    StartCoroutine(LaunchProjectile(segmentArray, target, targetPosition, attackData.Id));
                    break;
            }

            if (attackData.propType == PropType.Projectile)
            {
                propType = PropType.Projectile;
            }
            else
            {
                propType = PropType.DamageBox;
            }

            // Firing consumes the armed request before the before-roll begins.
            wantsAttack = false;
            OnBeforeAttackRoll();
        }

        protected override void OnBeforeAttackRoll()
        {
            base.OnBeforeAttackRoll();
        }

        protected override void OnAfterAttackRoll()
        {
            base.OnAfterAttackRoll();
        }


        //防止由Fire1Phase1状态转到GunChangePhase1状态
        public void BreakControl()
        {
            // Releases control without ending the after-roll or touching the cooldown.
            forceControl = false;
        }

        /// <summary>
        /// Creates one damage box per segment id, in order, after waiting that box's delayTime
        /// multiplied by the character's TimeScale; a delay of 0.2 at TimeScale 2 waits 0.4 s.
        /// </summary>
        protected override IEnumerator LaunchDamageBox(string[] segmentArray, string attackDataId)
        {
            int i = 0;
            while (i < segmentArray.Length)
            {
                damageBoxId = segmentArray[i];
                damageBoxData = GameData.Instance.damageBoxDataDictionary[damageBoxId];
                if (damageBoxData.delayTime > 0)
                {
                    yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime * character.TimeScale);
                }
                // A death during a wait stops all of this component's coroutines, this one
                // included, so neither this segment nor any later one is created.
                if (character.CurrentMovement is DeathMovement)
                {
                    StopAllCoroutines();
                    yield return null; ;
                }

                if (damageBoxData.parentShift > 0)
                    character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);


                if (damageBoxData.parentShift > 0)
                    character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);


                // One DamageBoxInfo instance is reused for every box and cleared before each is
                // filled.
                damageBoxInfo.Clear();
                damageBoxInfo.AttackId = attackDataId;
                DamageBox_Warrior.CreateDamageBox(damageBoxData, character, damageBoxInfo);
                i++;
            }
            // OnAfterAttackRoll runs only if the attack last fired was a damage box attack.
            if (propType == PropType.DamageBox)
            {
                this.OnAfterAttackRoll();
            }
        }

        protected override IEnumerator LaunchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId)
        {
            // Same segment loop for projectiles; each one records its 1-based position and the
            // segment count, giving (1,3), (2,3), (3,3) for three segments.
            int i = 0;
            while (i < segmentArray.Length)
            {
                projectileId = segmentArray[i];
                projectileData = GameData.Instance.projectileDataDictionary[projectileId];
                if (projectileData.delayTime > 0)
                {
                    yield return Yielders.GetWaitForSeconds(projectileData.delayTime * character.TimeScale);
                }
                if (character.CurrentMovement is DeathMovement)
                {
                    StopAllCoroutines();
                    yield return null; ;
                }
                if (projectileData.parentShift > 0)
                    character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.FacingDirection);
                projectileInfo.Clear();
                projectileInfo.AttackId = attackDataId;
                projectileInfo.orderInTeam = new int2(i + 1, segmentArray.Length);
                projectileInfo.target = target;
                projectileInfo.targetPosition = targetPosition;
                // Start point and direction are read when each projectile spawns, so delayed
                // segments use the gun's aim at that moment.
                projectileInfo.basePosition = character.PointController.GetPoint("AimLineStartPoint").position;
                projectileInfo.direction = GameDataUtil.DegreeToDirection(player.ShootController.LocalDegree);
                // Attack events raised by the projectile are forwarded through SendAttackEvent.
                Projectile_Evo.CreateProjectile(projectileData, player, projectileInfo, delegate (object sender, AttackEventArgs e)
                {
                    SendAttackEvent(sender, e);
                });
                i++;
            }
            if (propType == PropType.Projectile)
            {
                this.OnAfterAttackRoll();
            }
        }
    }
}
