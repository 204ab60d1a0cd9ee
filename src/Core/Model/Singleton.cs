using UnityEngine;

namespace Core.Model
{
    /// <summary>
    /// Gives a MonoBehaviour a static Instance: the live one in the scene, looked up on first use.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
