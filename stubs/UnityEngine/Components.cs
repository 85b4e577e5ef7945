// Stand-in for the Unity engine (UnityEngine and UnityEngine.Audio): Animator and its state behaviours, Renderer and
// Material, Camera, Canvas, CanvasGroup, Sprite, audio clips and sources, and the 3D SphereCollider. Nothing is drawn
// and no sound is played: a source only records whether it plays.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>
    /// Play asks for a state; the animator switches to the last one asked for at its update in the frame (after
    /// Update), and leaving a state calls OnStateExit of the behaviours the host put on it. Clips and their events
    /// are the host's.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<string, List<StateMachineBehaviour>> stateBehaviours = new Dictionary<string, List<StateMachineBehaviour>>();

        /// <summary>
        /// The state playing now (null before the first Play).
        /// </summary>
        public string stateName { get; private set; }

        public void AddBehaviour(string state, StateMachineBehaviour behaviour)
        {
            if (!stateBehaviours.ContainsKey(state))
            {
                stateBehaviours[state] = new List<StateMachineBehaviour>();
            }
            stateBehaviours[state].Add(behaviour);
        }

        [NonSerialized] string asked;

        public void Play(string stateName) => asked = stateName;

        internal void Apply()
        {
            var left = stateName;
            if (asked == null || asked == left)
            {
                return;
            }
            stateName = asked;
            if (left != null && stateBehaviours.TryGetValue(left, out var list))
            {
                foreach (var b in list)
                {
                    b.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var value) ? value : Vector2.zero;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;

        /// <summary>
        /// This renderer's own material instance.
        /// </summary>
        public Material material => own ?? (own = new Material());
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled camera in the scene on an object tagged MainCamera.
        /// </summary>
        public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// With blocksRaycasts off, the UI under this object lets the pointer's raycast through.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
