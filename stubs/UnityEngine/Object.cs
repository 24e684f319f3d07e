// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour) and its player loop. Unity cannot run here; this keeps only what the
// game and its host call: hierarchy, activation, lifecycle messages found by name, Invoke and
// coroutines on game time, Instantiate with references remapped, end-of-frame Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        public string name { get; set; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (Alive(obj) && !Engine.destroyQueue.Contains(obj)) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CloneTree(src, null, map);
            foreach (var value in map.Values)
                if (value is Component c && !(c is Transform)) Remap(c, map);
            foreach (var b in clone.GetComponentsInChildren<MonoBehaviour>(true)) Engine.behaviours.Add(b);
            clone.name = src.name + "(Clone)";
            Engine.Wake(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { activeSelf = src.activeSelf, tag = src.tag };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.rotation = src.transform.rotation;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); Engine.roots.Remove(go); }
            foreach (var c in src.components.Skip(1)) go.components.Add((Component)(map[c] = c.CloneFor(go)));
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out object m)) f.SetValue(c, m);
                    else if (v is IList list && !(v is Array))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e != null && map.TryGetValue(e, out object me) ? me : e);
                        f.SetValue(c, copy);
                    }
                    else if (v is Events.UnityEvent ev) f.SetValue(c, ev.Copy());
                }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true;
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, whereas in Unity a new
            // GameObject gets a plain Transform.
            var t = new RectTransform { gameObjectField = this };
            components.Add(t);
            Engine.roots.Add(this);
        }

        /// <summary>
        /// Only root objects are searched here; Unity's GameObject.Find looks through every active
        /// object in the hierarchy and accepts paths.
        /// </summary>
        public static GameObject Find(string name) => Engine.roots.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf { get => activeField; internal set => activeField = value; }
        public bool activeInHierarchy => activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeField == value) return;
            bool was = activeInHierarchy;
            activeField = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
            else if (was && !activeInHierarchy) Engine.Sleep(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObjectField = this };
            components.Add(c);
            if (c is MonoBehaviour b) { Engine.behaviours.Add(b); if (activeInHierarchy) Engine.WakeOne(b); }
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, result);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transform;
        public new string name { get => gameObjectField.name; set => gameObjectField.name = value; }
        public string tag { get => gameObjectField.tag; set => gameObjectField.tag = value; }
        public T GetComponent<T>() => gameObjectField.GetComponent<T>();
        public T[] GetComponents<T>() => gameObjectField.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentsInChildren<T>(includeInactive);

        internal virtual Component CloneFor(GameObject go)
        {
            // MemberwiseClone copies every field, private ones included, and leaves arrays and
            // other references shared with the original, apart from what Remap replaces. Unity
            // copies only serialized fields and gives the clone its own copies of them.
            var c = (Component)MemberwiseClone();
            c.gameObjectField = go;
            return c;
        }
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles { get => rotation.euler; set => rotation = new Quaternion { euler = value }; }

        public Transform parent
        {
            get => parentField;
            set
            {
                Vector3 world = position;
                bool was = gameObject.activeInHierarchy;
                parentField?.children.Remove(this);
                if (parentField == null) Engine.roots.Remove(gameObject);
                parentField = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
                // Only the world position is kept here; Unity's parent setter also keeps world
                // rotation and scale by changing the local values.
                position = world;
                if (!was && gameObject.activeInHierarchy) Engine.Wake(gameObject);
                else if (was && !gameObject.activeInHierarchy) Engine.Sleep(gameObject);
            }
        }

        public Transform root => parentField == null ? this : parentField.root;
        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);
        public Vector3 position
        {
            // Parent rotation is ignored; Unity's world position also applies the parent's
            // rotation.
            get => parentField == null ? localPosition : parentField.position + Vector3.Scale(parentField.lossyScale, localPosition);
            set
            {
                if (parentField == null) { localPosition = value; return; }
                Vector3 s = parentField.lossyScale, d = value - parentField.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Transform GetChild(int index) => children[index];
        public void SetSiblingIndex(int index)
        {
            if (parentField == null) return;
            parentField.children.Remove(this);
            parentField.children.Insert(Math.Min(index, parentField.children.Count), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The size is always sizeDelta, centred on the pivot; in Unity that holds only when the
        /// anchors meet at one point and the pivot is at the middle.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy && b.awoken)
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float waitUntil;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<(float due, string method, float rate)> invokes = new List<(float, string, float)>();
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component CloneFor(GameObject go)
        {
            var b = (MonoBehaviour)base.CloneFor(go);
            b.awoken = b.started = false;
            b.invokes = new List<(float, string, float)>();
            b.coroutines = new List<Coroutine>();
            return b;
        }

        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((Time.time + time, methodName, repeatRate));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even on an inactive object, while Unity refuses to start one
            // there and logs an error.
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Engine.Step(c, this);
            return c;
        }

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The player loop: the host calls Frame once a frame with its time step.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>The root objects, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Roots => roots;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;
        /// <summary>While true (the host building a scene), nothing wakes; LoadScene wakes the scene after.</summary>
        internal static bool building;
        /// <summary>Set when the game asks to end (Application.Quit, the SDK's exitGame).</summary>
        public static bool quitRequested;
        /// <summary>Builds the named scene's objects: the host's part.</summary>
        public static Action<string> sceneBuilder;
        internal static string pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Loads a scene at once: builds it, then wakes its objects.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in roots.ToList())
                if (!go.keepOnLoad) DestroyNow(go);
            building = true;
            try { sceneBuilder(name); } finally { building = false; }
            foreach (var go in roots.ToList()) Wake(go);
        }

        /// <summary>One frame: pointer events, Start and Update, invokes, coroutines, tweens, destroys, scene load.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            EventSystems.EventSystem.Dispatch();
            var list = behaviours.ToList();
            foreach (var b in list)
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            // Only Start and Update are sent; Unity also calls FixedUpdate and LateUpdate each
            // frame.
            foreach (var b in list)
                if (Runs(b) && b.started) Send(b, "Update");
            foreach (var b in behaviours.ToList())
            {
                foreach (var inv in b.invokes.Where(i => i.due <= Time.time).ToList())
                {
                    if (b.destroyed || !b.invokes.Remove(inv)) continue;
                    if (inv.rate >= 0) b.invokes.Add((inv.due + Math.Max(inv.rate, 0.0001f), inv.method, inv.rate));
                    Send(b, inv.method);
                }
                foreach (var c in b.coroutines.ToList())
                    if (!b.destroyed && c.frame < frameCount && c.waitUntil <= Time.time) Step(c, b);
            }
            DG.Tweening.DOTween.Update(deltaTime);
            Input.EndFrame();
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Step(Coroutine c, MonoBehaviour owner)
        {
            c.frame = frameCount;
            if (!c.routine.MoveNext()) { owner.coroutines.Remove(c); return; }
            // Only WaitForSeconds waits for time. Any other yield, including null,
            // WaitForEndOfFrame or a nested IEnumerator, resumes on the next frame, while Unity
            // waits for a nested coroutine to finish.
            c.waitUntil = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void Wake(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour b) WakeOne(b);
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (building || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour b && b.awoken)
                {
                    b.coroutines.Clear();
                    if (b.enabled) Send(b, "OnDisable");
                }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                DestroyTree(go);
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
                behaviours.Remove(c as MonoBehaviour);
                c.gameObject.components.Remove(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (var c in go.components)
            {
                if (c is MonoBehaviour b) { if (b.awoken) Send(b, "OnDestroy"); behaviours.Remove(b); }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        /// <summary>Calls a message by name (private ones too) on one behaviour.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException ex) { Debug.LogError(message + " on " + b.GetType().Name + ": " + ex.InnerException); }
        }

        /// <summary>Ends the game as Unity does: OnApplicationQuit on every behaviour.</summary>
        public static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            foreach (var b in behaviours.ToList())
                if (!b.destroyed) Send(b, "OnApplicationQuit");
        }
    }
}
