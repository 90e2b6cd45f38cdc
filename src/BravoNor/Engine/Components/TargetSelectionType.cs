/*
 * How targets are picked: all, manually or at random; All is the default.
 */
namespace BravoNor.Engine.Components
{
    public enum TargetSelectionType
    {
        All,
        Manual,
        Random
    }
}
