/*
 * Plays a hit effect at this object's position when the parent Character reports a hit on a
 * collider with this object's tag, and picks the effect by character id.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
public class Sheild : MonoBehaviour
{
    Character character;
    Quaternion rotation;
    void Start()
    {
        character = GetComponentInParent<Character>();
        // Captured once as the starting rotation turned a further 30 degrees about z; every effect
        // uses it.
        rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 30 + transform.rotation.eulerAngles.z);
        character.HitEvent += OnHit;
    }

    void OnHit(object sender, HitEventArgs e)
    {
        if (e.Collider2D.CompareTag(transform.tag))
        {
            PlaySE();
        }
    }

    void PlaySE()
    {
        // Ids "101" and "112" share one effect, and any other id plays nothing.
        switch (character.CharacterData.npcData.characterId)
        {
            case "100":
                ZendaRa.Singleton<ZendaRa.ParticleManager>.Instance.PlayEffectWithRotation("toukui", transform.position, rotation);
                break;
            case "101":
                ZendaRa.Singleton<ZendaRa.ParticleManager>.Instance.PlayEffectWithRotation("fangdanyi", transform.position, rotation);
                break;
            case "112":
                ZendaRa.Singleton<ZendaRa.ParticleManager>.Instance.PlayEffectWithRotation("fangdanyi", transform.position, rotation);
                break;
        }
    }
}
