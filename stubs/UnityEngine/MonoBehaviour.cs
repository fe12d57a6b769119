// Stand-in for UnityEngine.MonoBehaviour: Invoke timers in scaled time and coroutines; the host driver
// calls Awake, Start, FixedUpdate and Update by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal sealed class PendingInvoke
        {
            public string method;
            public double due;
            public float repeat_rate;
        }

        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<PendingInvoke> invokes = new List<PendingInvoke>();
        [NonSerialized] internal List<RunningCoroutine> coroutines = new List<RunningCoroutine>();

        internal sealed class RunningCoroutine
        {
            public IEnumerator routine;
            public int started_frame;
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new PendingInvoke { method = methodName, due = Engine.GameTime + time, repeat_rate = -1.0f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new PendingInvoke { method = methodName, due = Engine.GameTime + time, repeat_rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.method == methodName);
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Exists(i => i.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Runs to its first yield at once, as Unity does.
            if (Engine.Advance(this, routine))
                coroutines.Add(new RunningCoroutine { routine = routine, started_frame = Engine.Frame });
            // The returned Coroutine has no link to the routine, unlike Unity, where it can be
            // yielded on or passed to StopCoroutine.
            return new Coroutine();
        }
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }
}
