/*
 * While on is set, moves this object up and down at a steady speed between minY and maxY in physics
 * steps, turning around when it passes either bound.
 */
using UnityEngine;
public class SimpleElevator : MonoBehaviour
{

    public float minY;
    public float maxY;
    public float speed;

    public bool on;
    private float m_Direction = 1;

    private void FixedUpdate()
    {
        if (transform.position.y < minY)
        {
            m_Direction = 1;
        }
        if (transform.position.y > maxY)
        {
            m_Direction = -1;
        }

        // Speed is in units per second; for example, speed 2 with a 0.02 s fixed step moves 0.04
        // units per step. The bounds are checked before moving, so the object can pass a bound by
        // one step.
        var move = new Vector3(0, m_Direction * speed * Time.fixedDeltaTime, 0);
        if (on)
        {
            transform.position += move;
        }
    }
}
