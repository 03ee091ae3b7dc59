/*
 * Pushes and spins the hit ragdoll part of a character that is already in its death movement, so
 * that a corpse reacts to further attacks.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class Corpse : MonoBehaviour
{
    [Header("鞭尸力度")]
    public float forceScale;
    [Header("开关")]
    public bool Trigger = true;
    Character character;
    Vector2 force;
    // Use this for initialization
    void Start()
    {
        character = GetComponent<Character>();
        if (character == null)
        {
            character = GetComponentInParent<Character>();
        }
        if (character == null)
            Debugx.LogError("Corpse Couldn't find Character");
        else
            character.HitEvent += OnHit;
    }

    void OnHit(object sender, HitEventArgs e)
    {
        // 死了才可以有鞭尸受击效果
        if (character.CurrentMovement != character.DeathMovement)
            return;
        // Direction comes from the z rotation of the damage box, or of the projectile when there
        // is no box. Size is a random 1 to 3 times the box strength, or times 500 for a
        // projectile. Only tags that have a rigidbody are pushed, with forceScale applied to the
        // force and to a random torque between -2 and 2.
        if (e.DamageBox_Warrior != null)
            force = GameDataUtil.DegreeToDirection(e.DamageBox_Warrior.transform.rotation.eulerAngles.z) * UnityEngine.Random.Range(1f, 3f) * e.DamageBox_Warrior.DamageBoxData.strength;
        else
            force = GameDataUtil.DegreeToDirection(e.Projectile_Evo.transform.rotation.eulerAngles.z) * 500f * UnityEngine.Random.Range(1f, 3f);
        if (character.ColliderController.RigidBody2DDictionary.ContainsKey(e.Collider2D.tag))
        {
            character.ColliderController.AddForce(e.Collider2D.tag, forceScale * force);
            character.ColliderController.AddTorque(e.Collider2D.tag, forceScale * UnityEngine.Random.Range(-2f, 2f));
        }
    }
}
