// Stands in for UnityEngine.MonoBehaviour (coroutines, Invoke) and the yield instructions a coroutine waits on.
using System.Collections;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

        /// <summary>Starts the named coroutine method of this script; StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine co = StartCoroutine(Messages.Call(this, methodName) as IEnumerator);
            if (co != null) co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
        public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

        /// <summary>Calls the method by name after time seconds (scaled), also on inactive objects.</summary>
        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Invokes.Cancel(this, null); }
        public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
        public bool IsInvoking() { return Invokes.Pending(this, null); }
        public bool IsInvoking(string methodName) { return Invokes.Pending(this, methodName); }
    }

    public partial class YieldInstruction { }

    /// <summary>A running coroutine; a coroutine that yields it waits until it has finished.</summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;

        internal Coroutine() { }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A scene load in progress (SceneManager.LoadSceneAsync).</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }
        public int priority { get; set; }

        internal AsyncOperation() { allowSceneActivation = true; }
    }
}
