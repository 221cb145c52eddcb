// Stand-in for the Unity engine (not Unity's code): objects, components and the script lifecycle, as
// far as the project's scripts and the host call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool isDestroyed;
        public virtual string name { get; set; }
        internal virtual bool dead => isDestroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Takes GameObjects only: a component passed here throws InvalidCastException in this
        /// stub, whereas Unity destroys just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add((GameObject)obj);

        // Only a root object survives LoadScene; on a child this does nothing.
        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            if (gameObject.transform.parent == null) gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Engine.Refresh(this);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Active objects only.
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        // Reaches private methods too; what the receiver throws is logged.
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 1);
                if (method != null) Engine.Invoke(component, method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool dead => gameObject.isDestroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }

        public Vector3 eulerAngles { get; set; }
        /// <summary>
        /// Matches a direct child by name only; Unity also accepts a path separated by slashes.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Refresh(gameObject.activeInHierarchy);
            }
        }

        internal virtual void Refresh(bool active) { }
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool isOn, started;

        // Awake once when first active, then OnEnable/OnDisable on each change; a deactivated object's
        // coroutines stop. Scene objects wait until their whole scene is built.
        internal override void Refresh(bool active)
        {
            if (Engine.loading) return;
            if (!active) StopAllCoroutines();
            if (active && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            bool on = enabled && gameObject.activeInHierarchy;
            if (on == isOn) return;
            isOn = on;
            Call(on ? "OnEnable" : "OnDisable");
        }

        internal void Call(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) Engine.Invoke(this, method);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // Stops the coroutine that was started with this very enumerator.
        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.FindAll(c => c.routine == routine).ForEach(c => c.done = true);
        public void StopAllCoroutines() => Engine.coroutines.FindAll(c => ReferenceEquals(c.owner, this)).ForEach(c => c.done = true);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double resumeAt;

        // Runs to the next yield: null or 0 resumes next frame, WaitForSeconds after that much game time.
        internal void Step()
        {
            frame = Engine.frame;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            // Any other yielded value, a Coroutine included, resumes on the next frame; Unity
            // waits for a yielded coroutine to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
