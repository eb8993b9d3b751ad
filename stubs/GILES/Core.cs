// Stand-in for the GILES level-editor library: its delegates, Tool enum and MonoBehaviour singleton base.
using UnityEngine;

namespace GILES
{
    public delegate void Callback();

    public delegate void Callback<T>(T value);

    public enum Tool
    {
        Position,
        Scale
    }

    public class Logger
    {
    }

    public class pb_MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
                _instance = this as T;
        }
    }
}

namespace GILES.Utility
{
}
