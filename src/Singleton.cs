/*
 * Generic lookup that finds the scene's component of type T on first use and caches it. When none
 * exists, it logs the type name and returns null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{

    protected static T instance;
    public static T GetInstance
    {
        get {
            if (Singleton<T>.instance == null)
            {
                Singleton<T>.instance = FindObjectOfType(typeof(T)) as T;
                if (Singleton<T>.instance == null)
                {
                    Debug.Log("Nothing" + typeof(T).ToString());
                    return null;
                }

            }


            return Singleton<T>.instance;
        }
    }
}
