/*
 * Projectile that keeps flying through characters, spawning damage areas at each one it is allowed
 * to hit and once more when it touches the ground. Each character counts only once per flight,
 * tracked in targetHashSet. Hits are then filtered by the team and target-type flags in
 * projectileData.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class Projectile_DamagePass : Projectile_Evo {
    private string[] damageBoxArray;
    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.layer == Layer.Ground)
        {
            // Ground contact also launches damage boxes and then clears the hit set. When isPooled
            // is false, the object goes back to the pool and TargetDamagedHashSet is cleared two
            // frames later.
            touchGround = true;
            ReadyLaunchDamageBox(collider);

            if (isPooled == false)
            {
                ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
                Invoke("ClearHashSet", Time.deltaTime * 2);
            }
            targetHashSet.Clear();
            return;
        }

        Character touchedCharacter = collider.GetCharacter();

        if (touchedCharacter == null)
        {
            return;
        }

        int id = collider.GetCharacter().InstanceId;

        if (targetHashSet.Contains(id) == true)
        {
            return;
        }
        else
        {
            targetHashSet.Add(id);
        }

    

        hitEventArgs.Collider2D = collider;
        hitEventArgs.Projectile_Evo= this;

        // OnHit fires before any filter, so every newly touched character gets the hit event even
        // when no damage follows.
        touchedCharacter.OnHit(hitEventArgs);

        // ToSelf limits hits to the caster, who then also needs ToAllTeammate set, because the
        // teammate check below applies to the caster's own team.
        if ( (projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)  //召唤技能的目标是自己
        {
            if (touchedCharacter != character)
            {
                return;
            }
        }

        if (((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0) 
            && (touchedCharacter.TeamType != character.TeamType))
        {
                return;
        }
        if (((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0) 
            && (touchedCharacter.TeamType == character.TeamType))
        {
                return;
        }

        if ((projectileData.attackTargetType & AttackTargetType.ToGround) == 0
            && (touchedCharacter.CharacterData.selfType == CharacterType.Ground)) 
        {
                return;
        }
        if ((projectileData.attackTargetType & AttackTargetType.ToSky) == 0 
            && (touchedCharacter.CharacterData.selfType == CharacterType.Sky)) 
        {
                return;
        }
        if ((projectileData.attackTargetType & AttackTargetType.ToBuilding) == 0 
            && (touchedCharacter.CharacterData.selfType == CharacterType.Ceiling)) 
        {
                return;
        }
        ReadyLaunchDamageBox(collider);
    }

    void ClearHashSet()
    {
        TargetDamagedHashSet.Clear();
    }

    protected override void ReadyLaunchDamageBox(Collider2D collider)
    {
        // damageBoxs is pipe-separated, so "a|b" gives two entries. Ray boxes start at
        // collisionPosition; other box types start at the projectile's current position.
        damageBoxArray = projectileData.damageBoxs.Split('|');

        if (projectileData.boxType == BoxType.Ray)
        {
            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId,collider,collisionPosition));
        }
        else
        {
            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, transform.position));
        }
    }
}
