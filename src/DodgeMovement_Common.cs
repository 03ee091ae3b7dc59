/*
 * Moves an AI character at a random angle for a set time. Init reads the dodge distance range and
 * forward flag from the character's AI data. GainingControl picks an angle between -90 and 90
 * degrees and a distance, then starts a timer of distance divided by speedback. When the timer
 * ends, the character is sent to IdleMovement. Characters whose aiId is "-1" cannot dodge and stay
 * put.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;
using System;
using System.Collections.Generic;

public class DodgeMovement_Common : DodgeMovement
{    
	bool forwardDodge;
	float dodgeDistance;
	float dodgeDistance_min;
	float dodgeDistance_max;
	Dictionary<string,AIData> aiDictionary;
	float theta;

	public override AnimationState AnimationState {		
		get {	
			if (forwardDodge) 
			{					
				return AnimationState.walk0;
			}
			else 
			{					
				return AnimationState.walk0;
			}
		}		
	}


    public override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// cantDodge is decided once here rather than per dodge, so a character without AI data never
    /// moves while in this state.
    /// </summary>
    public override Movement Init(Character character)
    {
		cantDodge = false;
		if(character.CharacterData.npcData.aiId!="-1"){
			aiDictionary = GameData.Instance.aIDataDictionary;
			dodgeDistance_min= aiDictionary [character.CharacterData.npcData.aiId].dodgeDistancemin;
			dodgeDistance_max= aiDictionary [character.CharacterData.npcData.aiId].dodgeDistancemax;
			forwardDodge = aiDictionary [character.CharacterData.npcData.aiId].forward;
		}else 
		{
			cantDodge = true;
		}

        return base.Init(character);
    }

    public override void GainingControl()
    {
		if (cantDodge) {
			return;
		}
		// Angles between -90 and 90 keep the cosine non-negative, so the horizontal side is fixed
		// by facing and forwardDodge while the vertical part can go up or down.
		theta= UnityEngine.Random.Range (-90f, 90f);
		dodgeDistance= UnityEngine.Random.Range(dodgeDistance_min,dodgeDistance_max);
		StartCoroutine (WaitForDodgeOver ());
    }

    public override bool LosingControl()
    {
        return false;
    }	

    public override bool ForceMaintainControl()
    {
        return false;
    }

	bool cantDodge;
    public override bool DoMove()
    {
		if (cantDodge) {
			return true;
		}

		// Step length for this frame; the timer in WaitForDodgeOver uses the same speedback, so a
		// distance of 3 with speedback 6 lasts 0.5 s.
		speed = character.CharacterData.monsterData.speedback * Time.deltaTime;


		// Without forwardDodge the character moves opposite its facing (facing -1 gives positive
		// x); with it, the character moves along its facing. A facing other than -1 or 1 gives no
		// movement.
		if (character.FacingDirection == -1) 
		{								
			if (!forwardDodge) {					
				character.Translate (speed * Mathf.Cos (theta * Mathf.PI / 180), speed * Mathf.Sin (theta * Mathf.PI / 180));
			} else {					
				character.Translate (-speed * Mathf.Cos (theta * Mathf.PI / 180), speed * Mathf.Sin (theta * Mathf.PI / 180));
			}
		} 
		else if(character.FacingDirection == 1)
		{
			if (!forwardDodge) {					
				character.Translate (-speed * Mathf.Cos (theta * Mathf.PI / 180), speed * Mathf.Sin (theta * Mathf.PI / 180));
			} else {					
				character.Translate (speed * Mathf.Cos (theta * Mathf.PI / 180), speed * Mathf.Sin (theta * Mathf.PI / 180));
			}
		}

        return true;
    }

	private float speed;
	private IEnumerator WaitForDodgeOver()
	{
		yield return Yielders.GetWaitForSeconds(dodgeDistance/character.CharacterData.monsterData.speedback);
		character.NextMovement = character.IdleMovement;
	}
}
