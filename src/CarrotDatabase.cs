using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract class that handles registering to the data core and providing a template functions
/// such as Find(key) which are used for asking the database for the record it stores.
/// Some data base systems are in script rather than in resources. In this case the inherited class
/// can store data in the database and provide additional functions which can query strongly typed data.
/// </summary>
public abstract class CarrotDatabase : MonoBehaviour, ICarrotDatabaseElement, ICarrotDatabase
{
    /// <summary>
    /// A database is also an element, so databases can be listed as records of other databases.
    /// </summary>
    public abstract string Key { get; }
    public abstract List<ICarrotDatabaseElement> Query(string queryName);

    // Abstracted so derived databases can query based on arguments they support
    public abstract List<ICarrotDatabaseElement> Find(string key, string secondaryKey);

    /// <summary>
    /// A lookup with only a key passes an empty secondary key.
    /// </summary>
    public virtual List<ICarrotDatabaseElement> Find(string key)
    {
        return Find(key, string.Empty);
    }

    private bool AppQuit = false;

    /// <summary>
    /// Registration happens in Start, so CarrotDataCore must exist by then or the database is never
    /// registered.
    /// </summary>
    private void Start()
    {
        if (SingletonMonoBehaviour<CarrotDataCore>.Exists)
        {
            SingletonMonoBehaviour<CarrotDataCore>.Instance.Add(this);
        }
        else
        {
            UnityEngine.Debug.LogWarning("CarrotDatabase: Cannot find CarrotDataCore to add " + Key + ".");
        }
    }

    /// <summary>
    /// On quit, object destruction order is undefined and the core may already be gone, so
    /// unregistering is skipped.
    /// </summary>
    private void OnApplicationQuit()
    {
        AppQuit = true;
    }

    private void OnDestroy()
    {
        if (!AppQuit)
        {
            if (SingletonMonoBehaviour<CarrotDataCore>.Exists)
            {
                SingletonMonoBehaviour<CarrotDataCore>.Instance.Remove(this);
            }
            else
            {
                UnityEngine.Debug.LogWarning("CarrotDatabase: Cannot find CarrotDataCore to remove " + Key + ".");
            }
        }
    }
}
