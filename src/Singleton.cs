using UnityEngine;

/// <summary>
/// The one T of the scene, made on an object of its own when there is none.
/// </summary>
public class Singleton<T> where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (Singleton<T>._instance == null)
            {
                Singleton<T>._instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return Singleton<T>._instance;
        }
    }
}
