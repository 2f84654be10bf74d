using UnityEngine;

/// <summary>
/// Base of the framework singletons. Instance returns the live instance, else the one found in the
/// scene, else a new object named after T that is kept across scenes. A destroyed instance counts
/// as none.
/// </summary>
public class Singleton<T> : DefineClass where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();

                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    instance = obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                }
            }
            return instance;
        }
    }
}
