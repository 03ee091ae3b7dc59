/*
 * Plays the "toukui" particle effect at this object's position, with a fixed tilted rotation,
 * whenever the parent character is hit on a collider that has the same tag as this object.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 血砸身体的时候，在伤害位置调用一个特效
/// </summary>
public class BloodBody : MonoBehaviour
{
    private Character character;
    private Quaternion rotation;
    private void Start()
    {
        // A Character must exist on this object or a parent; without one, the subscription below
        // throws.
        character = GetComponentInParent<Character>();
        // The effect rotation is the object's own rotation with 30 degrees added around z,
        // computed once at Start.
        rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 30 + transform.rotation.eulerAngles.z);
        character.HitEvent += OnHit;
    }

    private void OnHit(object sender, HitEventArgs e)
    {
        if (e.Collider2D.CompareTag(transform.tag))
        {
            PlaySE();
        }

    }

    private void PlaySE()
    {
        Singleton<ParticleManager>.Instance.PlayEffectWithRotation("toukui", base.transform.position, rotation, null);
    }
}
