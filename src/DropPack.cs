/*
 * Ties a character's loot to its lifecycle: a drop item is rolled when the character is born, and
 * on death it is spawned at the character's position if one was rolled.
 */
using UnityEngine;

using ZendaRa.StrategyGameKit;
using ZendaRa;

public class DropPack : MonoBehaviour {

    public DropItem DropItem;

    private Character character;

    void Awake () {
        character = GetComponent<Character>();
        character.BornEvent += OnBorn;
        character.DeadEvent += OnDead;
    }

    void OnBorn (object sender)
    {
        DropItem = DropPackManager.Instance.GetDropPack(character);
    }

    void OnDead (object sender)
    {
        if (DropItem != null)
        {
            DropPackManager.Instance.Drop(character , DropItem , transform.position);
        }
    }

}
