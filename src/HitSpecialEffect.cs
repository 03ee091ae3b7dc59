/*
 * On each hit, plays a particle effect at the hit collider's position and rotation, unless the
 * collider's name contains Invincible.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

// 鲜血特效
public class HitSpecialEffect : MonoBehaviour {
    Character character;
    Transform hitTransform;
    // Use this for initialization
    void Start()
    {

        character = GetComponentInParent<Character>();

        character.HitEvent += OnHit;

    }

    void OnHit(object sender, HitEventArgs e)
    {
        hitTransform = e.Collider2D.transform;
        if(!hitTransform.name.Contains("Invincible"))
            PlaySE();
    }

    void PlaySE()
    {
        // Uses the transform stored by OnHit, so it runs only after a hit.
        ParticleManager.Instance.PlayEffectWithRotation("penxue", hitTransform.position, hitTransform.rotation);
    }
}
