using UnityEngine;

namespace Assets.scripts.common
{
    /// <summary>
    /// Lazy singleton for a component type; the first instance found or created persists across
    /// scene loads.
    /// </summary>
    public class GenericSingletonClass<T> : MonoBehaviour where T : Component
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    // Looks for a scene instance first, and only makes a new object named after T
                    // if none exists.
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        GameObject obj = new GameObject();
                        obj.name = typeof(T).Name;
                        instance = obj.AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// An instance created while another is registered destroys its whole GameObject, not just
        /// the component; one that Instance already registered before its Awake is kept.
        /// </summary>
        public virtual void Awake()
        {
            if (instance == null || instance == this)
            {
                instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else Destroy(gameObject);
        }
    }
}
