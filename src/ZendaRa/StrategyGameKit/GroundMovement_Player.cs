/*
 * Horizontal ground movement for the player, with speed and animation set by whether the input
 * points along the current facing. Pushing the way the character faces uses the forward speed and
 * plays the walk animation for the current weapon. Pushing the other way uses the back speed and
 * the back animation, without turning. Each frame's x offset is also added to the shoot
 * controller's aim point, so the aim moves with the player.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class GroundMovement_Player : GroundMovement
    {
        PlayerInput playerInput;
      

        float speed_forward;
        float speed_back;

        float x;

        /// <summary>
        /// The name is walk or back plus the current attack's data id, parsed into the enum, so
        /// every weapon id needs matching enum members or Enum.Parse throws. With zero input the
        /// else branch applies: back when facing 1, walk when facing -1.
        /// </summary>
        public override AnimationState AnimationState
        {
            get
            {
                if (playerInput.HorizontalAxis > 0)
                {
                    if (character.FacingDirection == 1)
                    {
                        return (AnimationState)Enum.Parse(typeof(AnimationState), "walk" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id);
                    }
                    else
                    {
                        return (AnimationState)Enum.Parse(typeof(AnimationState), "back" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id);
                    }
                }
                else
                {
                    if (character.FacingDirection == 1)
                    {
                        return (AnimationState)Enum.Parse(typeof(AnimationState), "back" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id);
                    }
                    else
                    {
                        return (AnimationState)Enum.Parse(typeof(AnimationState), "walk" + character.Attacks.AttackList[character.Attacks.CurrentAttack].attackData.Id);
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
            playerInput = GetComponent<PlayerInput>();
            // Forward and back speeds come from the global data entries keyed "8" and "9"; they
            // are read once, at Init.
            speed_forward = GameData.Instance.globalDataDictionary["8"].value;
            speed_back = GameData.Instance.globalDataDictionary["9"].value;
            return base.Init(character);
        }

       

        public override void GainingControl()
        {
            base.GainingControl();
        }
        public override bool LosingControl()
        {
            return base.LosingControl();
        }

        public override bool DoMove()
        {
            // Cleared every frame, so zero input adds nothing to the aim point.
            x = 0;
            if (playerInput.HorizontalAxis > 0)
            {
                if (character.FacingDirection == 1)
                {
                    x = Time.deltaTime * speed_forward * playerInput.HorizontalAxis;
                    character.Translate(x,0);
                    character.SwitchDirection(1);
                }
                else
                {
                    // Moving against the facing keeps the facing, so the character backs off at
                    // the back speed; e.g. speed 2, axis 1 and delta 0.02 give x = 0.04.
                    x = Time.deltaTime * speed_back * playerInput.HorizontalAxis;
                    character.Translate(x, 0);
                }
            }
            else if (playerInput.HorizontalAxis < 0)
            {
                if (character.FacingDirection == 1)
                {
                    x = Time.deltaTime * speed_back * playerInput.HorizontalAxis;
                    character.Translate(x, 0);
                }
                else
                {
                    x = Time.deltaTime * speed_forward * playerInput.HorizontalAxis;
                    character.Translate(x, 0);
                    character.SwitchDirection(-1);
                }
            }
            ((Player)character).ShootController.AimPoint += new Vector3(x,0,0);
            return base.DoMove();
        }     
    }
}
