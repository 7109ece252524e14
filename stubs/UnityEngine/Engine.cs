// Stand-in for Unity's player loop: the scene's objects, Start and Update once a frame, Invoke
// timers, coroutines and the finishing of asynchronous scene loads. The start and the tests call
// RunFrame as the engine would, 60 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool Loading;
        internal static double ScaledTime;
        internal static double RealTime;
        internal static int Frame;
        internal static readonly List<Timer> Timers = new List<Timer>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static AsyncOperation PendingLoad;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;
        }

        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double ScaledDue;
            public double RealDue;
            public int Frame;
        }

        public static void RunFrame()
        {
            Frame++;
            // Every frame lasts exactly one sixtieth of a real second here, so deltaTime is that
            // times timeScale; Unity measures each frame's real time instead.
            Time.deltaTime = FrameTime * Time.timeScale;
            ScaledTime += Time.deltaTime;
            RealTime += FrameTime;
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && go.live && b.enabled)
                    {
                        if (!b.started)
                        {
                            b.started = true;
                            Call(b, "Start");
                        }
                        Call(b, "Update");
                    }
                }
            }
            foreach (Routine r in Routines.ToArray())
            {
                if (r.Frame < Frame && r.ScaledDue <= ScaledTime + 1e-6 && r.RealDue <= RealTime + 1e-6)
                {
                    Routines.Remove(r);
                    Step(r);
                }
            }
            foreach (Timer t in Timers.ToArray())
            {
                if (t.Owner.gameObject.destroyed)
                {
                    Timers.Remove(t);
                }
                else if (t.Due <= ScaledTime + 1e-6)
                {
                    if (t.Rate < 0)
                    {
                        Timers.Remove(t);
                    }
                    else
                    {
                        t.Due += t.Rate;
                    }
                    Call(t.Owner, t.Method);
                }
            }
            // A load finishes a second of frames after it was asked for, paused or not.
            if (PendingLoad != null && Frame >= PendingLoad.DoneFrame)
            {
                AsyncOperation load = PendingLoad;
                PendingLoad = null;
                load.isDone = true;
                SceneManager.LoadScene(load.SceneIndex);
            }
        }

        // Runs a coroutine to its next yield and files it until what it waits for has passed.
        internal static void Step(Routine r)
        {
            try
            {
                // A coroutine ends here only when its object is destroyed, unlike Unity, which
                // also stops an object's coroutines when the object is deactivated.
                if (r.Owner.gameObject.destroyed || !r.Body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(r.Owner.GetType().Name + " coroutine: " + e.Message);
                return;
            }
            r.Frame = Frame;
            r.ScaledDue = 0;
            r.RealDue = 0;
            // Only WaitForSeconds and WaitForSecondsRealtime delay a coroutine in this stub; any
            // other yielded value, such as a nested IEnumerator or WaitForEndOfFrame, just resumes
            // it on the next frame, unlike Unity, which first runs a yielded IEnumerator to its
            // end.
            if (r.Body.Current is WaitForSeconds wait)
            {
                r.ScaledDue = ScaledTime + wait.Seconds;
            }
            else if (r.Body.Current is WaitForSecondsRealtime realWait)
            {
                r.RealDue = RealTime + realWait.Seconds;
            }
            Routines.Add(r);
        }

        // Calls a script's method by name, private ones too, as Unity calls its messages.
        internal static void Call(Behaviour target, string name, object value = null)
        {
            if (!(target is MonoBehaviour))
            {
                return;
            }
            string key = target.GetType().FullName + "." + name + (value == null ? "" : "/1");
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == (value == null ? 0 : 1))
                        {
                            method = m;
                        }
                    }
                }
                methods[key] = method;
            }
            if (method != null)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                try
                {
                    method.Invoke(target, value == null ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(target.GetType().Name + "." + name + ": " + e.InnerException.Message);
                }
            }
        }

        // Unloads the scene's objects, then builds the next through SceneManager.sceneLoaded;
        // what is built wakes once the whole scene is there.
        internal static void Load(Scene scene, Action<Scene> build)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                go.DestroyTree();
            }
            Timers.Clear();
            Routines.Clear();
            PendingLoad = null;
            Loading = true;
            build?.Invoke(scene);
            Loading = false;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    go.Refresh();
                }
            }
        }
    }
}
