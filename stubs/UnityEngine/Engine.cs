// Stand-in for the Unity engine (UnityEngine): the player loop, scenes, coroutines, Instantiate
// and Destroy. Engine itself is the stand-in's own: the start program and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The stand-in's own: registers scene builders, loads the first scene, runs frames.</summary>
    public static class Engine
    {
        internal class SceneData { public string name; public bool loaded; }

        public static float FrameStep = 1f / 60f;
        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<SceneData> Scenes = new List<SceneData>();
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        static SceneData sBuilding;
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<Object> sDestroyQueue = new List<Object>();
        internal static readonly List<Action> SceneOps = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Destroys every object and scene and starts time again; builders stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            Objects.Clear(); Scenes.Clear(); sCoroutines.Clear(); sDestroyQueue.Clear(); SceneOps.Clear();
            FrameCount = 0; Time.time = 0; Time.deltaTime = 0; QuitRequested = false;
            Input.SetPointer(Vector3.zero, false); Input.BeginFrame();
        }

        /// <summary>Resets, reads PlayerPrefs again and loads the scene at once, as the player starts.</summary>
        public static void LoadFirstScene(string name) { Reset(); PlayerPrefs.Reload(); LoadNow(name); }

        /// <summary>A prefab: an object that belongs to no scene, gets no messages and is not drawn.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject _go = new GameObject(name);
            _go.mScene = null;
            return _go;
        }

        public static void Step()
        {
            FrameCount++;
            // deltaTime is always the fixed FrameStep, whereas Unity measures it from the real
            // length of the last frame.
            Time.deltaTime = FrameStep;
            Time.time += FrameStep;
            Input.BeginFrame();
            List<MonoBehaviour> _list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects)
                if (IsLive(go))
                    foreach (Component c in go.mComponents) if (c is MonoBehaviour mb) _list.Add(mb);
            foreach (MonoBehaviour mb in _list)
                if (!mb.mStarted && Running(mb)) { mb.mStarted = true; Call(mb, "Start"); }
            // Only Start, Update and LateUpdate are sent each frame; FixedUpdate, which Unity
            // sends at each physics step, is never called.
            foreach (MonoBehaviour mb in _list) if (Running(mb)) Call(mb, "Update");
            RunCoroutines();
            foreach (MonoBehaviour mb in _list) if (Running(mb)) Call(mb, "LateUpdate");
            foreach (Object o in sDestroyQueue.ToArray()) DestroyNow(o);
            sDestroyQueue.Clear();
            Action[] _ops = SceneOps.ToArray();
            SceneOps.Clear();
            foreach (Action op in _ops) op();
        }

        /// <summary>Runs frames for that many seconds, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            int _frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
            for (int i = 0; i < _frames && !QuitRequested; i++) Step();
        }

        internal static bool IsLive(GameObject go)
        {
            if (go.mDestroyed || !go.activeInHierarchy) return false;
            SceneData _s = go.SceneData;
            return _s != null && _s.loaded;
        }
        static bool Running(MonoBehaviour mb) { return !mb.mDestroyed && mb.enabled && mb.mAwoken && IsLive(mb.gameObject); }

        internal static SceneData SceneForNewObject() { return sBuilding ?? (Scenes.Count > 0 ? Scenes[0] : null); }

        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo _m;
            if (!sMessages.TryGetValue((mb.GetType(), message), out _m))
            {
                for (Type t = mb.GetType(); _m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    _m = t.GetMethod(message, All, null, Type.EmptyTypes, null);
                sMessages[(mb.GetType(), message)] = _m;
            }
            if (_m == null) return;
            try
            {
                object _r = _m.Invoke(mb, null);
                // Any message method that returns IEnumerator is run as a coroutine, Awake and
                // Update included, though Unity does not do that for Awake or Update.
                if (_r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && IsLive(c.gameObject)) { mb.mAwoken = true; Call(mb, "Awake"); }
        }
        internal static void AwakeTree(GameObject go)
        {
            if (!IsLive(go)) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
                if (!mb.mAwoken && !mb.mDestroyed) { mb.mAwoken = true; Call(mb, "Awake"); }
        }

        /// <summary>Fills a null serialized field of a [Serializable] class, as Unity's serializer does.</summary>
        internal static void FillSerializedFields(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                {
                    Type _ft = f.FieldType;
                    bool _serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false);
                    // Array fields are skipped and stay null, whereas Unity's serializer gives a
                    // serialized array field an empty array.
                    if (!_serialized || !_ft.IsClass || _ft.IsArray || typeof(Object).IsAssignableFrom(_ft)
                        || (_ft.Attributes & TypeAttributes.Serializable) == 0 || f.GetValue(c) != null) continue;
                    f.SetValue(c, _ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(_ft) : RuntimeHelpers.GetUninitializedObject(_ft));
                }
        }

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine _c = new Coroutine { mRoutine = routine, mOwner = owner };
            sCoroutines.Add(_c);
            Advance(_c);
            return _c;
        }

        static void Advance(Coroutine c)
        {
            c.mLastFrame = FrameCount;
            bool _moved;
            try { _moved = c.mRoutine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); _moved = false; }
            if (!_moved || c.mStopped) { c.mDone = true; return; }
            c.mWait = c.mRoutine.Current;
            if (c.mWait is WaitForSeconds w) c.mWaitUntil = Time.time + w.mSeconds;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.mWait)
            {
                case WaitForSeconds _: return Time.time >= c.mWaitUntil;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case Coroutine inner: return inner.mDone || inner.mStopped;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.mDone) continue;
                // A coroutine ends only when it is stopped or its owner is destroyed; unlike
                // Unity, deactivating the owner's GameObject leaves it running.
                if (c.mStopped || c.mOwner.mDestroyed) { c.mDone = true; continue; }
                if (c.mLastFrame != FrameCount && Ready(c)) Advance(c);
            }
            sCoroutines.RemoveAll(c => c.mDone);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in sCoroutines) if (c.mOwner == (object)owner) c.mStopped = true;
        }
        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Coroutine c in sCoroutines)
                for (Transform t = c.mOwner.mGameObject.transform; t != null; t = t.parent)
                    if (t == (object)go.transform) { c.mStopped = true; break; }
        }
        #endregion

        #region Destroy and Instantiate
        internal static void QueueDestroy(Object o) { sDestroyQueue.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.mDestroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                StopCoroutinesIn(go);
                foreach (Component c in go.mComponents) c.mDestroyed = true;
                if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
                Objects.Remove(go);
            }
            else if (o is Transform t) { DestroyNow(t.gameObject); return; }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                c.gameObject.mComponents.Remove(c);
            }
            o.mDestroyed = true;
        }

        internal static T Clone<T>(T original, Transform parent, bool setWorld, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject _src = original is Component oc ? oc.gameObject : original as GameObject;
            Dictionary<Object, Object> _map = new Dictionary<Object, Object>();
            GameObject _copy = CopyTree(_src, _map);
            foreach (Object o in _map.Values) if (o is Component c && !(c is Transform)) { Remap(c, _map); c.OnCloned(); }
            _copy.name = _src.name + "(Clone)";
            Transform _t = _copy.transform;
            if (parent != null) { _t.mParent = parent; parent.mChildren.Add(_t); }
            if (setWorld) { _t.position = position; _t.rotation = rotation; }
            AwakeTree(_copy);
            return (T)_map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject _go = new GameObject(src.name);
            Transform _st = src.transform;
            if (_st is RectTransform sr)
            {
                RectTransform _r = _go.AddComponent<RectTransform>();
                _r.anchorMin = sr.anchorMin; _r.anchorMax = sr.anchorMax; _r.offsetMin = sr.offsetMin; _r.offsetMax = sr.offsetMax;
            }
            _go.transform.localPosition = _st.localPosition;
            _go.transform.localRotation = _st.localRotation;
            _go.transform.localScale = _st.localScale;
            if (!src.activeSelf) _go.SetActive(false);
            map[src] = _go;
            map[_st] = _go.transform;
            for (int i = 1; i < src.mComponents.Count; i++)
            {
                Component _c = src.mComponents[i].CloneShallow();
                if (_c is MonoBehaviour mb) { mb.mAwoken = false; mb.mStarted = false; }
                _go.Attach(_c);
                map[src.mComponents[i]] = _c;
            }
            foreach (Transform child in _st.mChildren)
            {
                GameObject _cc = CopyTree(child.gameObject, map);
                _cc.transform.mParent = _go.transform;
                _go.transform.mChildren.Add(_cc.transform);
            }
            return _go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                {
                    object _v = f.GetValue(c);
                    if (_v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (_v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array _copy = (Array)a.Clone();
                        for (int i = 0; i < _copy.Length; i++)
                            if (_copy.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) _copy.SetValue(ne, i);
                        f.SetValue(c, _copy);
                    }
                }
        }
        #endregion

        #region Scenes
        internal static void LoadNow(string name)
        {
            Action _build;
            if (!Builders.TryGetValue(name, out _build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            SceneData _s = new SceneData { name = name };
            SceneData _prev = sBuilding;
            sBuilding = _s;
            try { _build(); } finally { sBuilding = _prev; }
            _s.loaded = true;
            Scenes.Add(_s);
            foreach (GameObject go in new Scene(_s).GetRootGameObjects()) AwakeTree(go);
        }

        internal static void Unload(SceneData s)
        {
            s.loaded = false;
            Scenes.Remove(s);
            foreach (GameObject go in Objects.ToArray())
                if (go.transform.parent == null && go.mScene == s) DestroyNow(go);
        }
        #endregion
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Engine.SceneData mData;
        internal Scene(Engine.SceneData data) { mData = data; }
        public string name { get { return mData == null ? null : mData.name; } }
        public bool isLoaded { get { return mData != null && mData.loaded; } }
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> _roots = new List<GameObject>();
            foreach (GameObject go in Engine.Objects)
                if (go.transform.parent == null && go.mScene == mData && mData != null) _roots.Add(go);
            return _roots.ToArray();
        }
    }

    public static class SceneManager
    {
        /// <summary>The stand-in's own: the builder that creates a scene's objects (there are no scene files).</summary>
        public static void Register(string name, Action build) { Engine.Builders[name] = build; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }

        /// <summary>Completes at the end of the frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation _op = new AsyncOperation();
            Engine.SceneOps.Add(() =>
            {
                if (mode == LoadSceneMode.Single) foreach (Engine.SceneData s in Engine.Scenes.ToArray()) Engine.Unload(s);
                Engine.LoadNow(sceneName);
                _op.isDone = true;
            });
            return _op;
        }

        /// <summary>Destroys the scene's objects at the end of the frame.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            AsyncOperation _op = new AsyncOperation();
            // Unloads even the only loaded scene, which Unity refuses to do.
            Engine.SceneOps.Add(() => { if (scene.isLoaded) Engine.Unload(scene.mData); _op.isDone = true; });
            return _op;
        }

        public static Scene GetSceneByName(string name)
        {
            for (int i = Engine.Scenes.Count - 1; i >= 0; i--)
                if (Engine.Scenes[i].name == name) return new Scene(Engine.Scenes[i]);
            return new Scene(null);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
