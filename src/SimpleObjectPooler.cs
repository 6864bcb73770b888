using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of one prefab for reuse. A copy counts as free while it is inactive, so
/// whoever uses one deactivates it when done.
/// </summary>
public class SimpleObjectPooler : MonoBehaviour
{
    public GameObject pooledGameObject;
    public int poolSize = 10;

    private readonly List<GameObject> pool = new List<GameObject>();

    private void Awake()
    {
        for (int i = 0; i < poolSize; i++)
        {
            AddPooledGameObject();
        }
    }

    /// <summary>
    /// Returns an inactive copy; the caller places it and calls SetActive(true). When every copy is
    /// in use, another one is made.
    /// </summary>
    public GameObject GetPooledGameObject()
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].activeInHierarchy)
            {
                return pool[i];
            }
        }

        return AddPooledGameObject();
    }

    /// <summary>
    /// Copies are left unparented, so they stay where they were placed when the owner moves.
    /// </summary>
    private GameObject AddPooledGameObject()
    {
        GameObject go = Instantiate(pooledGameObject);
        go.SetActive(false);
        pool.Add(go);
        return go;
    }
}
