/*
 * Runs a player's grapple with a monster. StruggleMovement must have StruggleMonster set before it
 * gains control. It then pauses the world through the player's TimeController, draws both on the
 * Character_Up layer, and uses repeating invokes to keep them facing each other at the monster's
 * struggle distance. Each press of s or the left mouse button in DoMove counts toward a click
 * target from the monster data; reaching it kills the monster once and switches to the win
 * animation. StruggleOver requests idle and re-aims, and LosingControl restores time and layers,
 * clears the monster and cancels the invokes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class StruggleMovement : Movement
    {
        /// <summary>
        /// Read by the animation getter, GainingControl and every invoked helper; LosingControl
        /// sets it to null, so it must be assigned again before each struggle.
        /// </summary>
        public Monster StruggleMonster;

        /// <summary>
        /// Presses needed to win, taken from the monster's clickCondition each time control is
        /// gained; the current count resets to zero alongside it.
        /// </summary>
        private int strggleClickCountMax;
        private int strggleClickCountCurrent;
        //角色坐标
        private float playerPointX;
        //怪兽坐标
        private float monsterPointX;
        //角色和怪兽的距离
        private float distanceNow;
        //角色和怪兽的挣扎距离
        private float struggleDistance;

        /// <summary>
        /// Chooses between the melee0 animation (still struggling) and melee1 (won), and ensures
        /// the kill in DoMove happens only once.
        /// </summary>
        private bool struggleWin;

        /// <summary>
        /// Maps the monster's data id to a melee animation letter: ids 113 and 115 share L, 114 and
        /// 116 share M, and any unlisted id falls back to A. The letters do not follow id order;
        /// 110 gives K, 111 J and 112 H. The getter needs StruggleMonster to be set.
        /// </summary>
        public override AnimationState AnimationState
        {
            get
            {
                switch (StruggleMonster.CharacterData.monsterData.Id)
                {
                    case "100":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_A;
                        }
                        else
                        {
                            return AnimationState.melee0_A;
                        }
                    case "101":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_B;
                        }
                        else
                        {
                            return AnimationState.melee0_B;
                        }
                    case "102":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_C;
                        }
                        else
                        {
                            return AnimationState.melee0_C;
                        }
                    case "103":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_D;
                        }
                        else
                        {
                            return AnimationState.melee0_D;
                        }
                    case "104":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_E;
                        }
                        else
                        {
                            return AnimationState.melee0_E;
                        }
                    case "105":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_F;
                        }
                        else
                        {
                            return AnimationState.melee0_F;
                        }
                    case "106":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_G;
                        }
                        else
                        {
                            return AnimationState.melee0_G;
                        }
                    case "109":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_I;
                        }
                        else
                        {
                            return AnimationState.melee0_I;
                        }
                    case "110":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_K;
                        }
                        else
                        {
                            return AnimationState.melee0_K;
                        }
                    case "111":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_J;
                        }
                        else
                        {
                            return AnimationState.melee0_J;
                        }
                    case "112":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_H;
                        }
                        else
                        {
                            return AnimationState.melee0_H;
                        }
                    case "113":
                    case "115":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_L;
                        }
                        else
                        {
                            return AnimationState.melee0_L;
                        }
                    case "114":
                    case "116":
                        if (struggleWin)
                        {
                            return AnimationState.melee1_M;
                        }
                        else
                        {
                            return AnimationState.melee0_M;
                        }
                    default:
                        if (struggleWin)
                        {
                            return AnimationState.melee1_A;
                        }
                        else
                        {
                            return AnimationState.melee0_A;
                        }
                }
            }
        }
        public override void Reset()
        {
            base.Reset();
        }
        public override Movement Init(Character character)
        {
            return base.Init(character);
        }

        public override void GainingControl()
        {
            // Indexes the monster dictionary by the monster's id, so that id needs an entry there.
            strggleClickCountMax = GameData.Instance.monsterDataDictionary[StruggleMonster.CharacterData.monsterData.Id].clickCondition;
            strggleClickCountCurrent = 0;
            struggleWin = false;
            ((Player)character).TimeController.PauseWorld(character, StruggleMonster);
            //设置排序方式
            character.SkeletonController.SortingLayerName = "Character_Up";
            StruggleMonster.SkeletonController.SortingLayerName = "Character_Up";
            // The player's sorting order is copied from the monster's SortingOrderAVG, so both
            // sort together on the shared layer.
            character.SkeletonController.SortingOrder = StruggleMonster.SkeletonController.SortingOrderAVG;
            character.SkeletonController.BoneFollowController.SwitchFollowMode((SkeletonUtilityBone.Mode.Follow), true);

            // Faces both characters at once, before any repeating invoke has run.
            SetStruggleDirection();
            
            // This check uses CharacterData.Id, while the animation switch uses monsterData.Id.
            // For "110" no positioning, facing or death check is scheduled, so the pair keeps its
            // starting spacing and a death is not detected here.
            if (!StruggleMonster.CharacterData.Id.Equals("110"))
            {
                SetStrugglePosition();
                // Positioning runs immediately and then repeats at an interval equal to the
                // unscaled frame delta of the frame when control was gained.
                InvokeRepeating("SetStrugglePosition", 0, Time.unscaledDeltaTime * 1f);
                // Facing starts one interval later because it was already set just above.
                InvokeRepeating("SetStruggleDirection", Time.unscaledDeltaTime, Time.unscaledDeltaTime * 1f);
                InvokeRepeating("UnusualDeadCheck", 0, Time.unscaledDeltaTime * 1f);
            }
        }


        /// <summary>
        /// Coroutine that loops for as long as it runs, reapplying helmet, cloth and shoe textures
        /// from profile "0" once per frame for each slot whose equip id is not "-1".
        /// </summary>
        IEnumerator ChangeSlotTexture()
        {
            while(true)
            {
                if (!GameData.Instance.profileDictionary["0"].EquipId[0].Equals("-1"))
                {
                    character.SkeletonController.GetComponent<SkinChanger>().ChangeSlotTexture(ItemType.Helmet, GameData.Instance.profileDictionary["0"].EquipId[0]);
                }
                if (!GameData.Instance.profileDictionary["0"].EquipId[1].Equals("-1"))
                {
                    character.SkeletonController.GetComponent<SkinChanger>().ChangeSlotTexture(ItemType.Cloth, GameData.Instance.profileDictionary["0"].EquipId[1]);
                }
                if (!GameData.Instance.profileDictionary["0"].EquipId[2].Equals("-1"))
                {
                    character.SkeletonController.GetComponent<SkinChanger>().ChangeSlotTexture(ItemType.Shoe, GameData.Instance.profileDictionary["0"].EquipId[2]);
                }
                yield return null;
            }
        }

        //挣扎过程中怪兽意外死亡
        void UnusualDeadCheck()
        {
            // A missing or destroyed monster ends the struggle. A dead monster ends it only if its
            // death cause is not 1, the value DoMove sets when the player wins.
            if (StruggleMonster == null)
            {
                StruggleOver();
            }else
            if (StruggleMonster.IsDead && ((DeathMovement_Common)StruggleMonster.DeathMovement).deathCause != 1)
            {
                StruggleOver();
            }
        }

        void SetStruggleDirection()
        {
            playerPointX = character.transform.position.x;
            monsterPointX = StruggleMonster.transform.position.x;
            // Positive when the player stands to the right of the monster.
            distanceNow = playerPointX - monsterPointX;
            // The target spacing is the third entry of the monster's attackDistance array.
            struggleDistance = StruggleMonster.CharacterData.monsterData.attackDistance[2];

            // Both branches of the distance test set the same facing: a player left of the monster
            // faces 1 and the monster faces -1, and the reverse otherwise.
            if (Mathf.Abs(distanceNow) > struggleDistance)
            {
                if (playerPointX < monsterPointX)
                {
                    character.SwitchDirection(1);
                    StruggleMonster.SwitchDirection(-1);
                }
                else
                {
                    character.SwitchDirection(-1);
                    StruggleMonster.SwitchDirection(1);
                }
            }
            else
            {
                if (playerPointX < monsterPointX)
                {
                    character.SwitchDirection(1);
                    StruggleMonster.SwitchDirection(-1);
                }
                else
                {
                    character.SwitchDirection(-1);
                    StruggleMonster.SwitchDirection(1);
                }
            }
        }

        void SetStrugglePosition()
        {
            playerPointX = character.transform.position.x;
            monsterPointX = StruggleMonster.transform.position.x;
            distanceNow = playerPointX - monsterPointX;
            struggleDistance = StruggleMonster.CharacterData.monsterData.attackDistance[2];

            // Within 0.1 of the target spacing both characters stay where they are.
            if (Mathf.Abs(Mathf.Abs(distanceNow) - struggleDistance) < 0.1f)
                return;

            // Every case moves each character by half the error in opposite directions, so their
            // midpoint stays put. Example: player at 0, monster at 5 and spacing 3 give
            // distanceNow -5; the player moves to 1 and the monster to 4, leaving a gap of 3.
            if (Mathf.Abs(distanceNow) > struggleDistance)
            {
                if (playerPointX < monsterPointX)
                {
                    character.transform.position -= new Vector3((distanceNow + struggleDistance) / 2, 0, 0);
                    StruggleMonster.transform.position += new Vector3((distanceNow + struggleDistance) / 2, 0, 0);
                }
                else
                {
                    StruggleMonster.transform.position += new Vector3((distanceNow - struggleDistance) / 2, 0, 0);
                    character.transform.position += new Vector3((struggleDistance - distanceNow) / 2, 0, 0);
                }
            }
            else
            {
                if (playerPointX < monsterPointX)
                {
                    StruggleMonster.transform.position -= new Vector3((-distanceNow - struggleDistance) / 2, 0, 0);
                    character.transform.position -= new Vector3((struggleDistance + distanceNow) / 2, 0, 0);
                }
                else
                {
                    character.transform.position -= new Vector3((distanceNow - struggleDistance) / 2, 0, 0);
                    StruggleMonster.transform.position -= new Vector3((struggleDistance - distanceNow) / 2, 0, 0);
                }
            }
        }
        public override bool LosingControl()
        {
            ((Player)character).TimeController.ReturnNormal();

            //恢复角色图层
            character.SkeletonController.SortingLayerName = "Character";

            //恢复怪兽图层
            StruggleMonster.SkeletonController.SortingLayerName = "Character";

            // Cleared only after the monster's layer is reset above, since that line needs the
            // reference.
            StruggleMonster = null;

            // Cancelling invokes that were never started, as for id "110", has no effect.
            CancelInvoke("UnusualDeadCheck");
            CancelInvoke("SetStrugglePosition");
            CancelInvoke("SetStruggleDirection");
            return false;
        }

        /// <summary>
        /// Only requests idle; the layer, time and invoke cleanup is left to LosingControl. The aim
        /// point is placed 10 units along +x and 0.5 up from the player whatever the facing, then
        /// aimed.
        /// </summary>
        public void StruggleOver()
        {
            character.NextMovement = character.IdleMovement;
            ((Player)character).ShootController.AimPoint = character.transform.position + new Vector3(10f,0.5f,0f);
            ((Player)character).ShootController.AimTarget();
        }
        public override bool DoMove()
        {
            // A key-down of s and a mouse press in the same frame count as one press.
            if (Input.GetKeyDown("s") || Input.GetMouseButtonDown(0))
            {
                strggleClickCountCurrent++;
                // Example: with clickCondition 5, the fifth press reaches the target, and the
                // count is clamped there so later presses do not raise it. A condition of 0 or
                // less wins on the first press.
                if (strggleClickCountCurrent >= strggleClickCountMax)
                {
                    strggleClickCountCurrent = strggleClickCountMax;
                    if(!struggleWin)
                    {
                        // Sets blood to 0, triggers the hurt box and marks death cause 1, so
                        // UnusualDeadCheck ignores this death. Winning does not call StruggleOver
                        // here.
                        StruggleMonster.SetBlood(0, true);
                        StruggleMonster.CharacterHurtBox.Damage();
                        ((DeathMovement_Common)StruggleMonster.DeathMovement).deathCause = 1;
                    }
                    struggleWin = true;
                }
            }
            return true;
        }
    }
}
