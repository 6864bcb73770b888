using UnityEngine;

/// <summary>
/// The one T of the scene, reached as Singleton&lt;T&gt;.Instance or through the subclass's name
/// (GameTimer.Instance). The latest T to wake becomes Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Component
{
    public static T Instance { get; protected set; }

    /// <summary>
    /// Subclasses that need their own Awake override this and call base.Awake().
    /// </summary>
    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
