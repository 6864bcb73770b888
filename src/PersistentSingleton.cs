using UnityEngine;

/// <summary>
/// A Singleton whose object lives on through scene loads. A second copy, such as the one a later
/// scene brings, removes itself, so Instance stays the first. Being a Singleton&lt;T&gt;,
/// Singleton&lt;T&gt;.Instance and PersistentSingleton&lt;T&gt;.Instance are the same object.
/// </summary>
public class PersistentSingleton<T> : Singleton<T> where T : Component
{
    protected override void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
