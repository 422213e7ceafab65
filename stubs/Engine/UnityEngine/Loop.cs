// Stand-in for Unity's player loop: frames, Time, coroutines and yield instructions, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static event Action OnReset;

        public static IEnumerable<GameObject> Roots => GameObject.all.Where(g => !g.destroyed && g.transform.parent == null).ToArray();

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            RunStarts();
            foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Messages.Call(mb, "Update");
            AsyncOperation.Poll();
            Tick(false);
            foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Messages.Call(mb, "LateUpdate");
            Renderer.UpdateVisibility();
            Tick(true);
            // Destroys requested during the frame run only here, after the end-of-frame
            // coroutines, while Unity carries them out before rendering.
            FlushDestroys();
            Input.EndFrame();
        }

        static void Tick(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.Ready(endOfFrame)) co.Advance();
        }

        internal static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var mb = startQueue[0];
                startQueue.RemoveAt(0);
                mb.startQueued = false;
                if (mb.destroyed || mb.started || !mb.isActiveAndEnabled || !mb.go.Live) continue;
                mb.started = true;
                var r = Messages.Call(mb, "Start");
                if (r is IEnumerator e && mb.go.Live) mb.StartCoroutine(e);
            }
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                var o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (o) o.DestroyNow();
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var g in GameObject.all.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
        }

        internal static List<(GameObject, bool)> ActiveStates(GameObject root)
        {
            var list = new List<(GameObject, bool)>();
            void Walk(Transform t) { list.Add((t.gameObject, t.gameObject.Live)); foreach (var c in t.children) Walk(c); }
            Walk(root.transform);
            return list;
        }
        internal static void ApplyActivation(List<(GameObject go, bool was)> before)
        {
            foreach (var (g, was) in before)
            {
                if (g.destroyed) continue;
                bool now = g.Live;
                if (now == was) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed || g.Live != now) continue;
                    if (now) Activate(c); else Deactivate(c);
                }
            }
        }

        internal static void Activate(Component c)
        {
            c.OnActiveChanged(true);
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
                if (b.destroyed || !b.go.Live) return;
            }
            if (b.en) Enable(b);
        }
        internal static void Enable(Behaviour b)
        {
            Messages.Call(b, "OnEnable");
            if (b is MonoBehaviour mb && !mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
        }
        internal static void Disable(Behaviour b) => Messages.Call(b, "OnDisable");
        internal static void Deactivate(Component c)
        {
            c.OnActiveChanged(false);
            if (c is Behaviour b && b.awoken && b.en) Disable(b);
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
        }
        internal static void Teardown(Component c, bool wasLive)
        {
            if (c.destroyed) return;
            if (wasLive) Deactivate(c);
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void SendToAll(string message)
        {
            foreach (var mb in Behaviours())
                if (mb.isActiveAndEnabled) Messages.Send(mb, message, null);
        }

        public static void Reset()
        {
            foreach (var g in GameObject.all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            GameObject.all.Clear();
            pendingDestroys.Clear(); coroutines.Clear(); startQueue.Clear(); AsyncOperation.live.Clear(); AssetBundle.loaded.Clear();
            Time.Reset(); Input.Reset(); Debug.Exceptions.Clear();
            Application.Reset(); PlayerPrefs.Reload();
            OnReset?.Invoke();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; unscaledTime += dt;
            // deltaTime is dt times timeScale with no cap, while Unity clamps it to
            // Time.maximumDeltaTime.
            deltaTime = dt * timeScale; time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; frameCount = 0; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public class AsyncOperation : YieldInstruction
    {
        internal static readonly List<AsyncOperation> live = new List<AsyncOperation>();
        internal Func<bool> doneCheck = () => true;
        public AsyncOperation() { live.Add(this); }
        internal static void Poll() { foreach (var a in live.ToArray()) if (a.isDone) live.Remove(a); }
        public bool isDone => doneCheck();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        int frame;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready(bool endOfFrame)
        {
            if (owner.destroyed || !owner.go.Live) { Stop(); return false; }
            switch (waiting)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= until && Time.frameCount > frame;
                case Coroutine c: return !endOfFrame && c.done;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                default: return !endOfFrame && Time.frameCount > frame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    Stop();
                    foreach (var wt in EngineLoop.coroutines.ToArray()) if (wt.waiting == this && !wt.done && wt.owner.go.Live) wt.Advance();
                    return;
                }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                waiting = cur;
                frame = Time.frameCount;
                if (cur is WaitForSeconds w) until = Time.time + w.seconds;
                if (cur is Coroutine c && c.done) continue;
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            EngineLoop.coroutines.Remove(this);
        }
    }
}
