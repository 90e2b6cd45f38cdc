namespace BravoNor.Engine.Queries
{

public sealed class CustomTagQuery : Query
{
    /// <summary>
    /// Nullable with no default; matching behaviour for a null tag is not set here.
    /// </summary>
    public string Tag { get; set; }
}
}
