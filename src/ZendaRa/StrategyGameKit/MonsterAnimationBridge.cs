/*
 * Plays a monster's animation when its animation state changes, on Spine skeletons, the built-in
 * Animator or both, as set by the animationType flags. It keeps their playback speed equal to the
 * character's time scale. State names become clip names, with ATTACK0 lowered to attack0.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// Monster animation bridge.
	/// </summary>
	public class MonsterAnimationBridge : AnimationBridge
	{
		private float realTimePass;
		private string animationName;
        
        /// <summary>
        /// Start this instance.
        /// </summary>
        protected override void Start ()
		{
			base.Start ();
			
			animator = GetComponent<Animator> ();
		}
		
		protected override void AnimationStateChanged (object sender, AnimationEventArgs args)
		{
			this.args = args;
			
			string tempString = args.State.ToString ();
			
			if (tempString.Equals ("ATTACK0"))
				tempString = "attack0";
			
			animationName = tempString;
			
			// Spine skeletons switch instantly and take the event's loop flag; ATTACK0 also
			// restarts realTimePass.
			if ((animationType & AnimationType.SkeletonAnimation_Spine) != 0) {
				//playing spine animation.
				for (int i = 0; i < skeletonAnimation.Length; i++) {
					skeletonAnimation [i].loop = args.Loop;
					skeletonAnimation [i].AnimationName = tempString;
				}
				
				switch (args.State) {
					case AnimationState.ATTACK0:
						realTimePass = 0;
						break;
				}							
			}
			
			if ((animationType & AnimationType.Animator_Built_in) != 0) {
				switch (args.State) {
					case AnimationState.ATTACK0:
						realTimePass = 0;
					
						// The attack cross-fades over 0.2 s scaled by TimeScale, e.g. 0.1 s at
						// 0.5; other states switch with no blend.
						animator.CrossFade (tempString, 0.2f * character.TimeScale);
					
						break;
					default:
						animator.CrossFade (tempString, 0f);
						break;
				}
			}
		}
		
		protected override void OnTimeScaleChanged (object sender, TimeScaleChangeEventArgs e)
		{
			if ((animationType & AnimationType.Animator_Built_in) != 0) {
				animator.speed = character.TimeScale;
			} 
			
			if ((animationType & AnimationType.SkeletonAnimation_Spine) != 0) {
				for (int i = 0; i < skeletonAnimation.Length; i++) {
					skeletonAnimation [i].timeScale = character.TimeScale;
				}
			}
		}
	}
}
