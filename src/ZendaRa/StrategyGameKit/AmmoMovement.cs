/*
 * A reload movement state for the player. AddAmmo sets the reload time from the current weapon's
 * clipFedTime and queues this movement. While it has control, the gun IK and head bones follow the
 * animation. DoMove counts the time down, scaled by TimeScale, while ground movement goes on; when
 * time runs out it drops forced control and reports AmmoInstallOver. BreakControl ends it early
 * with AmmoInstallBreak, and LosingControl restores the bones and refills the current attack's
 * remaining and total ammo.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit {
    public class AmmoMovement : Movement {
        Player player;
        bool forceControl = false;
        float currentAmmoTime;
		Attacks_Player playerAttack;
		SkeletonUtilityBone gunIKBone, headBone;
        public override AnimationState AnimationState {
            get {
                // The state name is "addAmmo" followed by the current attack's data id, so
                // AnimationState needs a member for each such id or Enum.Parse throws.
                return (AnimationState)System.Enum.Parse(typeof(ZendaRa.StrategyGameKit.AnimationState), "addAmmo" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id);
            }
        }
        public float AmmoMaxTime;
        public override void Reset() {
            base.Reset();
            forceControl = false;
        }
        public override Movement Init(Character character) {
            forceControl = false;
            player = GetComponent<Player>();
			playerAttack = ((Attacks_Player)player.Attacks);
            return base.Init(character);
        }

        public override void GainingControl() {
            base.GainingControl();
            currentAmmoTime = AmmoMaxTime;
            forceControl = true;
            // Both bones are looked up once and cached; headBone is the bone on the child named
            // "tou", found by deep search.
            if(gunIKBone == null) {
				gunIKBone = player.ShootController.GunIK.GetComponent<SkeletonUtilityBone>();
			}
			if(headBone == null) {
				headBone = player.transform.FindDeepChild("tou").GetComponent<SkeletonUtilityBone>();
			}
			gunIKBone.mode = SkeletonUtilityBone.Mode.Follow;
			headBone.mode = SkeletonUtilityBone.Mode.Follow;
        }
		public override bool LosingControl() {
			gunIKBone.mode = SkeletonUtilityBone.Mode.Override;
			headBone.mode = SkeletonUtilityBone.Mode.Override;
			player.SkeletonController.FollowRotator.ReturnInitRotation();
			playerAttack.CurrentAmmoRemain = playerAttack.CurrentAmmo[playerAttack.CurrentAttack];
			playerAttack.TotalAmmo = playerAttack.AmmoMax[playerAttack.CurrentAttack];
			return base.LosingControl();
		}
        public override bool DoMove() {
            // Example: with AmmoMaxTime 1.5 and TimeScale 1 at 60 frames per second, the timer
            // drops below zero after about 90 frames; until then ForceMaintainControl keeps this
            // state active.
            if (currentAmmoTime < 0) {
                forceControl = false;
                ((Attacks_Player)character.Attacks).AmmoInstallOver();
            } else {
                currentAmmoTime -= Time.deltaTime * character.TimeScale;
            }
            character.GroundMovement.DoMove();
            return base.DoMove();
        }
        public override bool ForceMaintainControl() {
            return forceControl;
        }
        public void BreakControl() {
            if (forceControl) {
                forceControl = false;
                ((Attacks_Player)character.Attacks).AmmoInstallBreak();
            }
        }

        public void AddAmmo(int GunIndex) {
            player.AmmoMovement.AmmoMaxTime = GameData.Instance.weaponDataDictionary[GameData.Instance.profileDictionary["0"].WeaponId[player.ShootController.CurrentWeaponIndex]].clipFedTime;
            player.NextMovement = player.AmmoMovement;
        }
    }
}
