// Stands in for the Unity engine's frame loop: Start, Update, coroutines and scene loads, as the
// player drives them one frame at a time. Unity is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int pendingScene = -1;
        private static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        /// <summary>Where script exceptions are printed, as Unity's console shows them.</summary>
        public static TextWriter console = Console.Out;

        /// <summary>Builds the objects of a scene by its build index; set by the player.</summary>
        public static Action<int> build;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        public static GameObject[] GetRootGameObjects()
        {
            return objects.Where(o => o.transform.parentTransform == null).ToArray();
        }

        /// <summary>
        /// The scene's objects go, scene n is built and its behaviours start in the order made.
        /// </summary>
        public static void LoadScene(int n)
        {
            foreach (GameObject o in objects.ToList())
            {
                o.Remove();
            }
            routines.Clear();
            build(n);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Call(behaviour, "Start");
            }
        }

        /// <summary>
        /// One frame: the player's input, then every shown behaviour's Update (Start first, once),
        /// then the coroutines started before this frame, then a scene load that was asked for.
        /// </summary>
        public static void Frame(Action input)
        {
            var resume = routines.ToList();
            Run(input);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    if (!behaviour.started)
                    {
                        Call(behaviour, "Start");
                    }
                    Call(behaviour, "Update");
                }
            }
            foreach (var routine in resume)
            {
                if (!routine.Key || !Step(routine.Value))
                {
                    routines.Remove(routine);
                }
            }
            if (pendingScene >= 0)
            {
                int n = pendingScene;
                pendingScene = -1;
                LoadScene(n);
            }
        }

        /// <summary>
        /// Runs a piece of script; an exception is printed and the frame goes on.
        /// </summary>
        public static void Run(Action action)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                MethodBase where = new StackTrace(e).GetFrames().Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType?.Assembly != typeof(object).Assembly);
                console.WriteLine(e.GetType().Name + ": " + e.Message);
                console.WriteLine(where == null ? "" : where.DeclaringType?.Name + "." + where.Name + " ()");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine))
            {
                routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        private static bool Step(IEnumerator routine)
        {
            bool more = false;
            Run(() => more = routine.MoveNext());
            return more;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            if (method == "Start")
            {
                behaviour.started = true;
            }
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
            {
                Run(() => info.Invoke(behaviour, null));
            }
        }
    }

    public static class Application
    {
        /// <summary>The folder of info.txt and infoCheck.txt: the working folder unless set.</summary>
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();

        public static void Quit()
        {
            PlayerLoop.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Scene n is built at the end of the frame; static fields keep their values.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.pendingScene = sceneBuildIndex;
        }
    }
}
