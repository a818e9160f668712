using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    private static T m_instance;

    /// <summary>
    /// The one instance, created on a new GameObject kept across scene loads when there is none.
    /// </summary>
    public static T GetInstance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<T>();
            }
            return m_instance;
        }
    }
}
