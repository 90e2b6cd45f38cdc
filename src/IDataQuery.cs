/*
 * A query that runs against a CarrotDatabase and returns the matching elements.
 */
using System.Collections.Generic;

public interface IDataQuery
{
    List<ICarrotDatabaseElement> ProcessQuery(CarrotDatabase database);
}
