/*
 * Entering the Flail state raises triggerDirection on Controls, which applies one random nudge.
 */
using UnityEngine;

public class FishAnimationBehavior : StateMachineBehaviour {
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (stateInfo.IsName("Flail")) {
			animator.gameObject.GetComponent<Controls>().triggerDirection = true;
		}
	}
}
