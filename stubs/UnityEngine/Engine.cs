// Stand-in for the Unity engine (not Unity's code): the frame loop and scene loading. Engine is the
// stand-in's own entry for the host and tests: they register scene builders and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 1f / 60;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
        internal static string pendingScene;
        internal static bool loading;
        internal static int frame;
        internal static double time;

        public static IReadOnlyList<GameObject> Objects => objects;

        // One frame: Start, Update, coroutines, deferred destroys, then a pending scene load.
        public static void RunFrame()
        {
            frame++;
            // Game time grows by exactly one step per frame here, not by real elapsed time as in
            // Unity.
            time = frame * (double)step;
            foreach (var message in later.FindAll(l => l.frame <= frame))
            {
                later.Remove(message);
                message.action();
            }
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => s.isOn && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts.Where(s => s.isOn && s.started)) script.Call("Update");
            foreach (var coroutine in coroutines.ToList())
                if (!coroutine.done && coroutine.frame < frame && time >= coroutine.resumeAt) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
            Flush();
        }

        public static void Flush()
        {
            while (toDestroy.Count > 0 || pendingScene != null)
            {
                if (toDestroy.Count > 0)
                {
                    var dying = toDestroy.ToList();
                    toDestroy.Clear();
                    dying.ForEach(Kill);
                    continue;
                }
                string scene = pendingScene;
                pendingScene = null;
                if (!scenes.TryGetValue(scene, out var build))
                {
                    Debug.Log($"Scene '{scene}' couldn't be loaded");
                    continue;
                }
                objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Kill);
                loading = true;
                try { build(); }
                finally { loading = false; }
                objects.Where(o => o.transform.parent == null).ToList().ForEach(Refresh);
            }
        }

        // A clean world for a test: every object gone without callbacks, time at zero.
        public static void Reset()
        {
            objects.ForEach(o => o.isDestroyed = true);
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            later.Clear();
            pendingScene = null;
            frame = 0;
            time = 0;
        }

        internal static void Later(Action action) => later.Add((frame + 1, action));

        internal static void Refresh(GameObject gameObject)
        {
            bool active = gameObject.activeInHierarchy;
            foreach (var behaviour in gameObject.components.OfType<Behaviour>().ToList()) behaviour.Refresh(active);
            foreach (Transform child in gameObject.transform) Refresh(child.gameObject);
        }

        // Children go with their parent, after OnDisable.
        static void Kill(GameObject gameObject)
        {
            if (gameObject.isDestroyed) return;
            gameObject.isDestroyed = true;
            Refresh(gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            MarkDestroyed(gameObject.transform);
            objects.RemoveAll(o => o.isDestroyed);
        }

        static void MarkDestroyed(Transform transform)
        {
            transform.gameObject.isDestroyed = true;
            foreach (Transform child in transform) MarkDestroyed(child);
        }

        // A script's exception is logged, as Unity does, and the frame goes on.
        internal static void Invoke(object target, MethodInfo method, params object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Always a fixed 1/60 s in this stub; in Unity, deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => Engine.step;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
