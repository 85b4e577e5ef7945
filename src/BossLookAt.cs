/*
 * Each frame turns toward m_LookAt, then keeps only the resulting yaw and forces pitch and roll to
 * m_RotationX and m_RotationZ. With both set to 0, the object turns only horizontally.
 */
using UnityEngine;

public class BossLookAt : MonoBehaviour
{
    [Tooltip("Look at this transform")]
    public Transform m_LookAt;

    [Tooltip("Lock the camera's X rotation to this value (in angles)")]
    public float m_RotationX;

    [Tooltip("Lock the camera's Z rotation to this value (in angles)")]
    public float m_RotationZ;

    void Update()
    {
        transform.LookAt(m_LookAt);

        Vector3 rot = transform.rotation.eulerAngles;
        transform.rotation = Quaternion.Euler(m_RotationX, rot.y, m_RotationZ);
    }
}
