// Stand-in for Unity's yield instructions and Coroutine (UnityEngine), written for this project: the Engine frame loop runs them.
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
    public class AsyncOperation : YieldInstruction { }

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
