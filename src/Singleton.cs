using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            // A destroyed instance equals null, so a loaded scene finds its own object.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
    public virtual void Awake()
    {
        instance = this as T;
    }
}
