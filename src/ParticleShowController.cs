/*
 * Switches the particle object on and off from Spine animation events, using the boneName of the
 * SkeletonUtilityBone on the same GameObject. Start subscribes to the skeleton's event stream. Any
 * event whose name contains boneName + "_show" activates the particle, and any containing boneName
 * + "_hide" deactivates it.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class ParticleShowController : MonoBehaviour {

    private SkeletonAnimation skeletonAnimation;

    public GameObject particle;

	// Use this for initialization
	void Start () {
        if (skeletonAnimation == null)
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }

        string boneName = GetComponent<SkeletonUtilityBone>().boneName;
        skeletonAnimation.state.Event += (TrackEntry trackEntry, Spine.Event e) => {
            // The check uses Contains, not equality, so an event named "arm_show_fast" also
            // matches bone "arm".
            if (e.Data.name.Contains(boneName + "_show"))
            {
                particle.SetActive(true);
            }
            else if (e.Data.name.Contains(boneName + "_hide"))
            {
                particle.SetActive(false);
            }
        };
    }
}
