/*
 * Mouse look: horizontal motion turns around the world up axis, and vertical motion tilts around
 * the object's own X axis, both scaled by speed.
 */
using UnityEngine;

public class PlayerLookAt : MonoBehaviour
{
    public float speed = 5f;

    void Update()
    {
        float yaw = Input.GetAxis("Mouse X") * speed;
        float pitch = Input.GetAxis("Mouse Y") * speed;
        transform.Rotate(0f, yaw, 0f, Space.World);
        transform.Rotate(-pitch, 0f, 0f, Space.Self);
    }
}
