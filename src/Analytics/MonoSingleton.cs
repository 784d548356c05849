/*
 * Lazily supplies one instance of T. Instance reuses the cached component, or else finds one in
 * the scene, or else creates a persistent GameObject named after T with T added. After OnDestroy
 * runs, Instance returns null.
 */
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;
        private static bool s_IsDestroyed;

        public static T Instance
        {
            get
            {
                // This class never sets s_IsDestroyed back to false.
                if (s_IsDestroyed) return null;

                // Casting to Object uses Unity's == overload, so a destroyed but still referenced
                // component counts as null.
                if ((Object)s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(T)) as T;

                    if ((Object)s_Instance == null)
                    {
                        GameObject singletonObject = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(singletonObject);
                        s_Instance = singletonObject.AddComponent(typeof(T)) as T;
                    }
                }

                return s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            if ((Object)s_Instance) Destroy(s_Instance);

            s_Instance = null;
            s_IsDestroyed = true;
        }
    }
}
