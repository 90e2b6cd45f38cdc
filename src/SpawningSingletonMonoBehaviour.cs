/*
 * Gives a lazily created singleton per type T. Instance returns the registered component, or, when
 * there is none, creates a GameObject carrying T and marks it to survive scene loads. Once the
 * application has begun quitting, Instance returns null instead of spawning a new object during
 * teardown.
 */
using System;
using UnityEngine;

public class SpawningSingletonMonoBehaviour<T> : MonoBehaviour where T : SpawningSingletonMonoBehaviour<T>
{
    /// <summary>
    /// These statics belong to each closed generic type, so every T has its own quit flag and
    /// instance.
    /// </summary>
    private static bool AppQuit = false;
    private static SpawningSingletonMonoBehaviour<T> instance = null;

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Debug.LogError("Cannot spawn multiple copies of " + typeof(T).ToString());
            throw new System.Exception();
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    protected virtual void OnApplicationQuit()
    {
        AppQuit = true;
    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                if (AppQuit)
                    return null;

                GameObject go = new GameObject("Core " + typeof(T).ToString(), typeof(T));
                // Adding T in the GameObject constructor runs its Awake, which has already
                // registered it, so this assignment sets the same component.
                instance = go.GetComponent<T>() as SpawningSingletonMonoBehaviour<T>;
                DontDestroyOnLoad(go);
            }

            return (T)instance;
        }
    }

    public static bool Exists
    {
        get
        {
            return (instance != null);
        }
    }
}
