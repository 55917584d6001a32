using UnityEngine;

namespace belviren
{
    /// <summary>
    /// A component with one instance: the one in the scene, else one made on a new GameObject.
    /// </summary>
    public class SingletonObject<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            instance = this as T;
        }
    }
}
