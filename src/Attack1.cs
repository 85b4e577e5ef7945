/*
 * Animator state behaviour meant for an attack state; its update and exit callbacks have empty
 * bodies, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class Attack1 : StateMachineBehaviour
{
    bool attackContenu;
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
