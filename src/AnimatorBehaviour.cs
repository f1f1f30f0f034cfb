/*
 * Keeps static combo and stamina flags on the player and enemy scripts in step with animator
 * states, keyed by the currentAnimation string set on each state, and marks death states on the
 * animator.
 */
using UnityEngine;

public class AnimatorBehaviour : StateMachineBehaviour
{
	public string currentAnimation;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (currentAnimation == "Pcombo") {
			PlayerScripting.isPlayerCombo = true;
		}
		// Entering the enemy combo raises the enemy Sflag; only leaving an EnemyStaminaInc state
		// lowers it again.
		if (currentAnimation == "Ecombo") {
			EnemyScripting.isEnemyCombo = true;

			EnemyScripting.Sflag = true;

		}
	}



	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (currentAnimation == "dead") {
			animator.SetBool ("isDead", true);
		}
		if (currentAnimation == "Pcombo") {
			PlayerScripting.isPlayerCombo = false;
			PlayerScripting.Sflag = true;
		}
		if (currentAnimation == "Ecombo") {
			EnemyScripting.isEnemyCombo = false;
		}
		if (currentAnimation == "EnemyStaminaInc") {
			EnemyScripting.Sflag = false;
		}
		if (currentAnimation == "PlayerStaminaInc") {
			PlayerScripting.Sflag = false;

		}
		if (currentAnimation == "EnemyDead") {
			animator.SetBool ("isDead", true);
			GameManagerScript.instance.TargetDead ();

		}

	}


}
