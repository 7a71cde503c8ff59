// Stand-in for Unity (UnityEngine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        internal int id = ++lastId;

        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.transform.position = position;
            Engine.Awaken(copy);
            return copy;
        }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is removed: a component passed here is ignored, unlike Unity's
            // Destroy, which removes that component.
            if (obj is GameObject gameObject)
            {
                Engine.destroyed.Add(gameObject);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Shown().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        internal Object Clone()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool removed;
        private bool active = true;

        public string tag = "Untagged";

        /// <summary>A new object stands in the scene being built.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>A prefab is kept out of the scene: it is only copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name) { isPrefab = true };
            Engine.objects.Remove(prefab);
            return prefab;
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !removed && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here, unlike Unity, which calls Awake on a MonoBehaviour as soon as it
            // is added to an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.Shown().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Shown().Where(o => o.tag == tag).ToArray();
        }

        /// <summary>
        /// A copy in the scene: each component with its field values, references to the original's
        /// own parts pointing at the copy's.
        /// </summary>
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            var parts = new Dictionary<Object, Object> { [this] = copy, [transform] = copy.transform };
            // Only this one object is copied, not the objects whose Transform.parent is this one,
            // unlike Unity's Instantiate, which copies the whole hierarchy.
            foreach (Component component in components.Skip(1))
            {
                Component part = (Component)component.Clone();
                part.gameObject = copy;
                (part as MonoBehaviour)?.Reset();
                copy.components.Add(part);
                parts[component] = part;
            }
            foreach (Component part in copy.components.Skip(1))
            {
                for (Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only references held directly in a field are moved to the copy; arrays
                        // and lists are shared with the original, and their items still point at
                        // it, unlike Unity.
                        if (field.GetValue(part) is Object value && parts.TryGetValue(value, out Object own))
                        {
                            field.SetValue(part, own);
                        }
                    }
                }
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Sets a serialized field, private ones too, as the scene's inspector would.</summary>
        public void SetField(string field, object value)
        {
            GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(this, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal void Reset()
        {
            awoken = false;
            started = false;
        }

        /// <summary>Runs the routine up to its first yield at once; the frame loop goes on with it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
