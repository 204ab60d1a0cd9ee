// Stands in for Unity's engine API: UnityEngine.SceneManagement and UnityEngine.Events.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// Scene switches go through PlayerLoop's registered scene builders.
    public static class SceneManager
    {
        /// Switches on a later frame; progress climbs toward 0.9, then isDone.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            PlayerLoop.LoadLater(sceneName, op);
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}
