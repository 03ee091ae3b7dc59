using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

public class PhysicalDamage:MonoBehaviour
{
    private Character character;
    private List<float> normalGravityScale;
    private float randomValue;
	
	void Start ()
    {
        character = GetComponentInParent<Character>();
        //save the normal gravity scale.
        normalGravityScale = new List<float>(15);
        //register for damage event.
        character.DamagedEvent += OnDamage;
    }
	
    
    private void OnDamage(object sender, DamageInfo info, Vector2 HPChanged)
	{
         StartCoroutine (OnDamage(info, HPChanged));
    }
    
    private IEnumerator OnDamage(DamageInfo info, Vector2 HPChanged)
	{
        //need to wait a frame. otherwise the ragdoll switch will take no effect.
        yield return null;

        if (HPChanged.y > 0&&character.CurrentMovement!=character.DeathMovement && character.NextMovement != character.DeathMovement)
		{
            character.ColliderController.RagdollSwitch(true);
            for (int i = 0; i < character.ColliderController.RigidBody2DArray.Length; i++)
			{
                normalGravityScale.Add(character.ColliderController.RigidBody2DArray[i].gravityScale);
                character.ColliderController.RigidBody2DArray[i].gravityScale = 0f;
            }

            randomValue = Random.Range(350, 600);
            info.Collider2D.attachedRigidbody.AddForce(Vector2.one * randomValue);
            Invoke("CloseRagdoll", 0.05f);
        }
    }
    
    private void CloseRagdoll()
	{
        //resume the normal gravity scale
        for (int i = 0; i < character.ColliderController.RigidBody2DArray.Length; i++)
		{
            character.ColliderController.RigidBody2DArray[i].gravityScale = normalGravityScale[i];
        }
        //if the current movement is the death movement, keep the ragdoll on.
        if (character.CurrentMovement == character.DeathMovement)
            return;

        character.ColliderController.RagdollSwitch(false);

    }
}
