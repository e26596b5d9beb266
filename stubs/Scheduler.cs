// Stand-in for Unity's player loop (internal): live objects, magic methods (Awake, Start, Update, OnApplicationPause), coroutines, Invoke, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace UnityEngine
{
    internal static class Scheduler
    {
        private const double Epsilon = 1e-5;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static int frameCount;
        internal static int? pendingLoad;
        internal static bool backPending;
        internal static bool backDown;
        internal static Scene activeScene = new Scene(-1, "");

        private class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
        }

        internal static void Register(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) behaviours.Add(mb);
        }

        internal static void Unregister(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Remove(mb);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (ReferenceEquals(co.owner, mb)) Finish(co);
            }
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
        }

        // In the scene, not destroyed, and active in hierarchy.
        internal static bool IsLive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.go.activeInHierarchy && !mb.go.IsAsset;
        }

        internal static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (IsLive(mb)) yield return mb;
            }
        }

        // ---- magic methods ----

        private static MethodInfo FindMethod(Type type, string name, Type[] signature)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, signature, null);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        private static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static object CallMagic(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, Type.EmptyTypes);
            return m == null ? null : Call(mb, m, null);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            CallMagic(mb, "Awake");
        }

        // Awake of every not yet awoken behaviour of go and its active descendants, parents first.
        internal static void RunPendingAwakes(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy || go.IsAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.awoken && !mb.destroyed) Awake(mb);
            }
            foreach (Transform child in go.transformRef.children.ToArray())
            {
                RunPendingAwakes(child.gameObject);
            }
        }

        // After SetActive or SetParent: wake what became active, stop coroutines of what became inactive.
        internal static void HierarchyChanged(GameObject go)
        {
            if (go.activeInHierarchy) RunPendingAwakes(go);
            else DropInactiveCoroutines();
        }

        internal static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                MethodInfo m = FindMethod(mb.GetType(), "OnApplicationPause", new[] { typeof(bool) });
                if (m != null) Call(mb, m, new object[] { paused });
            }
        }

        // ---- coroutines ----

        internal static IEnumerator CallForCoroutine(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, Type.EmptyTypes);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Call(mb, m, null) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (!IsLive(mb))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = mb;
            co.methodName = methodName;
            co.routine = routine;
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine up to its next yield.
        private static void Step(Coroutine co)
        {
            bool moved;
            try
            {
                moved = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(co);
                return;
            }
            if (co.finished) return;
            if (!moved)
            {
                Finish(co);
                return;
            }
            co.waitFor = co.routine.Current;
            co.yieldFrame = frameCount;
            WaitForSeconds wait = co.waitFor as WaitForSeconds;
            if (wait != null) co.resumeAt = Time.timeD + wait.seconds;
        }

        private static void Finish(Coroutine co)
        {
            co.finished = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!ReferenceEquals(co.owner, mb)) continue;
                if (methodName != null && co.methodName != methodName) continue;
                Finish(co);
            }
        }

        private static void DropInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!IsLive(co.owner)) Finish(co);
            }
        }

        private static bool Ready(Coroutine co)
        {
            if (co.yieldFrame >= frameCount) return false;
            object w = co.waitFor;
            if (w is WaitForEndOfFrame) return false;
            if (w is WaitForSeconds) return Time.timeD + Epsilon >= co.resumeAt;
            WWW www = w as WWW;
            if (www != null)
            {
                if (!www.isDone) www.WaitDone(Runtime.FrameTime);
                return www.isDone;
            }
            // Any other yielded value, such as a Coroutine or an AsyncOperation, resumes on the
            // next frame here, as yield return null does; Unity instead waits until that nested
            // coroutine or operation has finished.
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished) continue;
                if (!IsLive(co.owner)) { Finish(co); continue; }
                if (Ready(co)) Step(co);
            }
        }

        private static void RunEndOfFrame()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished || !(co.waitFor is WaitForEndOfFrame)) continue;
                if (!IsLive(co.owner)) { Finish(co); continue; }
                Step(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float time)
        {
            Invocation i = new Invocation();
            i.owner = mb;
            i.methodName = methodName;
            i.due = Time.timeD + time;
            invokes.Add(i);
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.timeD + Epsilon) continue;
                invokes.Remove(i);
                if (i.owner.destroyed) continue;
                MethodInfo m = FindMethod(i.owner.GetType(), i.methodName, Type.EmptyTypes);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
                else Call(i.owner, m, null);
            }
        }

        // ---- frames and scenes ----

        internal static void Frame()
        {
            frameCount++;
            backDown = backPending;
            backPending = false;

            if (pendingLoad != null)
            {
                int index = pendingLoad.Value;
                pendingLoad = null;
                Load(index);
            }

            // realtime grows by exactly FrameTime each frame, so realtimeSinceStartup is simulated
            // time here, while Unity reports wall-clock time since startup.
            Time.realtime += Runtime.FrameTime;
            Time.delta = Runtime.FrameTime * Time.timeScale;
            Time.timeD += Time.delta;

            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour mb in current)
            {
                if (mb.started || !mb.awoken || !mb.enabled || !IsLive(mb)) continue;
                mb.started = true;
                IEnumerator routine = CallMagic(mb, "Start") as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine, null);
            }
            foreach (MonoBehaviour mb in current)
            {
                if (mb.started && mb.enabled && IsLive(mb)) CallMagic(mb, "Update");
            }
            RunCoroutines();
            RunInvokes();
            RunEndOfFrame();

            backDown = false;
        }

        internal static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transformRef.parentRef == null && !go.kept && !go.isAsset) Object.Destroy(go);
            }
            string[] names = Runtime.SceneNames;
            activeScene = new Scene(index, names != null && index >= 0 && index < names.Length ? names[index] : "");
            if (Runtime.SceneBuilder != null) Runtime.SceneBuilder(index);
        }

        internal static void Restart()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transformRef.parentRef == null && !go.isAsset) Object.Destroy(go);
            }
            coroutines.Clear();
            invokes.Clear();
            pendingLoad = null;
            backPending = false;
            backDown = false;
            frameCount = 0;
            activeScene = new Scene(-1, "");
            Time.Reset();
        }

        internal static void MakeAsset(GameObject go)
        {
            Transform p = go.transformRef.parentRef;
            if (p != null)
            {
                p.children.Remove(go.transformRef);
                go.transformRef.parentRef = null;
            }
            go.isAsset = true;
            DropInactiveCoroutines();
        }
    }
}
