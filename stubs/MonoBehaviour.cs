// Stand-in for Unity's UnityEngine.MonoBehaviour, Coroutine and the yield instructions (WaitForSeconds, WaitForEndOfFrame).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void OnCloned()
        {
            awoken = false;
            started = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Scheduler.CallForCoroutine(this, methodName);
            if (routine == null) return null;
            return Scheduler.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Scheduler.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Scheduler.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal object waitFor;
        internal int yieldFrame;
        internal double resumeAt;
        internal bool finished;

        internal Coroutine() { }
    }
}
