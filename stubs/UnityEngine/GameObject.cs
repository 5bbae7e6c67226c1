// Stand-in for Unity's GameObject (UnityEngine), written for this project: name, tag, layer, active flag, components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> engComponents = new List<Component>();
        internal Transform engTransform;
        internal bool engActive = true;
        internal bool engKept;
        internal bool engPrefab;
        string engTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { engName = name; Engine.NewGameObject(this); }

        public Transform transform { get { return engTransform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag is
        /// set that is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return engTag; } set { engTag = value; } }
        public bool activeSelf { get { return engActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (engDestroyed || !engActive) return false;
                Transform p = engTransform.engParent;
                return p == null ? !engPrefab : p.engGo.activeInHierarchy;
            }
        }
        public void SetActive(bool value)
        {
            if (engActive == value) return;
            engActive = value;
            Engine.SyncTree(this);
        }

        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in engComponents) if (type.IsInstanceOfType(c) && !c.engDestroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in engComponents) if (c.GetType().Name == type && !c.engDestroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in engComponents) if (c is T && !c.engDestroyed) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Engine.Tree(this))
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.engComponents) if (c is T && !c.engDestroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public static GameObject Find(string name) { return Engine.Find(name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects()) if (go.engTag == tag) return go;
            return null;
        }
    }
}
