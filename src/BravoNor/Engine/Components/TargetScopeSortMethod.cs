/*
 * Sort direction for a sorted target scope, lowest or highest; None is the default.
 */
namespace BravoNor.Engine.Components
{
    public enum TargetScopeSortMethod
    {
        None,
        Lowest,
        Highest
    }
}
