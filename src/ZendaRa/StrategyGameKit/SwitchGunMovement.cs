/*
 * Player weapon switch that holds control while forceControl is set. It plays the switchGun
 * animation for the incoming weapon and keeps running the ground movement each frame.
 * GainingControl picks the next attack cyclically, puts the gun IK and head bones into Follow
 * mode, and sets the aim start point for the next gun. SwitchOver then advances the weapon index,
 * puts the bones back to Override, and copies damage, range and ammo for the new weapon.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class SwitchGunMovement : Movement
    {
        Player player;
        SkeletonUtilityBone gunIKBone;
        SkeletonUtilityBone headBone;
        Attacks_Player playerAttack;
        int nextAttack;
        bool forceControl = false;
        public override AnimationState AnimationState
        {
            get
            {
                // Uses nextAttack, captured on gaining control, so the animation stays on the
                // incoming weapon.
                return (AnimationState)Enum.Parse(typeof(AnimationState), "switchGun" + character.Attacks.AttackList[nextAttack].attackData.Id);
            }
        }
        public override void Reset()
        {
            base.Reset();
            forceControl = false;
        }
        public override Movement Init(Character character)
        {
            forceControl = false;
            player = GetComponent<Player>();
            playerAttack = (Attacks_Player)player.Attacks;
            return base.Init(character);
        }

        public override void GainingControl()
        {
            base.GainingControl();
            forceControl = true;
            // Example: with three guns and current index 2, the next attack is (2 + 1) % 3 = 0.
            // CurrentAttack moves now, while CurrentWeaponIndex only moves in SwitchOver.
            player.Attacks.CurrentAttack = (player.ShootController.CurrentWeaponIndex + 1) % player.ShootController.Guns.Length;
            nextAttack = player.Attacks.CurrentAttack;
            if (gunIKBone == null)
            {
                gunIKBone = player.ShootController.GunIK.GetComponent<SkeletonUtilityBone>();
            }
            if (headBone == null)
            {
                // The head bone is found once by the child name "tou" and then cached.
                headBone = player.transform.FindDeepChild("tou").GetComponent<SkeletonUtilityBone>();
            }
            gunIKBone.mode = SkeletonUtilityBone.Mode.Follow;
            headBone.mode = SkeletonUtilityBone.Mode.Follow;

            //给瞄准点赋一个初始位置
            int ind = player.ShootController.CurrentWeaponIndex + 1;
            // Same wraparound as the modulo above, giving the index of the gun being switched to.
            if (ind == player.ShootController.Guns.Length)
            {
                ind = 0;
            }
            player.ShootController.AimStartPoint.localPosition = player.ShootController.Guns[ind].aimStartPoint;
        }

        public override bool LosingControl()
        {
            return base.LosingControl();
        }

        public override bool DoMove()
        {
            // Keeps the player walking during the switch; the ground movement's return value is
            // ignored.
            character.GroundMovement.DoMove();
            return base.DoMove();
        }

        public override bool ForceMaintainControl()
        {
            // Set in GainingControl; cleared by SwitchOver, BreakControl and Reset.
            return forceControl;
        }

        public void SwitchOver()
        {
            forceControl = false;
            // Wraps to 0 after the last gun, matching the attack chosen in GainingControl as long
            // as neither index changed in between.
            if (player.ShootController.CurrentWeaponIndex == player.ShootController.Guns.Length - 1)
            {
                player.ShootController.CurrentWeaponIndex = 0;
            }
            else
            {
                player.ShootController.CurrentWeaponIndex += 1;
            }
            player.AttackValue = player.ShootController.Guns[player.ShootController.CurrentWeaponIndex].attackValue;
            gunIKBone.mode = SkeletonUtilityBone.Mode.Override;
            headBone.mode = SkeletonUtilityBone.Mode.Override;
            // Range is looked up through the new CurrentWeaponDataId, so the weapon index must be
            // advanced before this line.
            player.ShootController.R = GameData.Instance.weaponDataDictionary[player.ShootController.CurrentWeaponDataId].distance;
            player.SkeletonController.FollowRotator.ReturnInitRotation();
            // Ammo values come from per-attack arrays indexed by CurrentAttack, which
            // GainingControl already moved to the new weapon.
            playerAttack.CurrentAmmoRemain = playerAttack.CurrentAmmo[playerAttack.CurrentAttack];
            playerAttack.TotalAmmo = playerAttack.AmmoMax[playerAttack.CurrentAttack];
        }
        /// <summary>
        /// Releases forced control without advancing the weapon or putting the bones back to
        /// Override, unlike SwitchOver.
        /// </summary>
        public void BreakControl()
        {
            if (forceControl)
            {
                forceControl = false;
            }
        }
    }
}
