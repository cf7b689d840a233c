// Stand-in for the Unity engine (not Unity): the host API (Engine) and the player loop behind it: lifecycle messages, coroutines, Invoke, Destroy, Instantiate, scene switching.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly object Gate = new object();
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string s_PendingScene;
        static bool s_InFrame;
        internal static readonly List<string> Layers = new List<string>();

        // ---- host API ----
        /// <summary>Called by SceneManager.LoadScene after the old scene's objects are gone, with the scene name.</summary>
        public static Action<string> SceneLoader;
        /// <summary>Every scene loaded since the last Reset, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }
        /// <summary>Raised by every Debug.Log*/print and by exceptions thrown from messages and coroutines.</summary>
        public static event Action<LogType, string> Log;
        /// <summary>Exceptions thrown from messages, coroutines, invokes and the scene loader.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Write log lines to the console (default true).</summary>
        public static bool EchoToConsole = true;
        /// <summary>Raised once per frame after the Update messages (for other stand-ins, e.g. tweens).</summary>
        public static event Action Updating;
        /// <summary>Raised at the end of Reset (for other stand-ins that keep static state).</summary>
        public static event Action Resetting;

        public static void PressKey(KeyCode k) => Input.Press(k);

        /// <summary>
        /// Nothing runs on its own in this stub: Start, FixedUpdate, Update, LateUpdate,
        /// coroutines, invokes and delayed destroys advance only when the host calls Frame (or
        /// RunFrames, RunUntil or RunFor), whereas in Unity the engine's own player loop drives
        /// them every frame.
        /// </summary>
        public static void Frame()
        {
            if (s_InFrame) { Debug.LogWarning("Engine.Frame called from inside a frame; ignored"); return; }
            s_InFrame = true;
            try
            {
                Time.Advance();
                Input.NextFrame();
                var bs = Behaviours();
                foreach (var b in bs)
                    if (!b.m_Started && b.m_Awoken && b.isActiveAndEnabled) { b.m_Started = true; Send(b, "Start"); }
                Time.RunFixedSteps(() => { foreach (var b in bs) if (Running(b)) Send(b, "FixedUpdate"); });
                foreach (var b in bs) if (Running(b)) Send(b, "Update");
                try { Updating?.Invoke(); } catch (Exception e) { ReportException(e); }
                RunInvokes();
                RunCoroutines(false);
                foreach (var b in bs) if (Running(b)) Send(b, "LateUpdate");
                RunCoroutines(true);
                RunDestroys();
                if (s_PendingScene != null) { var n = s_PendingScene; s_PendingScene = null; LoadSceneNow(n); }
                lock (Gate) { s_Objects.RemoveAll(o => o.m_Destroyed); s_Behaviours.RemoveAll(o => o.m_Destroyed); }
            }
            finally { s_InFrame = false; }
        }
        static bool Running(MonoBehaviour b) => b.m_Started && b.isActiveAndEnabled;

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) { Frame(); Thread.Sleep(10); } }
        public static bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds >= seconds) return done();
                Frame(); Thread.Sleep(10);
            }
            return true;
        }
        public static void RunFor(float seconds) { var sw = Stopwatch.StartNew(); while (sw.Elapsed.TotalSeconds < seconds) { Frame(); Thread.Sleep(10); } }

        /// <summary>Calls message(args) on every MonoBehaviour of an active object (e.g. OnApplicationPause(true)).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Behaviours()) if (Object.Alive(b) && b.m_GameObject.activeInHierarchy) Send(b, message, args ?? new object[0]);
        }

        /// <summary>
        /// Fills the component's null serialized references of engine types (public or [SerializeField] fields), as a loaded
        /// scene would: a GameObject/Transform/engine component gets a new blank root object named after the field (with that
        /// component added), Sprite/Texture/TextAsset/AudioClip/Material/Font a blank asset, engine-typed arrays and lists an
        /// empty one, UnityEvents a new event. Fields of game types and non-null fields are left alone.
        /// </summary>
        public static void FillBlankReferences(Component target)
        {
            if (!Object.Alive(target)) return;
            for (var t = target.GetType(); t != null && t.Assembly != s_EngineAsm; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (f.GetValue(target) != null) continue;
                    var ft = f.FieldType; object v = null;
                    if (typeof(UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) v = Activator.CreateInstance(ft, true);
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && IsEngineObject(ft.GetElementType())) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsEngineObject(ft.GetGenericArguments()[0])) v = Activator.CreateInstance(ft);
                    else if (IsEngineObject(ft)) v = Blank(ft, f.Name);
                    if (v != null) f.SetValue(target, v);
                }
        }
        static bool IsEngineObject(Type t) => typeof(Object).IsAssignableFrom(t) && t.Assembly == s_EngineAsm;
        static object Blank(Type t, string name)
        {
            if (t == typeof(GameObject)) return new GameObject(name);
            if (typeof(Transform).IsAssignableFrom(t)) return new GameObject(name).transform;
            if (typeof(Component).IsAssignableFrom(t)) return t.IsAbstract ? null : new GameObject(name).AddComponent(t);
            if (t == typeof(Sprite)) return Sprite.Blank(name);
            if (t == typeof(Texture2D) || t == typeof(Texture)) return new Texture2D(4, 4) { name = name };
            if (t == typeof(TextAsset)) return new TextAsset("", name);
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            if (t == typeof(Material)) return new Material((Shader)null) { name = name };
            if (t == typeof(Font)) return new Font(name);
            return null;
        }

        /// <summary>
        /// Destroys every object (DontDestroyOnLoad ones too, with OnDisable/OnDestroy), drops pending invokes, coroutines,
        /// destroys and scene loads, pressed keys, the Quit flag, exceptions, loaded scenes and asset bundles; resets Time and
        /// the device settings (platform, language, screen, memory...). Keeps persistentDataPath and SceneLoader.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in AllObjects()) if (go.m_Transform.m_Parent == null) DestroyNow(go);
            lock (Gate)
            {
                foreach (var go in s_Objects) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
                s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            }
            lock (Exceptions) Exceptions.Clear();
            s_PendingScene = null; QuitRequested = false; LoadedScenes.Clear();
            SceneManagement.SceneManager.s_Active = "";
            Input.ResetState(); Time.ResetState(); Application.ResetState();
            AssetBundle.UnloadAllAssetBundles(false);
            GUIUtility.systemCopyBuffer = "";
            try { Resetting?.Invoke(); } catch (Exception e) { ReportException(e); }
        }

        // ---- registry ----
        internal static void Register(GameObject go) { lock (Gate) s_Objects.Add(go); }
        internal static GameObject[] AllObjects() { lock (Gate) return s_Objects.FindAll(o => !o.m_Destroyed).ToArray(); }
        static MonoBehaviour[] Behaviours() { lock (Gate) return s_Behaviours.FindAll(o => !o.m_Destroyed).ToArray(); }
        internal static GameObject[] Roots() => Array.FindAll(AllObjects(), o => o.m_Transform.m_Parent == null);

        // ---- messages ----
        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out var m)) return m;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
                s_Methods[key] = m;
                return m;
            }
        }
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = FindMethod(b.GetType(), message, args.Length);
            if (m != null) Call(b, m, args);
        }
        static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ReportException(e.InnerException ?? e); }
            catch (ArgumentException e) { ReportException(e); }
            return null;
        }
        internal static void ReportException(Exception e)
        {
            lock (Exceptions) Exceptions.Add(e);
            Debug.LogException(e);
        }
        internal static void RaiseLog(LogType type, string text) { try { Log?.Invoke(type, text); } catch { } }

        // ---- activation ----
        internal static void Activate(GameObject go)
        {
            foreach (var c in go.Comps())
            {
                if (!go.activeInHierarchy) return;
                if (!(c is MonoBehaviour b) || b.m_Destroyed) continue;
                if (!b.m_Awoken) { b.m_Awoken = true; Send(b, "Awake"); }
                if (b.enabled && !b.m_EnableSent && !b.m_Destroyed && go.activeInHierarchy) { b.m_EnableSent = true; Send(b, "OnEnable"); }
            }
            foreach (var t in go.m_Transform.Children()) if (t.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(t.m_GameObject);
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.Comps())
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b, x => true);
                    if (b.m_EnableSent) { b.m_EnableSent = false; Send(b, "OnDisable"); }
                }
            foreach (var t in go.m_Transform.Children()) Deactivate(t.m_GameObject);
        }
        internal static void EnabledChanged(Behaviour bh)
        {
            if (!(bh is MonoBehaviour b) || b.m_Destroyed || b.m_GameObject == null) return;
            if (b.enabled) { if (b.m_Awoken && !b.m_EnableSent && b.m_GameObject.activeInHierarchy) { b.m_EnableSent = true; Send(b, "OnEnable"); } }
            else if (b.m_EnableSent) { b.m_EnableSent = false; Send(b, "OnDisable"); }
        }
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (typeof(Transform).IsAssignableFrom(type)) return go.m_Transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("AddComponent asking for invalid type " + type); return null; }
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            c.m_GameObject = go;
            lock (Gate) { go.m_Components.Add(c); if (c is MonoBehaviour mb0) s_Behaviours.Add(mb0); }
            if (c is MonoBehaviour mb && go.activeInHierarchy)
            {
                mb.m_Awoken = true; Send(mb, "Awake");
                if (mb.enabled && !mb.m_EnableSent && !mb.m_Destroyed && go.activeInHierarchy) { mb.m_EnableSent = true; Send(mb, "OnEnable"); }
            }
            return c;
        }
        internal static void Reparent(Transform t, Transform p, bool worldStays, int index)
        {
            if (t.m_Destroyed) return;
            if (p != null && p.m_Destroyed) p = null;
            if (p != null && p.IsChildOf(t)) { Debug.LogError("Cannot set the parent of " + t.name + " to its own child"); return; }
            if (t.m_Parent == p) return;
            var go = t.m_GameObject; bool was = go.activeInHierarchy;
            Vector3 wp = t.position, ws = t.lossyScale; Quaternion wr = t.rotation;
            lock (Gate) { t.m_Parent?.m_Children.Remove(t); t.m_Parent = p; p?.m_Children.Add(t); }
            if (worldStays) PlaceWorld(t, wp, wr, ws);
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) Activate(go); else Deactivate(go); }
        }
        static void PlaceWorld(Transform t, Vector3 wp, Quaternion wr, Vector3 ws)
        {
            t.position = wp; t.rotation = wr;
            var ps = t.m_Parent != null ? t.m_Parent.lossyScale : Vector3.one;
            t.localScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
        }
        internal static void DimensionsChanged(RectTransform rt)
        {
            if (rt.m_GameObject == null) return;
            foreach (var c in rt.m_GameObject.Comps())
                if (c is UIBehaviour ub && ub.isActiveAndEnabled)
                    try { ub.DimensionsChanged(); } catch (Exception e) { ReportException(e); }
        }

        // ---- destroy / don't destroy ----
        internal static void MarkDontDestroy(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (!Object.Alive(go)) return;
            if (go.m_Transform.m_Parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.m_DontDestroy = true;
        }
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!Object.Alive(obj)) return;
            lock (Gate) s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, t)));
        }
        static void RunDestroys()
        {
            KeyValuePair<Object, float>[] due;
            lock (Gate) { due = s_Destroys.FindAll(d => d.Value <= Time.time).ToArray(); s_Destroys.RemoveAll(d => d.Value <= Time.time); }
            foreach (var d in due) DestroyNow(d.Key);
        }
        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                var all = new List<GameObject>();
                void Walk(GameObject g) { all.Add(g); foreach (var c in g.m_Transform.Children()) Walk(c.m_GameObject); }
                Walk(go);
                foreach (var g in all)
                    foreach (var c in g.Comps())
                        if (c is MonoBehaviour b) { StopCoroutines(b, x => true); if (b.m_Awoken && !b.m_Destroyed) Send(b, "OnDestroy"); }
                lock (Gate)
                {
                    foreach (var g in all) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
                    go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
                if (comp is MonoBehaviour b)
                {
                    StopCoroutines(b, x => true);
                    if (b.m_EnableSent) { b.m_EnableSent = false; Send(b, "OnDisable"); }
                    if (b.m_Awoken) Send(b, "OnDestroy");
                }
                lock (Gate) { comp.m_Destroyed = true; comp.m_GameObject?.m_Components.Remove(comp); }
            }
            else if (obj is AssetBundle ab) ab.Unload(false);
            else obj.m_Destroyed = true;
        }

        // ---- scenes ----
        internal static void RequestLoad(string name)
        {
            if (s_InFrame) s_PendingScene = name; else LoadSceneNow(name);
        }
        static void LoadSceneNow(string name)
        {
            foreach (var go in Roots()) if (!go.m_DontDestroy) DestroyNow(go);
            SceneManagement.SceneManager.s_Active = name;
            LoadedScenes.Add(name);
            Debug.Log("SceneManager: loaded scene " + name);
            try { SceneLoader?.Invoke(name); } catch (Exception e) { ReportException(e); }
            SceneManagement.SceneManager.RaiseLoaded();
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!Object.Alive(b) || !b.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.Alive(b) ? b.name : "null") + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = b, m_Root = routine, m_Method = method };
            c.m_Stack.Push(routine);
            lock (Gate) s_Coroutines.Add(c);
            Resume(c);
            return c;
        }
        internal static Coroutine StartCoroutineByName(MonoBehaviour b, string name, object value)
        {
            var m = FindMethod(b.GetType(), name, value == null ? 0 : 1) ?? FindMethod(b.GetType(), name, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            var e = Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : new object[0]) as IEnumerator;
            return e == null ? null : StartCoroutine(b, e, name);
        }
        internal static void StopCoroutines(MonoBehaviour b, Func<Coroutine, bool> pred)
        {
            lock (Gate) foreach (var c in s_Coroutines) if (c.m_Owner == (object)b && pred(c)) c.m_Done = true;
        }
        static void Resume(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
                var top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { c.m_Done = true; ReportException(e); return; }
                if (c.m_Done) return;
                if (!moved) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator e2 && !(y is CustomYieldInstruction)) { c.m_Stack.Push(e2); continue; }
                c.m_Wait = y; c.m_MinFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                if (y is WaitForSeconds w) c.m_Until = Time.time + w.m_Seconds;
                return;
            }
        }
        static bool IsReady(Coroutine c)
        {
            if (Time.frameCount < c.m_MinFrame) return false;
            switch (c.m_Wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= c.m_Until;
                case CustomYieldInstruction cy:
                    try { return !cy.keepWaiting; } catch (Exception e) { c.m_Done = true; ReportException(e); return false; }
                case AsyncOperation op: return op.isDone;
                case Coroutine o: return o.m_Done;
                default: return true;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            Coroutine[] all;
            lock (Gate) all = s_Coroutines.ToArray();
            foreach (var c in all)
            {
                if (c.m_Done) continue;
                if (!Object.Alive(c.m_Owner) || !c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
                if ((c.m_Wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (IsReady(c)) Resume(c);
            }
            lock (Gate) s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- invoke ----
        sealed class InvokeEntry { public MonoBehaviour b; public string name; public float due, repeat; public bool dead; }
        internal static void AddInvoke(MonoBehaviour b, string name, float time, float repeat)
        {
            lock (Gate) s_Invokes.Add(new InvokeEntry { b = b, name = name, due = Time.time + time, repeat = repeat });
        }
        internal static bool IsInvoking(MonoBehaviour b, string name)
        {
            lock (Gate) return s_Invokes.Exists(e => !e.dead && ReferenceEquals(e.b, b) && e.name == name);
        }
        static void RunInvokes()
        {
            InvokeEntry[] all;
            lock (Gate) all = s_Invokes.ToArray();
            foreach (var e in all)
            {
                if (e.dead) continue;
                if (!Object.Alive(e.b)) { e.dead = true; continue; }
                if (Time.time < e.due) continue;
                if (e.repeat > 0) e.due += e.repeat; else e.dead = true;
                var m = FindMethod(e.b.GetType(), e.name, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.b.GetType().Name + "." + e.name + " couldn't be called.");
                else Call(e.b, m, new object[0]);
            }
            lock (Gate) s_Invokes.RemoveAll(x => x.dead);
        }

        // ---- Instantiate ----
        sealed class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => ReferenceEquals(a, b);
            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (parent != null && parent.m_Destroyed) parent = null;
            var srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcGo == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(new RefEq());
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject Build(GameObject s)
            {
                var d = new GameObject(s.name, true) { tag = s.tag, layer = s.layer };
                d.m_ActiveSelf = s.m_ActiveSelf;
                map[s] = d; map[s.m_Transform] = d.m_Transform;
                pairs.Add(new KeyValuePair<Component, Component>(s.m_Transform, d.m_Transform));
                foreach (var c in s.Comps())
                {
                    if (c is Transform || c.m_Destroyed) continue;
                    Component n;
                    try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
                    catch (TargetInvocationException e) { throw e.InnerException ?? e; }
                    n.m_GameObject = d;
                    lock (Gate) { d.m_Components.Add(n); if (n is MonoBehaviour mb) s_Behaviours.Add(mb); }
                    map[c] = n; pairs.Add(new KeyValuePair<Component, Component>(c, n));
                }
                foreach (var ch in s.m_Transform.Children())
                {
                    var dc = Build(ch.m_GameObject);
                    lock (Gate) { dc.m_Transform.m_Parent = d.m_Transform; d.m_Transform.m_Children.Add(dc.m_Transform); }
                }
                return d;
            }
            // keep the root inactive while it is being built, so no message fires before the copy is complete
            var root = Build(srcGo);
            bool rootActive = root.m_ActiveSelf; root.m_ActiveSelf = false;
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map, 0);
            foreach (var p in pairs) p.Value.AfterClone();
            var rt = root.m_Transform; var st = srcGo.m_Transform;
            if (parent != null) lock (Gate) { rt.m_Parent = parent; parent.m_Children.Add(rt); }
            if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot ?? Quaternion.identity; }
            else if (parent == null || worldStays) PlaceWorld(rt, st.position, st.rotation, st.lossyScale);
            root.name = srcGo.name + "(Clone)";
            root.m_ActiveSelf = rootActive;
            if (root.activeInHierarchy) Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static readonly Assembly s_EngineAsm = typeof(Object).Assembly;
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_EngineAsm;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !IsSerializable(f.FieldType))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }
        static bool IsSerializable(Type ft)
        {
            if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(ft) || typeof(UnityEventBase).IsAssignableFrom(ft)) return true;
            if (ft.IsArray) { var e = ft.GetElementType(); return ft.GetArrayRank() == 1 && !e.IsArray && IsSerializable(e); }
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { var e = ft.GetGenericArguments()[0]; return !e.IsArray && IsSerializable(e); }
            if (ft.Assembly == s_EngineAsm) return ft.IsValueType;
            if (ft.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface || ft.IsAbstract) return false;
            return ft.IsDefined(typeof(SerializableAttribute), false);
        }
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string) return v;
            if (v is Delegate d) return RemapDelegate(d, map);
            if (v is UnityEventBase ev) return ev.CloneWith(x => RemapDelegate(x, map));
            if (v is Array a)
            {
                var n = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(vt);
                foreach (var x in (IList)v) n.Add(CopyValue(x, map, depth));
                return n;
            }
            if (vt.Assembly == s_EngineAsm && vt.IsValueType) return v;
            if (depth < 7 && vt.Assembly != typeof(object).Assembly && vt.Assembly != s_EngineAsm && vt.IsDefined(typeof(SerializableAttribute), false))
            {
                object n;
                try { n = Activator.CreateInstance(vt, true); } catch { n = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(vt); }
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
        static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            if (d == null) return null;
            Delegate r = null;
            foreach (var x in d.GetInvocationList())
            {
                var y = x;
                if (x.Target is Object o && map.TryGetValue(o, out var nt)) y = Delegate.CreateDelegate(x.GetType(), nt, x.Method);
                r = Delegate.Combine(r, y);
            }
            return r;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner; internal IEnumerator m_Root; internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait; internal int m_MinFrame; internal float m_Until; internal volatile bool m_Done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    /// <summary>
    /// Only isDone exists in this stub; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and the completed event, none of which are provided here.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        volatile bool m_Done;
        public bool isDone => m_Done;
        internal void Finish() { m_Done = true; }
    }
}
