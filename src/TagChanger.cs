/*
 * Switches this object's tag; ItemEntity only allows pickup for objects tagged Player.
 */
using UnityEngine;

public class TagChanger : MonoBehaviour
{
    public void PlayerTagChanger()
    {
        tag = "Player";
    }
    public void UntaggedTagChanger()
    {
        tag = "Untagged";
    }
}
