// Stand-in for Unity's Object, Component, Behaviour and MonoBehaviour (UnityEngine), written for this project: the runtime lives in Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string engName = "";
        [NonSerialized] internal bool engDestroyed;
        [NonSerialized] internal readonly int engId = ++lastId;
        static int lastId;

        public string name
        {
            get { Component c = this as Component; return c != null ? (c.engGo != null ? c.engGo.engName : "") : engName; }
            set { Component c = this as Component; if (c != null) { if (c.engGo != null) c.engGo.engName = value; } else engName = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        /// <summary>
        /// Equals compares references only, so a destroyed object is == null here but not
        /// Equals(null); Unity's Equals treats a destroyed object as equal to null, just as its ==
        /// does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return engId; }

        // Unity's null check: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.engDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.engDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, false, Vector3.zero, Quaternion.identity); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindLive(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindLive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject engGo;

        public Component() { engGo = Engine.constructingFor; }

        public GameObject gameObject { get { return engGo; } }
        public Transform transform { get { return engGo != null ? engGo.transform : null; } }

        public T GetComponent<T>() { return engGo.GetComponent<T>(); }
        public Component GetComponent(Type type) { return engGo.GetComponent(type); }
        public T GetComponentInChildren<T>() { return engGo.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool engEnabled = true;

        public bool enabled
        {
            get { return engEnabled; }
            set { if (engEnabled == value) return; engEnabled = value; MonoBehaviour mb = this as MonoBehaviour; if (mb != null) Engine.Sync(mb); }
        }
        public bool isActiveAndEnabled { get { return engEnabled && engGo != null && engGo.activeInHierarchy; } }
    }

    // Declares no message methods (Awake, Start, Update...): the engine finds the game's own by name.
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool engAwake, engOnEnabled, engStarted, engDeferred;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName, null); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }
}
