/*
 * Clears the player's slide flag when the attached animator state exits.
 */
using UnityEngine;

public class SlipOver : StateMachineBehaviour
{

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<PlayerController>().setIsSlip(false);
    }
}
