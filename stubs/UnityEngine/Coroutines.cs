// Stand-in for Unity's yield instructions and Coroutine (UnityEngine), written for this project: the Engine frame loop runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float engSeconds;
        public WaitForSeconds(float seconds) { engSeconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    // Yielded like a nested IEnumerator: it waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting { get { return Time.unscaledTime < until; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    // A running coroutine: a stack of enumerators (nested IEnumerators run inside their parent).
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour engOwner;
        internal string engMethod;
        internal IEnumerator engRoutine;
        internal Stack<IEnumerator> engStack = new Stack<IEnumerator>();
        internal int engNextFrame;
        internal double engWakeTime;
        internal Coroutine engWaitFor;
        internal bool engDone;

        internal void Stop() { engDone = true; engStack.Clear(); }
    }
}
