/*
 * Animator state behaviour whose exit callback is empty, so it adds no behaviour to its state.
 */
using UnityEngine;

public class Attack2 : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
