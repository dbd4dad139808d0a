// Stand-in for the Unity engine (UnityEngine): the object and component model. Headless; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        string mName;
        internal bool mDestroyed;

        public string name { get { return this is Component c ? c.gameObject.name : mName; } set { if (this is Component c) c.gameObject.name = value; else mName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool _aNull = (object)a == null || a.mDestroyed, _bNull = (object)b == null || b.mDestroyed;
            if (_aNull || _bNull) return _aNull && _bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && this == null; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Only the name is returned here, whereas Unity's ToString adds the type in parentheses,
        /// as "Name (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { if (obj != null) Engine.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Engine.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Engine.Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Engine.Clone(original, parent, true, position, rotation); }

        /// <summary>The stand-in's own use: live components of active objects in loaded scenes.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> _found = new List<T>();
            foreach (GameObject _go in Engine.Objects)
                if (Engine.IsLive(_go))
                    foreach (Component _c in _go.mComponents)
                        if (_c is T t) _found.Add(t);
            return _found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Engine.SceneData mScene;
        bool mActive = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mScene = Engine.SceneForNewObject();
            Engine.Objects.Add(this);
            bool _rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Attach(_rect ? new RectTransform() : new Transform());
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform { get { return (Transform)mComponents[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(SceneData); } }
        internal Engine.SceneData SceneData { get { Transform r = transform; while (r.parent != null) r = r.parent; return r.gameObject.mScene; } }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            mActive = value;
            if (value) Engine.AwakeTree(this);
            else Engine.StopCoroutinesIn(this);
        }

        internal void Attach(Component c) { c.mGameObject = this; mComponents.Add(c); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                RectTransform _rect = new RectTransform();
                _rect.mGameObject = this;
                transform.MoveTo(_rect);
                mComponents[0] = _rect;
                return _rect;
            }
            Component _c = (Component)Activator.CreateInstance(type, true);
            Engine.FillSerializedFields(_c);
            Attach(_c);
            Engine.OnComponentAdded(_c);
            return _c;
        }

        public T GetComponent<T>() { foreach (Component c in mComponents) if (c is T t) return t; return default(T); }
        public T GetComponentInChildren<T>() { T[] _all = GetComponentsInChildren<T>(); return _all.Length > 0 ? _all[0] : default(T); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> _list = new List<T>();
            Collect(this, _list, includeInactive);
            return _list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.mComponents) if (c is T t) list.Add(t);
            foreach (Transform child in go.transform.mChildren) Collect(child.gameObject, list, includeInactive);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>Called on a copy made by Instantiate, after its references are remapped.</summary>
        internal virtual void OnCloned() { }
        internal Component CloneShallow() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it runs no callbacks, whereas Unity's enabled is a
        /// property whose changes call OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.mStopped = true; }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator mRoutine;
        internal MonoBehaviour mOwner;
        internal bool mDone, mStopped;
        internal object mWait;
        internal float mWaitUntil;
        internal int mLastFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
}
