/*
 * Shows or hides this object's sprite shadow as the parent Character is born or dies, by
 * subscribing to its BornEvent and DeadEvent in Start.
 */
using UnityEngine;

using ZendaRa.StrategyGameKit;
public class ShadowTrigger : MonoBehaviour{
    Character character;
    SpriteRenderer shadow;

    void Start() {
        character = GetComponentInParent<Character>();
        shadow = GetComponent<SpriteRenderer>();
        character.BornEvent += OnBorn;
        character.DeadEvent += OnDead;
    }

    void OnBorn(object sender) {
        shadow.enabled = true;
    }
    void OnDead(object sender) {
        shadow.enabled = false;
    }
}
