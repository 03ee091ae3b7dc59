/*
 * Cuts off the hurt part on each damage event: ColliderController makes a Stump copy of the part,
 * pushed along the damage causer's velocity times 10, and the stump is set to wriggle.
 */
using UnityEngine;
using System.Collections;
using ZendaRa;
using ZendaRa.StrategyGameKit;


/// <summary>
/// Dismemberment controller.
/// </summary>
public class DismembermentController : MonoBehaviour
{
    Character character;
    DamageInfo damageInfo;

    HingeJoint2D hingeJoint2D;
    Transform copy;
    Vector2 damageBoxDirection;
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        character = GetComponent<Character>();
        if (character == null)
        {
            character = GetComponentInParent<Character>();
        }

        StartCoroutine(AddListener());
    }

    /// <summary>
    /// Polls each frame until CharacterHurtBox is assigned during the character's own setup, and
    /// only then subscribes to DamagedEvent.
    /// </summary>
    IEnumerator AddListener()
    {
        while (character.CharacterHurtBox == null)
        {
            yield return null;
        }
        character.DamagedEvent += OnHpChanged;
    }

    void OnHpChanged(object sender, DamageInfo info, Vector2 value)
    {
        damageInfo = info;
        Stump stump = character.ColliderController.CreateStump(damageInfo.HurtPart, damageInfo.damageCauserVelocity * 10);
        // Integer Random.Range excludes its maximum, so the arguments fall in 3 to 9 and in 1 to
        // 4.
        stump.Wriggle(UnityEngine.Random.Range(3, 10), UnityEngine.Random.Range(1, 5));
    }
}
