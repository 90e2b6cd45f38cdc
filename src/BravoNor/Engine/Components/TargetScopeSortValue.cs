/*
 * The stat a target scope sorts by; None is the zero default.
 */
namespace BravoNor.Engine.Components
{
    public enum TargetScopeSortValue
    {
        None,
        Attack,
        Health
    }
}
