// Stand-in for the Unity engine (UnityEngine): the frame loop that the host runs, time, the
// application, coroutine waits and the console log. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's player loop, run by the host one frame a call.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static bool loading;

        /// <summary>
        /// One frame of 1/Application.targetFrameRate: Start of new scripts, FixedUpdate and physics
        /// while time runs, Update, coroutines, then the end of the frame (destroys, scene load).
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            if (Time.timeScale != 0)
            {
                Send("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
            }
            Send("Update");
            foreach ((MonoBehaviour owner, IEnumerator routine) coroutine in coroutines.ToList())
            {
                bool waiting = coroutine.routine.Current is WaitForSeconds wait && Time.time < wait.until;
                if (coroutine.owner.destroyed || !waiting && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            DestroyPending();
            if (SceneManager.LoadPending())
            {
                DestroyPending();
            }
        }

        internal static List<T> Live<T>() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.gameObject.active)
                {
                    behaviour.Send(message);
                }
            }
        }

        static void DestroyPending()
        {
            foreach (Object obj in destroying.ToList())
            {
                Kill(obj);
            }
            destroying.Clear();
        }

        /// <summary>
        /// Destroys at once: a GameObject is deactivated (OnDisable), leaves the scene and takes
        /// its components with it.
        /// </summary>
        internal static void Kill(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.SetActive(false);
                objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
            obj.destroyed = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        internal static double time;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>
    /// Resumes the coroutine once that much scaled time has passed, so it waits while
    /// Time.timeScale is 0.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly double until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }
}
