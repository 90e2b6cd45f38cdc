/*
 * Keeps one scene-placed instance per type T: the first to wake registers itself, and a second
 * throws from Awake. Instance throws instead of creating one when none is registered, so callers
 * can check Exists first. OnDestroy clears the slot only for the registered instance.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static SingletonMonoBehaviour<T> instance;

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Debug.Log(string.Format("SingletonMonoBehaviour: Attempted to create multiple {0} on object: {1}", GetType().ToString(), name));
            throw new System.Exception();
        }
    }

    protected virtual void OnDestroy ()
	{
		if( instance == this )
		{
    		instance = null;
		}
	}

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                throw new System.Exception();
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
