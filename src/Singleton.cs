using UnityEngine;

/// <summary>
/// Gives the one T of the game. It is found in the scene, or made on its own GameObject, the first
/// time it is asked for, and kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // While T's own Awake asks for it, the T being added is already found here.
                _instance = FindObjectOfType<T>();
            }
            if (_instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}
