// Stand-in for the Unity engine: objects, components and behaviours, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool alive => !destroyed;

        // False for null, for a destroyed object and for a component made with new, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && obj.alive;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.objects.ToArray())
            {
                var found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found is not null) return found;
            }
            return null;
        }

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DestroyImmediate(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Subtree()));

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = Subtree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (!value) was.ForEach(Engine.Disable);
            else Engine.AwakeAll();
        }

        public GameObject gameObject => this;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();

        // The host's entry: the scene builder adds the components a scene holds.
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
            Engine.AwakeAll();
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(behaviour, methodName, value);
        }

        /// <summary>
        /// Only the whole name matches here, whereas Unity's Find also accepts a slash-separated
        /// path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => !destroyed && gameObject is not null && !gameObject.destroyed;
        internal Component Copy() => (Component)MemberwiseClone();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        /// <summary>
        /// This returns nothing and also starts on an inactive object. Unity returns a Coroutine
        /// and refuses to start one on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Engine.Routine { enumerator = routine };
            routines.Add(running);
            Engine.Step(this, running);
        }

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.enumerator == routine);
        public void StopAllCoroutines() => routines.Clear();
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform() { }
        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get; private set; }
        public int childCount => children.Count;

        // Without rotation or scale: a child moves with its parent, as a runner on a ladder.
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent is null ? 0 : parent.children.IndexOf(this);

        public void SetAsLastSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Add(this);
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }
}
