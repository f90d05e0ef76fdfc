// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, Coroutine, WaitForSeconds, WaitForSecondsRealtime):
// coroutines and Invoke timers driven by Engine.RunFrame.
using System;
using System.Collections;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines and Invoke entries live in the engine's shared lists. StartCoroutine runs the
    /// routine at once up to its first yield. Each Step then waits at least until the next frame,
    /// and after that until the timer, operation or other coroutine it yielded is done. A finished
    /// coroutine resumes the one that waits on it. Stopping a coroutine removes it from the list,
    /// and cancelling an Invoke only marks its entry.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine is object && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines.ToArray())
                if (c.owner == this && c.routine == routine) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.ToArray())
                if (ReferenceEquals(c.owner, this)) c.Stop();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });

        public void CancelInvoke()
        {
            foreach (var e in Engine.invokes) if (ReferenceEquals(e.owner, this)) e.cancelled = true;
        }

        public void CancelInvoke(string methodName)
        {
            foreach (var e in Engine.invokes) if (ReferenceEquals(e.owner, this) && e.method == methodName) e.cancelled = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Waits in unscaled time; here that is the sum of the frame time steps (timeScale is always 1).</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    /// <summary>A running coroutine: advanced by Engine once per frame after Update, when what it waits for is ready.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool finished;
        Coroutine waiter;
        Func<bool> ready;
        int readyFrame;

        internal bool Ready() => Time.frameCount >= readyFrame && (ready == null || ready());

        internal void Stop()
        {
            finished = true;
            Engine.coroutines.Remove(this);
        }

        internal void Step()
        {
            while (true)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (finished) return;
                if (!more) { Finish(); return; }
                readyFrame = Time.frameCount + 1;
                ready = null;
                switch (routine.Current)
                {
                    case WaitForSeconds w: { float end = Time.time + w.seconds; ready = () => Time.time >= end; break; }
                    case WaitForSecondsRealtime w: { float end = Time.unscaledTime + w.seconds; ready = () => Time.unscaledTime >= end; break; }
                    case AsyncOperation op: ready = () => op.isDone; break;
                    case WWW www: ready = () => www.isDone; break;
                    case IEnumerator nested: WaitFor(owner.StartCoroutine(nested)); break;
                    case Coroutine other: WaitFor(other); break;
                }
                if (ready == null || readyFrame > Time.frameCount || !ready()) return;
            }
        }

        void WaitFor(Coroutine other)
        {
            if (other is null || other.finished) { readyFrame = 0; ready = () => true; return; }
            other.waiter = this;
            ready = () => other.finished;
        }

        void Finish()
        {
            finished = true;
            Engine.coroutines.Remove(this);
            if (waiter is object && !waiter.finished) waiter.Step();
        }
    }
}
