// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines, yield instructions and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Host.Pick(GetType(), methodName, null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var c = StartCoroutine((IEnumerator)m.Invoke(this, Host.Args(m, null)));
            if (c != null) c.method = methodName;
            return c;
        }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines.ToArray()) if (c.method == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Inv { mb = this, name = methodName, due = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Inv { mb = this, name = methodName, due = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.mb == (object)this && i.name == methodName); }
        public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.mb == (object)this && i.name == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal string method;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Coroutine waiter;
        object wait;
        int waitFrame;
        bool waitInEof;
        float waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(bool eof)
        {
            if (done) return false;
            if (wait is WaitForEndOfFrame) return eof && (Time.frameCount > waitFrame || !waitInEof);
            if (eof || Time.frameCount <= waitFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= waitUntil;
            if (wait is AsyncOperation a) return a.isDone;
            if (wait is WWW w) return w.isDone;
            if (wait is Coroutine c) return c.done;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        if (waiter != null && waiter.wait == this && Time.frameCount > waiter.waitFrame) waiter.Step();
                        return;
                    }
                    continue;
                }
                var y = e.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y;
                if (y is Coroutine c) c.waiter = this;
                waitFrame = Time.frameCount;
                waitInEof = Host.inEof;
                if (y is WaitForSeconds s) waitUntil = Time.time + s.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone is fixed at true in this stub, so a yielded AsyncOperation resumes the coroutine
        /// on the next frame; in Unity it stays false until the operation has finished.
        /// </summary>
        public bool isDone { get { return true; } }
    }

    /// <summary>
    /// No network: every request completes at once with empty text and no error.
    /// </summary>
    public class WWW
    {
        public WWW(string url) { }
        public bool isDone { get { return true; } }
        public string text { get { return ""; } }
    }
}
