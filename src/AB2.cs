/*
 * Plays a hit or interface sound when an animator state is entered, picking the call from the
 * currentAnimation string set on each state; strings other than the six listed do nothing.
 */
using UnityEngine;

public class AB2 : StateMachineBehaviour
{
	public string currentAnimation;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (currentAnimation == "hit") {
			EnemyScripting.instance.HitSound ();
		}
		if (currentAnimation == "hit2") {
			EnemyScripting.instance.HitSound2 ();
		}
		if (currentAnimation == "hit3") {
			EnemyScripting.instance.hitSound3 ();
		}
		if (currentAnimation == "hit4") {
			EnemyScripting.instance.hitSound4 ();
		}


		if (currentAnimation == "gui1") {
			GUIScripting.instance.PlayS1 ();
		}
		if (currentAnimation == "gui2") {
			GUIScripting.instance.InvokeS2 ();
		}

	}



}
