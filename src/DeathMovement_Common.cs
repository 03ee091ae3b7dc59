/*
 * Handles a character's death. On gaining control it hides the health bar, moves all colliders to
 * the PassThrough layer, kills the character and plays a random death sound. Then, by death type,
 * it may switch to ragdoll physics and push the body along the damage box's direction. Every path
 * schedules the colliders' BeStatic after 7 s and the return to the pool after 8 s; Reset cancels
 * a pending BeStatic. The public deathCause and DamageInfo are read here and only cleared by this
 * class; deathCause 1 picks the melee1 pose and delays the ragdoll until that clip has played.
 */
using UnityEngine;
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 死亡方式
/// </summary>
public class DeathMovement_Common : DeathMovement
{
    /// <summary>
    /// 死因
    /// </summary>
    public int deathCause = 0;
    /// <summary>
    /// Damage that caused the death; when null, Kill receives null and no push force is applied.
    /// </summary>
    public DamageInfo DamageInfo;
    Vector2 damageBoxDirection;
    /// <summary>
    /// Tone ids; Init caches the character's own list, and GainingControl overwrites it with the
    /// monster data's list for non-player characters.
    /// </summary>
    string[] deathTone;

    public override AnimationState AnimationState
    {
        get
        {
            if (deathCause == 1)//1为爆头 0为枪击
            {
                return AnimationState.melee1;
            }
            else { return AnimationState.die0; }
        }
    }

    /// <summary>
    /// Clears the death inputs so a reused character starts with a plain death, and cancels a
    /// pending BeStatic so it does not fire on that character later.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        deathCause = 0; DamageInfo = null;
        if (character.ColliderController.IsInvoking("BeStatic"))
        {
            character.ColliderController.CancelInvoke("BeStatic");
        }
    }

    public override Movement Init(Character character)
    {
        deathCause = 0;
        deathTone = character.CharacterData.deathTone;
        return base.Init(character);
    }

    private void RagdollSwitch()
    {      
            character.ColliderController.RagdollSwitch(true);        
    }

    public override void GainingControl()
    {
        base.GainingControl();

        character.CharacterUIController.EnableHpBar(false);

        character.ColliderController.SetAllLayerMask(LayerMask.NameToLayer("PassThrough"));
        character.Kill(DamageInfo);
        if (character.TeamType == TeamType.Player)
        {
            // Player tones are skipped when the list is null or its first entry is "-1";
            // Random.Range with int bounds excludes the upper bound, so the index always falls
            // inside the array.
            if (character.CharacterData.deathTone != null && !character.CharacterData.deathTone[0].Equals("-1"))
            {int toneIndex = UnityEngine.Random.Range(0, character.CharacterData.deathTone.Length);
            AudioManager.Instance.PlayTone(character.CharacterData.deathTone[toneIndex]);
            }
        }
        else
        {
            // Monster tones come from the monster data keyed by the npc's characterId; an empty
            // list or a first entry of "-1" plays nothing.
            deathTone = GameData.Instance.monsterDataDictionary[character.CharacterData.npcData.characterId].deathTone;
            if (deathTone.Length > 0 && !deathTone[0].Equals("-1"))
            {
            int toneIndex = UnityEngine.Random.Range(0, deathTone.Length);
            AudioManager.Instance.PlayTone(deathTone[toneIndex]);
            }  
        }
        // PurePhysical is the fallback for characters that are neither Monster nor Player; a
        // Player always gets PureAnimation.
        DeathType deathType = DeathType.PurePhysical;
        if (character is Monster)
        {
            deathType = character.CharacterData.monsterData.deathType;
        }
        if (character is Player)
        {
            deathType = DeathType.PureAnimation;
        }
        switch (deathType)
        {
            case DeathType.PhysicalMixAnimation:
                // A non-headshot death goes ragdoll at once and, when damage info exists, is
                // pushed along the damage box's facing: x is scaled by a random 1–2 and y by twice
                // a random 1–2, all times the box strength. For direction (1, 0.5) and strength
                // 10, both x and y land between 10 and 20.
                if (deathCause != 1)
                {
                    character.ColliderController.RagdollSwitch(true);

                    if (DamageInfo != null)
                    {
                        damageBoxDirection = GameDataUtil.DegreeToDirection(DamageInfo.DamageBox.transform.rotation.eulerAngles.z);

                        character.ColliderController.AddForce(DamageInfo.Collider2D.tag, new Vector2(UnityEngine.Random.Range(1f, 2f) * damageBoxDirection.x, 2 * UnityEngine.Random.Range(1f, 2f) * damageBoxDirection.y) * DamageInfo.DamageBox.DamageBoxData.strength);
                    }

                }
                else
                {
                    // For a headshot the ragdoll waits for the full melee1 clip length, so that
                    // animation plays out before physics takes over.
                    Invoke("RagdollSwitch", character.AnimationBridge.animator.GetClipLength("melee1"));
                }
                // Only this death type plays the character's death effect, placed at its AimPoint.
                ParticleManager.Instance.PlayEffect(character.CharacterData.DeathSpecialEffect, character.PointController.GetPoint("AimPoint").position);
                // BeStatic at 7 s is scheduled one second before ReturnToPool at 8 s.
                character.ColliderController.Invoke("BeStatic", 7);
                character.Invoke("ReturnToPool", 8f);
                break;
            // PureAnimation skips the ragdoll and the push entirely and only schedules the
            // cleanup.
            case DeathType.PureAnimation:
                character.ColliderController.Invoke("BeStatic", 7);
                character.Invoke("ReturnToPool", 8f);
                break;
            case DeathType.PurePhysical:
                if (deathCause != 1)
                {
                    character.ColliderController.RagdollSwitch(true);
                    if (DamageInfo != null)
                    {
                        damageBoxDirection = GameDataUtil.DegreeToDirection(DamageInfo.DamageBox.transform.rotation.eulerAngles.z);
                        character.ColliderController.AddForce(DamageInfo.Collider2D.tag, new Vector2(UnityEngine.Random.Range(1f, 2f) * damageBoxDirection.x, 2 * UnityEngine.Random.Range(1f, 2f) * damageBoxDirection.y) * DamageInfo.DamageBox.DamageBoxData.strength);
                    }
                }
                else
                {
                    Invoke("RagdollSwitch", character.AnimationBridge.animator.GetClipLength("melee1"));
                }
                character.ColliderController.Invoke("BeStatic", 7);
                character.Invoke("ReturnToPool", 8f);
                break;
        }
    }

    /// <summary>
    /// deathCause is also cleared on leaving, so a stale headshot value cannot carry into the next
    /// death.
    /// </summary>
    public override bool LosingControl()
    {
        deathCause = 0;
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        return base.DoMove();
    }

}
