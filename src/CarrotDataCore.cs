/*
 * Singleton registry of databases, which add and remove themselves, looked up by key. Record
 * queries are forwarded to the first database whose key matches.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Carrot/Database/Carrot Data Core")]
public class CarrotDataCore : SingletonMonoBehaviour<CarrotDataCore>
{
    List<ICarrotDatabase> DataCore = new List<ICarrotDatabase>();

    public void Add(ICarrotDatabase database)
    {
        DataCore.Add(database);
    }

    public void Remove(ICarrotDatabase database)
    {
        DataCore.Remove(database);
    }

    public T Find<T>(string key)
    {
        // Both key and type must match, and the first match in registration order wins. When
        // nothing matches, the result is null and a warning is logged.
        T result = (T)(object)DataCore.Find((ICarrotDatabase database) => database.Key == key && database is T);

        if (result == null)
        {
            UnityEngine.Debug.LogWarning("CarrotDataCore: Could not find database " + key + ".");
        }

        return result;
    }

    public ICarrotDatabase Find(string key)
    {
        return Find<ICarrotDatabase>(key);
    }

    public List<ICarrotDatabaseElement> FindRecords(string databaseKey, string recordKey)
    {
        // Unlike Find, matching here is by key only, and a missing database yields an empty list
        // rather than null or a warning.
        ICarrotDatabase database = DataCore.Find((ICarrotDatabase query) => query.Key == databaseKey);
        if (database == null)
        {
            return new List<ICarrotDatabaseElement>();
        }
        else
        {
            return database.Find(recordKey);
        }
    }

    public List<ICarrotDatabaseElement> FindRecords(string databaseKey, string recordKey, string secondaryKey)
    {
        ICarrotDatabase database = DataCore.Find((ICarrotDatabase query) => query.Key == databaseKey);
        if (database == null)
        {
            return new List<ICarrotDatabaseElement>();
        }
        else
        {
            return database.Find(recordKey, secondaryKey);
        }
    }
}
