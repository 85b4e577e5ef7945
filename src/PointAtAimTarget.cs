/*
 * Turns this object every frame so that its forward axis faces the assigned aim target.
 */
using UnityEngine;

public class PointAtAimTarget : MonoBehaviour
{
    /// <summary>
    /// This object represents the aim target.  We always point toeards this
    /// </summary>
    [Tooltip("This object represents the aim target.  We always point toeards this")]
    public Transform AimTarget;

    void Update()
    {
        if (AimTarget == null)
            return;

        Vector3 targetVector = AimTarget.position - transform.position;
        // Only rotates when the target is more than 0.1 units away, because a zero-length vector
        // gives LookRotation no direction to face.
        if (targetVector.sqrMagnitude > 0.01f)
            transform.rotation = Quaternion.LookRotation(targetVector);
    }
}
