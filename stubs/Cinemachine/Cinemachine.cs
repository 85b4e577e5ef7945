// Stand-in for Cinemachine (Cinemachine, Cinemachine.Utility): the target group, a virtual camera that runs its
// extensions at each pipeline stage, the extension base class, Damper.Damp and ProjectOntoPlane, written from the
// calls in src/ and the library's documented behaviour.
using System;
using UnityEngine;

namespace Cinemachine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SaveDuringPlayAttribute : Attribute
    {
    }

    public static class CinemachineCore
    {
        public enum Stage
        {
            Body,
            Aim,
            Noise,
            Finalize
        }
    }

    public struct CameraState
    {
        public Vector3 RawPosition;
    }

    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
            public float radius;
        }

        public Target[] m_Targets = new Target[0];
    }

    /// <summary>
    /// Each frame (LateUpdate) the camera starts a state at its own position and hands it to the extensions on its
    /// object, stage by stage; State holds the result.
    /// </summary>
    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public CameraState State { get; private set; }

        void LateUpdate()
        {
            var state = new CameraState { RawPosition = transform.position };
            foreach (CinemachineCore.Stage stage in Enum.GetValues(typeof(CinemachineCore.Stage)))
            {
                foreach (var extension in GetComponentsInChildren<CinemachineExtension>())
                {
                    if (extension.gameObject == gameObject)
                    {
                        extension.InvokePostPipelineStageCallback(this, stage, ref state, Time.deltaTime);
                    }
                }
            }
            State = state;
        }
    }

    public abstract class CinemachineExtension : MonoBehaviour
    {
        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);

        public void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            PostPipelineStageCallback(vcam, stage, ref state, deltaTime);
        }
    }
}

namespace Cinemachine.Utility
{
    public static class Damper
    {
        /// <summary>
        /// The part of initial that takes effect over deltaTime under exponential damping, such that what is left
        /// after dampTime is 1% (negligible).
        /// </summary>
        public static float Damp(float initial, float dampTime, float deltaTime)
        {
            if (dampTime < 1e-4f)
            {
                return initial;
            }
            return initial * (1f - (float)Math.Exp(Math.Log(0.01) * deltaTime / dampTime));
        }
    }

    public static class UnityVectorExtensions
    {
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            return vector - planeNormal * (Vector3.Dot(vector, planeNormal) / Vector3.Dot(planeNormal, planeNormal));
        }
    }
}
