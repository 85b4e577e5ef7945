/*
 * Moves the object with the legacy Horizontal and Vertical input axes, relative to the main
 * camera. It turns the object toward its movement with damping. When a sphere is assigned, it then
 * places the object on the sphere's surface every frame, standing along the surface normal.
 */
using UnityEngine;
using Cinemachine.Utility;

public class PlayerMoveOnSphere : MonoBehaviour
{
    public float speed = 5;
    public bool rotatePlayer = true;
    public float rotationDamping = 0.5f;

    public SphereCollider Sphere;

    void Update()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        if (dir.magnitude > 0)
        {
            // Rotating by the camera's orientation makes "forward" mean away from the camera, so
            // controls stay camera-relative; this requires a camera tagged MainCamera.
            dir = Camera.main.transform.rotation * dir;
            if (dir.magnitude > 0.001f)
            {
                transform.position += dir * (speed * Time.deltaTime);

                if (rotatePlayer)
                {
                    // damngly slerp玩家的rotation
                    float damping = Damper.Damp(1, rotationDamping, Time.deltaTime);

                    // lerp between current roate and targetrorate
                    Quaternion targetQuaternion = Quaternion.LookRotation(dir.normalized, transform.up);
                    // The damped factor is the fraction of the remaining turn done this frame, so
                    // a larger rotationDamping turns more slowly toward the movement direction.
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetQuaternion, damping);
                }
            }
        }

        if (Sphere != null)
        {
            Vector3 np = transform.position - Sphere.transform.position;
            np = np.normalized;

            // The current forward direction is flattened onto the plane tangent to the sphere, so
            // the heading is kept while up becomes the surface normal.
            Vector3 newDir = transform.forward.ProjectOntoPlane(np);

            // The object is placed at the sphere's radius plus half its own y scale, so an object
            // with a height of one unit sits on the surface instead of sinking halfway into it.
            transform.position = Sphere.transform.position + np * (Sphere.radius + transform.localScale.y/2.0f);
            transform.rotation = Quaternion.LookRotation(newDir,np);
        }
    }
}
