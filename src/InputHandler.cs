/*
 * Input System callback handlers; move and attack are empty, and jump reads the action's float
 * value without keeping it.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputHandler : MonoBehaviour
{
    
    public void OnMoveInput(InputAction.CallbackContext context)
    {
        
    }
    public void OnJumpInput(InputAction.CallbackContext context)
    {
        context.ReadValue<float>();
    }
    public void OnAttackInput(InputAction.CallbackContext context)
    {
    }
}
