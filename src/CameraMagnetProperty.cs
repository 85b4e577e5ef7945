/*
 * Defines per-target settings for camera magnet focus: MagnetStrength is the largest weight a
 * target can pull the camera with, Proximity is the distance at which the pull begins, and an
 * optional child object is scaled to show that range.
 */
using UnityEngine;
using Cinemachine;
using Cinemachine.Utility;

/// <summary>
/// ExecuteInEditMode makes Update run in the editor as well, so the proximity marker resizes while
/// Proximity is edited outside play mode.
/// </summary>
[ExecuteInEditMode]
public class CameraMagnetProperty : MonoBehaviour
{
    [Range(0.1f, 50f)]
    public float MagnetStrength = 5f;//CineMachine Target Group 会把成员对象当作磁铁吸住镜头

    [Range(0.1f, 50f)]
    public float Proximity = 5f;//当目标距离小于diatance－to－test时，视作被拉起

    public Transform ProximityVisualization;

    [HideInInspector]
    public Transform myTransform;

    private void Start()
    {
        myTransform = this.transform;
    }

    private void Update()
    {
        if (ProximityVisualization != null)
        {
            // Proximity is a radius, so the marker is scaled to twice that value; for example, a
            // Proximity of 5 gives a 10 by 10 marker, with z kept at 1.
            ProximityVisualization.localScale = new Vector3(Proximity * 2f, Proximity * 2f, 1f);
        }
    }
}
