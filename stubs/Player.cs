// Stand-in for the Unity engine's player loop: not the engine, only what the game needs in order to
// run. The host says what each level holds (buildLevel), starts a level with Play and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        /// Puts together the objects of the level given, as its scene would.
        public static Action<int> buildLevel;

        internal static List<GameObject> objects = new List<GameObject>();
        private static List<Routine> _routines = new List<Routine>();
        private static AsyncOperation _loading;
        private static bool _building;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float time;
        }

        /// Starts the player afresh at the level given.
        public static void Play(int level)
        {
            Application.isPlaying = true;
            Application.logMessageReceived = null;
            Time.time = 0f;
            Time.frameCount = 0;
            _loading = null;
            Load(level);
        }

        /// One frame: Start, Update, coroutines, clips, LateUpdate, then the level load.
        public static void Step()
        {
            Time.frameCount++;
            // Time moves by the fixed Time.deltaTime each frame, where Unity uses the real time
            // the frame took.
            Time.time += Time.deltaTime;
            foreach(Component component in Running())
            {
                if(!component.started && component is MonoBehaviour)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            SendToStarted("Update");
            foreach(Routine routine in _routines.ToArray())
            {
                if(!routine.owner.gameObject.activeInHierarchy || Time.frameCount >= routine.frame && Time.time >= routine.time && !Resume(routine))
                {
                    _routines.Remove(routine);
                }
            }
            foreach(Component component in Running())
            {
                component.Tick(Time.deltaTime);
            }
            SendToStarted("LateUpdate");
            // Unlike a real Unity load, progress grows by a fixed step each frame with no loading
            // work, and the new level is built at the end of the frame, after LateUpdate.
            if(_loading != null)
            {
                // An async load rises to 0.9 and holds there until its scene may be activated.
                _loading.progress = Math.Min(0.9f, _loading.progress + 0.3f);
                if(_loading.progress == 0.9f && _loading.allowSceneActivation)
                {
                    _loading.progress = 1f;
                    int level = _loading.level;
                    _loading = null;
                    Load(level);
                }
            }
        }

        internal static AsyncOperation LoadLevelAsync(int level)
        {
            _loading = new AsyncOperation();
            _loading.level = level;
            return _loading;
        }

        private static void Load(int level)
        {
            foreach(GameObject gameObject in objects)
            {
                foreach(Component component in gameObject.components)
                {
                    if(component.awoken)
                    {
                        Send(component, "OnDestroy");
                    }
                }
            }
            objects.Clear();
            _routines.Clear();
            Application.loadedLevel = level;
            // As in a scene load, every object is made before any of them wakes.
            _building = true;
            buildLevel(level);
            _building = false;
            Print("level " + level + " loaded");
            foreach(GameObject gameObject in objects.ToArray())
            {
                if(gameObject.activeInHierarchy)
                {
                    foreach(Component component in gameObject.components.ToArray())
                    {
                        Wake(component);
                    }
                }
            }
        }

        internal static void Wake(Component component)
        {
            if(!_building && !component.awoken && component is MonoBehaviour)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        private static List<Component> Running()
        {
            List<Component> running = new List<Component>();
            foreach(GameObject gameObject in objects.ToArray())
            {
                if(gameObject.activeInHierarchy)
                {
                    foreach(Component component in gameObject.components)
                    {
                        if(!(component is Behaviour) || ((Behaviour)component).enabled)
                        {
                            running.Add(component);
                        }
                    }
                }
            }
            return running;
        }

        private static void SendToStarted(string message)
        {
            foreach(Component component in Running())
            {
                if(component.started)
                {
                    Send(component, message);
                }
            }
        }

        /// Calls a script's message method, public or not, as the engine does; what it throws is logged.
        internal static void Send(Component component, string message)
        {
            for(Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if(method != null)
                {
                    try
                    {
                        method.Invoke(component, null);
                    }
                    catch(TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine();
            routine.owner = owner;
            routine.body = body;
            if(Resume(routine))
            {
                _routines.Add(routine);
            }
        }

        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
        private static bool Resume(Routine routine)
        {
            if(!routine.body.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = Time.frameCount + 1;
            routine.time = Time.time + (wait != null ? wait.seconds : 0f);
            return true;
        }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Print(type + ": " + message);
            if(Application.logMessageReceived != null)
            {
                Application.logMessageReceived(message, stackTrace, type);
            }
        }

        internal static void Print(string text)
        {
            Console.WriteLine(Time.frameCount + ": " + text);
        }
    }
}
