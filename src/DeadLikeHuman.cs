/*
 * When the character dies with death cause 1, shifts each listed hinge joint's angle limits by
 * that joint's offset, so the limb settles at a different angle.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

[System.Serializable]
public class JointUnit {
    public HingeJoint2D joint;
    [Header("被抱死的角度调整")]
    public float offsetDegree;
}
public class DeadLikeHuman : MonoBehaviour {
    public JointUnit[] jointUnit;
    JointAngleLimits2D jointAngleLimits2D;
    Character character;
	// Use this for initialization
	void Start () {

        character = GetComponentInParent<Character>();
        character.DeadEvent += OnCharacterDead;

	}

    void OnCharacterDead(object sender)
    {
        if(((DeathMovement_Common)character.DeathMovement).deathCause == 1)
        {
            for (int i = 0; i < jointUnit.Length; i++)
            {
                // Limits is a struct, so it is copied, both ends are shifted and it is written
                // back. For example, -30 to 45 with offset 10 becomes -20 to 55.
                jointAngleLimits2D = jointUnit[i].joint.limits;
                jointAngleLimits2D.max += jointUnit[i].offsetDegree;
                jointAngleLimits2D.min += jointUnit[i].offsetDegree;
                jointUnit[i].joint.limits = jointAngleLimits2D;
            }
        }
    }
}
