/*
 * Sets the follow mode of a list of Spine SkeletonUtilityBone components. It can also make them
 * switch back to Override on the parent character's next movement change. SwitchFollowMode with
 * the flag set turns on a listener after 0.1 seconds; the next ChangeMovement event then sets
 * every bone to Override and turns the listener off again.
 */
using Spine.Unity;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BoneFollowController : MonoBehaviour
{
    public SkeletonUtilityBone[] skeletonUtilityBone;
    private Character character;

    private void Start()
    {
        // An empty array stops Start with an exception; a null array would throw
        // NullReferenceException instead.
        if (skeletonUtilityBone.Length == 0)
        {
            throw new MissingComponentException("BoneFollowController没发现SkeletonUtilityBone");
        }

        this.character = GetComponentInParent<Character>();
        if (this.character == null)
        {
            Debugx.LogWarning("BoneFollowController 没发现 Character");
        }
        else
        {
            // Without a parent Character no listener is attached, so the switch back to Override
            // never happens.
            this.character.ChangeMovement += OnMovementChanged;
        }

        openListener = false;
    }

    private void OnMovementChanged(object sender)
    {
        if (openListener)
        {
            SwitchFollowMode(Spine.Unity.SkeletonUtilityBone.Mode.Override);
            openListener = false;
        }
    }

    private bool openListener;
    private void OpenListener()
    {
        openListener = true;
    }

    public void SwitchFollowMode(Spine.Unity.SkeletonUtilityBone.Mode mode, bool beOverrideWhenMovementChange = false)
    {
        for (int i = 0; i < skeletonUtilityBone.Length; i++)
        {
            skeletonUtilityBone[i].mode = mode;
        }
        if (beOverrideWhenMovementChange)
        {
            // Because of the 0.1 second delay, a movement change within that window does not
            // switch the bones back.
            Invoke("OpenListener", 0.1f);
        }



    }
}
