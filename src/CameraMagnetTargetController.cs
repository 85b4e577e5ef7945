/*
 * Each frame, sets the weight of every camera target-group member except the player from its
 * distance to the player. This makes nearby targets pull the camera toward them and distant ones
 * have no effect.
 */
using UnityEngine;
using Cinemachine;

public class CameraMagnetTargetController : MonoBehaviour
{
    public CinemachineTargetGroup targetGroup;

    private int playerIndex;

    private CameraMagnetProperty[] cameraMagnets;

    void Start()
    {
        // The child CameraMagnetProperty components must be in the same order as target-group
        // entries 1 and up, because entry t reads magnet t-1.
        cameraMagnets = GetComponentsInChildren<CameraMagnetProperty>();

        playerIndex = 0;
    }

    void Update()
    {
        for (int t = 1; t < targetGroup.m_Targets.Length; t++)
        {
            float distance = (targetGroup.m_Targets[playerIndex].target.position - targetGroup.m_Targets[t].target.position).magnitude;

            if (distance < cameraMagnets[t-1].Proximity)
            {
                // The weight falls linearly from MagnetStrength when the targets touch to zero at
                // Proximity; for example, with strength 5, proximity 5 and distance 2, the weight
                // is 5 * (1 - 0.4) = 3.
                targetGroup.m_Targets[t].weight = cameraMagnets[t-1].MagnetStrength * (1f - distance / cameraMagnets[t-1].Proximity);
            }
            else
            {
                targetGroup.m_Targets[t].weight = 0f;
            }
        }
    }
}
