/// <summary>
/// Factory that builds data queries from query strings.
/// </summary>
public abstract class IQueryFactory
{
    /// <summary>
    /// Implementations turn a query string into an IDataQuery.
    /// </summary>
    public abstract IDataQuery CreateQuery( string query );
}
