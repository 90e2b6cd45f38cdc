/// <summary>
/// Defines an element of the carrot database, such as a database, query, template, or declaration.
/// </summary>
public interface ICarrotDatabaseElement
{
    /// <summary>
    /// Read-only on every element, databases included; no setter is declared here.
    /// </summary>
    string Key { get; }
}
