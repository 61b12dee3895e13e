/*
 * Gives each subclass one shared instance: Instance() returns the cached one, else finds a scene
 * object of type T or creates a GameObject named after T. Awake adopts the first instance and
 * removes later duplicates; the static inited flag, separate for each T, keeps Init to one run.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static bool inited = false;

    private static T instance;

    public static T Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<T>();

            if (instance == null)
            {
                var singletonObject = new GameObject(typeof(T).ToString());
                instance = singletonObject.AddComponent<T>();
            }

            // Overrides of Init must call base.Init, or inited stays false and Awake can run Init
            // again.
            if (!inited)
            {
                (instance as MonoSingleton<T>).Init();
            }
        }

        return instance;
    }

    protected void Awake()
    {
        if (instance == null)
        {
            instance = this as T;

            if (!inited)
            {
                Init();
            }
        }
        else if (instance != this)
        {
            // Destroys only this component, not its GameObject. Instance() may already have found
            // this one before its Awake; it stays.
            Destroy(this);
        }
    }

    protected virtual void Init()
    {
        inited = true;
    }
}
