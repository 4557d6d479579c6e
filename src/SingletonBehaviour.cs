using UnityEngine;

/// <summary>
/// A component of which one lives for the whole run, made on first use.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                var gameObject = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(gameObject);
                instance = gameObject.AddComponent<T>();
            }
            return instance;
        }
    }
}
