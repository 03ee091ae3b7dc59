/*
 * Projectile that never spawns damage on contact: touching characters only raises their hit event.
 * Damage boxes launch once it falls below a height after a short minimum flight. Update tracks the
 * flight time that Init resets and calls LaunchDamageBoxOnGround at the threshold, which spawns the
 * boxes at the ground collider, returns the object to the pool and clears both hit sets.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class Projectile_NoDamagePass : Projectile_Evo
{
    private string[] damageBoxArray;
    private float liveTime;
    private float groundY = -1.9f;

    public override void Init(ProjectileData projectileData, Character parent, ProjectileInfo projectileInfo, System.EventHandler<AttackEventArgs> AttackEvent)
    {
        base.Init(projectileData, parent, projectileInfo, AttackEvent);
        // Reset on every Init, so a reused pooled projectile starts its 0.2 s guard again.
        liveTime = 0;
    }

    void Update()
    {
        liveTime += Time.deltaTime;

        if (target!=null)
        {
            if (target.CurrentMovement is BlastUpMovement_Common)
            {
                // With a target, the threshold is y < -1.95 in both branches; without one, it is
                // the recorded targetPosition.y. liveTime > 0.2 keeps a shot spawned below the
                // threshold from firing at once: one spawned at y -2.0 waits 0.2 s.
                if (transform.position.y < -1.95f && liveTime>0.2f)
                {
                    LaunchDamageBoxOnGround();

                    return;
                }
            }
            else if (transform.position.y < -1.95f && liveTime > 0.2f)
            {
                LaunchDamageBoxOnGround();

                return;
            }
        }
        else if (transform.position.y < targetPosition.y && liveTime > 0.2f)
        {
            LaunchDamageBoxOnGround();

            return;
        }
    }

    private  void LaunchDamageBoxOnGround()
    {
        damageBoxArray = projectileData.damageBoxs.Split('|');

        if (projectileData.boxType == BoxType.Ray)
        {
            // Uses the same box-string split and Ray/position rule as Projectile_DamagePass, but
            // passes groundCollider2D as the collider.
            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, groundCollider2D, collisionPosition));
        }
        else
        {
            StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, groundCollider2D, transform.position));
        }

        // The pool return flag is false when a trail renderer is present and true otherwise.
        if (hasTrailRender)
        {
            if (isPooled == false)
            {
                ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
            }
        }
        else
        {
            if (isPooled == false)
            {
                ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
            }
        }

        // Both sets are cleared so the next flight of this object can hit the same characters
        // again.
        targetHashSet.Clear();
        TargetDamagedHashSet.Clear();
    }

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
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
        hitEventArgs.Projectile_Evo =this;
        // The hit event fires once per character per flight; dead targets are excluded only from
        // the checks after it.
        touchedCharacter.OnHit(hitEventArgs);

        if (touchedCharacter.CurrentMovement is DeathMovement)//如果命中的对象已经死亡，不进行伤害受击等事件
        {
            return;
        }

        if( (projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)  //表示召唤技能的施放目标是自己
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
            && (touchedCharacter.TeamType == character.TeamType)) //表示不对友军造成伤害
        {
            return;
        }
        if ((projectileData.attackTargetType & AttackTargetType.ToGround) == 0 
            && touchedCharacter.CharacterData.selfType == CharacterType.Ground) //不对地面造成伤害
        {
            return;
        }
        if ((projectileData.attackTargetType & AttackTargetType.ToSky) == 0 
            && touchedCharacter.CharacterData.selfType == CharacterType.Sky)
        {
            return;
        }
        if ((projectileData.attackTargetType & AttackTargetType.ToBuilding) == 0 
            && touchedCharacter.CharacterData.selfType == CharacterType.Ceiling)
        {
            return;
        }
    }

    void ClearHashSet()
    {
        TargetDamagedHashSet.Clear();
    }
}
