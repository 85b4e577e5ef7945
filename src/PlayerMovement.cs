/*
 * Moves the object relative to its facing at movementSpeed units per second, and turns it around
 * the world up axis with horizontal mouse motion.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float movementSpeed = 10.0f;
    public float lookatspeed = 5.0f;

    void Update()
    {
        // W takes priority over S, while A and D cancel each other when both are held. At
        // movementSpeed 10 and 60 frames per second, each frame moves about 0.17 units.
        if (Input.GetKey("w"))
        {
            transform.position += transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }
        else if (Input.GetKey("s"))
        {
            transform.position -= transform.TransformDirection(Vector3.forward) * Time.deltaTime * movementSpeed;
        }

        if (Input.GetKey("a") && !Input.GetKey("d"))
        {
            transform.position += transform.TransformDirection(Vector3.left) * Time.deltaTime * movementSpeed;
        }
        else if (Input.GetKey("d") && !Input.GetKey("a"))
        {
            transform.position -= transform.TransformDirection(Vector3.left) * Time.deltaTime * movementSpeed;
        }
        float yaw = Input.GetAxis("Mouse X") * lookatspeed;
        transform.Rotate(0, yaw, 0, Space.World);
    }
}
