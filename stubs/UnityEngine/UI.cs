// Stand-in for the Unity engine's UI, EventSystems, SceneManagement and Input System modules (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement, UnityEngine.InputSystem), written from the calls in src/.
// Nothing is drawn: graphics only take the pointer's raycast.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// value stays within [0, maxValue], also when maxValue changes.
    /// </summary>
    public class Slider : Behaviour
    {
        float max = 1f;
        float current;

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            set { current = Math.Max(0, Math.Min(max, value)); }
        }
    }

    /// <summary>
    /// Setting isOn to a new value turns the group's other toggles off, then invokes onValueChanged.
    /// </summary>
    public class Toggle : Behaviour
    {
        public class ToggleEvent
        {
            Action<bool> calls;

            public void AddListener(Action<bool> call) => calls += call;
            public void Invoke(bool value) => calls?.Invoke(value);
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup inGroup;

        public ToggleGroup group
        {
            get { return inGroup; }
            set { inGroup = value; value.toggles.Add(this); }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (value && inGroup != null)
                {
                    inGroup.toggles.ForEach(t => t.isOn = t == this);
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        [NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();

        public Toggle GetFirstActiveToggle() => toggles.Find(t => t.isOn && t.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Lays its active children out in rows of constraintCount cells, left to right and downwards, at the end of
    /// each frame.
    /// </summary>
    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public int constraintCount = 1;

        internal void Layout()
        {
            int i = 0;
            foreach (var child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = new Vector3(i % constraintCount * cellSize.x, -(i / constraintCount) * cellSize.y);
                    i++;
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public RaycastResult pointerCurrentRaycast;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class EventSystem : Behaviour
    {
        static EventSystem last;

        public EventSystem()
        {
            last = this;
        }

        /// <summary>
        /// The event system created last.
        /// </summary>
        public static EventSystem current => last;

        /// <summary>
        /// The active raycast-target graphics whose RectTransform covers the pointer's position, topmost (drawn
        /// last) first, leaving out those under a CanvasGroup that does not block raycasts.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var hits = new List<GameObject>();
            foreach (var root in Engine.roots.ToArray())
            {
                Collect(root, eventData.position, true, hits);
            }
            raycastResults.Clear();
            for (int i = hits.Count - 1; i >= 0; i--)
            {
                raycastResults.Add(new RaycastResult { gameObject = hits[i] });
            }
        }

        static void Collect(GameObject g, Vector2 point, bool blocks, List<GameObject> hits)
        {
            if (!g.activeSelf)
            {
                return;
            }
            var group = g.GetComponent<CanvasGroup>();
            blocks &= group == null || group.blocksRaycasts;
            var graphic = g.GetComponent<Graphic>();
            if (blocks && graphic != null && graphic.enabled && graphic.raycastTarget && g.transform is RectTransform rect && rect.Contains(point))
            {
                hits.Add(g);
            }
            foreach (var child in g.transform.children.ToArray())
            {
                Collect(child.gameObject, point, blocks, hits);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// LoadScene takes effect at the end of the frame: the scene's objects are destroyed, the new name becomes
    /// active and sceneLoaded is raised, where the host builds that scene.
    /// </summary>
    public static class SceneManager
    {
        static string active = "";
        static string pending;
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            active = pending;
            pending = null;
            foreach (var root in Engine.roots.ToArray())
            {
                Engine.DestroyNow(root);
            }
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            object value;

            public CallbackContext(object value)
            {
                this.value = value;
            }

            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }
    }
}
