/*
 * A database that is itself an element, returning element lists by query name, by key, or by key
 * and secondary key.
 */
using System.Collections.Generic;

public interface ICarrotDatabase : ICarrotDatabaseElement
{
    List<ICarrotDatabaseElement> Query(string queryName);
    List<ICarrotDatabaseElement> Find(string key);
    List<ICarrotDatabaseElement> Find(string key, string secondaryKey);
}
