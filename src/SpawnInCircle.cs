/*
 * Acts as a one-shot editor trigger: setting DoIt makes the next Update spawn Amount copies of
 * Prefab at random points in a flat disc around this object, then clear DoIt.
 */
using UnityEngine;

public class SpawnInCircle : MonoBehaviour
{
    public GameObject Prefab;

    public float Radius = 1000f;
    public float Amount = 10000f;
    public bool DoIt;

    void Update()
    {
        if (DoIt && Prefab != null)
        {
            var pos = transform.position;
            var rot = transform.rotation;

            for (int i = 0; i < Amount; i++)
            {
                float randomAngle = Random.Range(0f, 360f) * Mathf.Deg2Rad;

                Vector3 offset = new Vector3(
                    Mathf.Cos(randomAngle),
                    0,
                    Mathf.Sin(randomAngle));

                // Taking the square root of the random value spreads points evenly over the disc's
                // area, instead of crowding them near the centre.
                offset = pos + offset * Mathf.Sqrt(Random.Range(0f, 1f)) * Radius;

                // Clones are given this object's parent, so they become its siblings and share its
                // rotation.
                Instantiate(Prefab, offset, rot, transform.parent);
            }
        }
        // DoIt is cleared every frame, even when Prefab is missing, so each request runs at most
        // once.
        DoIt = false;
    }
}
