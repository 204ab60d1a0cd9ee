// Stands in for Unity's engine API: MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float t;
        public WaitForSeconds(float seconds) { t = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mb;
        internal IEnumerator it;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done, stopped;
    }

    /// A scene load in progress; progress climbs toward 0.9, then 1 with isDone once switched.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, on;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCo(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo m = PlayerLoop.Method(GetType(), methodName);
            return m == null ? null : StartCoroutine(PlayerLoop.Invoke(this, m, null, false) as IEnumerator);
        }
        /// <summary>
        /// Takes only the enumerator here; Unity's StopCoroutine also accepts a Coroutine or a
        /// method name.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCos(this, routine); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }
    }
}
