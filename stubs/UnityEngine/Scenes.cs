// Stands in for Unity's engine API: UnityEngine.SceneManagement and UnityEngine.Events.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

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

        /// Switches at the end of the next frame.
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.LoadLater(sceneName, new AsyncOperation { progress = 0.9f });
        }

        public static Scene GetActiveScene() { return new Scene { name = PlayerLoop.ActiveScene }; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}
