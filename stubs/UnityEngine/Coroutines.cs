// Stand-in for the Unity engine's coroutines and yield instructions (null, WaitForSeconds, WaitForEndOfFrame,
// WaitUntil, WaitWhile, nested IEnumerator and Coroutine, AsyncOperation), stepped on the frame clock,
// and for MonoBehaviour.Invoke/InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Coroutine waitingOn;
        internal Func<bool> ready;
        internal bool atEndOfFrame;
        internal int resumeAfterFrame;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return predicate(); } }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;

        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    /// <summary>An operation the engine finishes on a later frame (loading a scene, an asset, a request).</summary>
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> completedHandlers;
        private readonly Action onFinish;

        public AsyncOperation() { }

        internal AsyncOperation(Action onFinish, bool finishNextFrame = true)
        {
            this.onFinish = onFinish;
            if (finishNextFrame) EngineLoop.pendingOperations.Add(this);
        }

        public bool isDone { get; private set; }

        /// <summary>
        /// Only 0 until the operation is done and 1 after it in this stub, whereas Unity's progress
        /// climbs through the values between, and a scene load held by allowSceneActivation stops
        /// at 0.9.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>
        /// Stored but never read in this stub, so it does not order operations as Unity's priority
        /// does.
        /// </summary>
        public int priority { get; set; }

        /// <summary>
        /// Ignored in this stub: the operation still finishes on the next frame when this is false,
        /// while Unity keeps a scene load unfinished until it is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else completedHandlers += value;
            }
            remove { completedHandlers -= value; }
        }

        internal virtual void OnFinish() { onFinish?.Invoke(); }

        internal void Finish()
        {
            if (isDone) return;
            OnFinish();
            isDone = true;
            completedHandlers?.Invoke(this);
        }
    }

    internal sealed class CoroutineScheduler
    {
        private readonly List<Coroutine> running = new List<Coroutine>();

        internal Coroutine Start(MonoBehaviour owner, IEnumerator routine, Coroutine parent)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            running.Add(c);
            Advance(c);
            return c;
        }

        internal void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in running.Where(c => c.owner == (object)owner && which(c)).ToList()) Finish(c);
        }

        internal void Clear() { running.Clear(); }

        private void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
        }

        internal void Resume(bool endOfFrame)
        {
            foreach (var c in running.ToList())
            {
                if (c.done || c.atEndOfFrame != endOfFrame) continue;
                if (c.waitingOn != null && !c.waitingOn.done) continue;
                if (Time.frameCount <= c.resumeAfterFrame) continue;
                if (c.ready != null && !Ready(c)) continue;
                Advance(c);
            }
        }

        private static bool Ready(Coroutine c)
        {
            try { return c.ready(); }
            catch (Exception e) { Debug.LogException(e); return true; }
        }

        // Runs the routine to its next yield and notes what it waits for.
        private void Advance(Coroutine c)
        {
            c.waitingOn = null;
            c.ready = null;
            c.atEndOfFrame = false;
            c.resumeAfterFrame = -1;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e, c.owner);
                more = false;
            }
            if (!more || c.done)
            {
                Finish(c);
                foreach (var waiter in running.Where(w => w.waitingOn == c && !w.done).ToList()) Advance(waiter);
                return;
            }
            object y = c.routine.Current;
            if (y == null)
            {
                c.resumeAfterFrame = Time.frameCount;
            }
            else if (y is WaitForSeconds)
            {
                float until = Time.time + ((WaitForSeconds)y).seconds;
                c.ready = () => Time.time >= until;
                c.resumeAfterFrame = Time.frameCount;
            }
            else if (y is WaitForEndOfFrame)
            {
                c.atEndOfFrame = true;
                if (Time.inFrame) c.resumeAfterFrame = Time.frameCount - 1;
                else c.resumeAfterFrame = Time.frameCount;
            }
            else if (y is WaitForFixedUpdate)
            {
                // This stub resumes the routine after the next frame's Update, as for a null
                // yield; Unity resumes it after the next fixed physics step instead.
                c.resumeAfterFrame = Time.frameCount;
            }
            else if (y is Coroutine)
            {
                c.waitingOn = (Coroutine)y;
                c.resumeAfterFrame = -1;
                if (c.waitingOn.done) Advance(c);
            }
            else if (y is AsyncOperation)
            {
                var op = (AsyncOperation)y;
                c.ready = () => op.isDone;
            }
            else if (y is IEnumerator)
            {
                // A nested routine runs as a coroutine of its own; this one goes on when it ends.
                Coroutine child = Start(c.owner, (IEnumerator)y, c);
                c.waitingOn = child;
                if (child.done) Advance(c);
            }
            else
            {
                c.resumeAfterFrame = Time.frameCount;
            }
        }
    }

    internal sealed class InvokeScheduler
    {
        private sealed class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
            internal float repeat;
        }

        private readonly List<Pending> pending = new List<Pending>();

        internal void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            pending.Add(new Pending { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal void Cancel(MonoBehaviour owner, string method)
        {
            pending.RemoveAll(p => p.owner == (object)owner && (method == null || p.method == method));
        }

        internal bool IsInvoking(MonoBehaviour owner, string method)
        {
            return pending.Any(p => p.owner == (object)owner && (method == null || p.method == method));
        }

        internal void Clear() { pending.Clear(); }

        internal void Run()
        {
            foreach (var p in pending.ToList())
            {
                if (p.due > Time.time || !pending.Contains(p)) continue;
                if (p.owner == null) { pending.Remove(p); continue; }
                if (p.repeat > 0f) p.due += p.repeat;
                else pending.Remove(p);
                if (p.owner.isActiveAndEnabled || p.repeat <= 0f) EngineLoop.CallMethod(p.owner, p.method, null);
            }
        }
    }
}
