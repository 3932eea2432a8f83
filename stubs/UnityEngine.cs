// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the types and members
// that the game's scripts call, doing the engine's part plainly. What a screen would show (a clip
// played, an object shown or hidden) is printed instead; Player.cs holds the player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public struct Vector2
    {
        public static readonly Vector2 one = new Vector2(1f, 1f);
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float this[int index]
        {
            get
            {
                return index == 0 ? x : index == 1 ? y : z;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public int length
        {
            get
            {
                return keys.Length;
            }
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public class Object
    {
        public string name;

        /// A copy of the original's object and components (not its children) under parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.activeSelf = original.gameObject.activeSelf;
            copy.transform.parent = parent;
            T result = null;
            foreach(Component component in original.gameObject.components)
            {
                if(!(component is Transform))
                {
                    // These are memberwise copies, so reference fields such as lists and
                    // dictionaries stay shared with the original, unlike Unity's Instantiate,
                    // which copies serialized data.
                    Component clone = (Component)component.MemberwiseClone();
                    copy.Add(clone);
                    if(component == original)
                    {
                        result = (T)clone;
                    }
                }
            }
            return result;
        }

        /// Components of type T on the level's active objects.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach(GameObject gameObject in Player.objects)
            {
                foreach(Component component in gameObject.components)
                {
                    if(component is T && gameObject.activeInHierarchy)
                    {
                        found.Add((T)component);
                    }
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Add(transform);
            Player.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get
            {
                return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.name = name;
            component.gameObject = this;
            component.awoken = false;
            component.started = false;
            components.Add(component);
            if(activeInHierarchy)
            {
                Player.Wake(component);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach(Component component in components)
            {
                if(component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive children are searched too, unlike Unity's default, which returns only
            // components on active objects.
            T found = GetComponent<T>();
            for(int i = 0; found == null && i < transform.childCount; ++i)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if(activeSelf != value)
            {
                activeSelf = value;
                Player.Print(name + (value ? " shown" : " hidden"));
                // No OnEnable or OnDisable is sent, as Unity would send; showing only wakes
                // components not yet awoken.
                if(activeInHierarchy)
                {
                    WakeAll();
                }
            }
        }

        private void WakeAll()
        {
            foreach(Component component in components.ToArray())
            {
                Player.Wake(component);
            }
            for(int i = 0; i < transform.childCount; ++i)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if(child.activeSelf)
                {
                    child.WakeAll();
                }
            }
        }

        /// Calls the method of that name on each script of this object, as an animation event does.
        public void SendMessage(string methodName)
        {
            // Nothing is reported when no script has the method, where Unity's default options log
            // an error.
            foreach(Component component in components.ToArray())
            {
                Player.Send(component, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        internal bool started;

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        /// The engine's own work on this component each frame, such as playing clips.
        internal virtual void Tick(float deltaTime)
        {
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Each position is its own world value: moving a parent does not move its children, as it
        /// would in Unity.
        /// </summary>
        public Vector3 position;
        private Transform _parent;
        private List<Transform> _children = new List<Transform>();

        public Transform parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if(_parent != null)
                {
                    _parent._children.Remove(this);
                }
                _parent = value;
                if(value != null)
                {
                    value._children.Add(this);
                }
            }
        }

        public int childCount
        {
            get
            {
                return _children.Count;
            }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity refuses this on an inactive object with an error; here the body runs to its
            // first yield and the next Step then drops it.
            Player.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AnimationState
    {
        public string name;
        public float time;
        public float speed = 1f;
        internal float length;
        internal bool loop;
        internal bool playing;
        internal string endEvent;

        public float normalizedTime
        {
            get
            {
                return time / length;
            }
            set
            {
                time = value * length;
            }
        }
    }

    /// Plays its clips for their length (a loop clip goes on) and then sends the clip's end event.
    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        /// The host's way to give this component a clip, in place of an asset.
        public void AddClip(string clipName, float length, bool loop = false, string endEvent = null)
        {
            AnimationState state = new AnimationState();
            state.name = clipName;
            state.length = length;
            state.loop = loop;
            state.endEvent = endEvent;
            _states[clipName] = state;
        }

        public AnimationState this[string clipName]
        {
            get
            {
                AnimationState state;
                _states.TryGetValue(clipName, out state);
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach(AnimationState state in _states.Values)
                {
                    if(state.playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void Play(string clipName)
        {
            foreach(AnimationState state in _states.Values)
            {
                state.playing = state.name == clipName;
            }
            Player.Print(name + " plays " + clipName);
        }

        public void CrossFade(string clipName, float fadeLength)
        {
            // The fade length is ignored and the clip switches at once, where Unity blends over
            // that time.
            Play(clipName);
        }

        internal override void Tick(float deltaTime)
        {
            foreach(AnimationState state in _states.Values)
            {
                if(state.playing)
                {
                    state.time += deltaTime * state.speed;
                    if(!state.loop && state.time >= state.length)
                    {
                        state.playing = false;
                        state.time = 0f;
                        if(state.endEvent != null)
                        {
                            gameObject.SendMessage(state.endEvent);
                        }
                    }
                }
            }
        }
    }

    /// Plays its states as Animation plays its clips.
    public class Animator : Animation
    {
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// Returns the one color field whatever property is asked for; Unity reads the named
        /// property.
        /// </summary>
        public Color GetColor(int nameID)
        {
            return color;
        }

        public void SetFloat(int nameID, float value)
        {
        }
    }

    public class MaterialPropertyBlock
    {
        /// <summary>
        /// Does nothing, unlike Unity, which stores the color in the block.
        /// </summary>
        public void SetColor(int nameID, Color value)
        {
        }
    }

    public static class Shader
    {
        public static int PropertyToID(string name)
        {
            return name.GetHashCode();
        }
    }

    public class ShaderVariantCollection
    {
        public void WarmUp()
        {
            Player.Print("shader variants warmed up");
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        private bool _enabled = true;

        public bool enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if(_enabled != value)
                {
                    _enabled = value;
                    Player.Print(name + (value ? " shown" : " hidden"));
                }
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
        }
    }

    /// A box of the given size around the object's position.
    public class Collider : Component
    {
        /// <summary>
        /// The box is aligned to the world axes and ignores rotation and scale, which a Unity box
        /// collider takes from its transform.
        /// </summary>
        public Vector3 size = new Vector3(1f, 1f, 1f);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if(!gameObject.activeInHierarchy)
            {
                return false;
            }
            float near = 0f;
            float far = maxDistance;
            for(int i = 0; i < 3; ++i)
            {
                float min = transform.position[i] - size[i] * 0.5f;
                float max = transform.position[i] + size[i] * 0.5f;
                if(ray.direction[i] == 0f)
                {
                    if(ray.origin[i] < min || ray.origin[i] > max)
                    {
                        return false;
                    }
                }
                else
                {
                    float t1 = (min - ray.origin[i]) / ray.direction[i];
                    float t2 = (max - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
            }
            if(near > far)
            {
                return false;
            }
            hitInfo.distance = near;
            hitInfo.point = ray.origin + ray.direction * near;
            return true;
        }
    }

    /// Looks down +z from its position; a screen point is that many units across and up from it.
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Rotation, field of view and projection are ignored, unlike Unity, which projects
            // screen pixels through the camera.
            return new Ray(transform.position + new Vector3(position.x, position.y, 0f), Vector3.forward);
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
        internal int level;
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static bool isPlaying;
        public static int loadedLevel;
        public static LogCallback logMessageReceived;

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Player.LoadLevelAsync(index);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message throws here, where Unity's Debug.Log writes Null.
            Player.Log(message.ToString(), Environment.StackTrace, LogType.Log);
        }

        public static void LogError(object message)
        {
            Player.Log(message.ToString(), Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Player.Log(exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/30 s every frame; Unity's value varies with each frame's real length.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float time;
        public static int frameCount;
    }

    /// The pointer, set by the host in place of a screen.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is ever held; other buttons always read as up.
            return button == 0 && mouseDown;
        }
    }

    /// The device the game runs on: this machine unless the host says otherwise.
    public static class SystemInfo
    {
        public static string operatingSystem = Environment.OSVersion.ToString();
        /// <summary>
        /// A fixed name, so the Adreno and Tegra filters in Levels never pass unless the host
        /// changes it.
        /// </summary>
        public static string graphicsDeviceName = "Null Device";
        /// <summary>
        /// Derived from the GC's total available memory in MB, not from the device's installed RAM
        /// as in Unity.
        /// </summary>
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576);
    }
}
