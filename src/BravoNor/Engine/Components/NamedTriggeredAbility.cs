/*
 * Named triggered abilities; Unnamed is the zero default, then Ambush and SetAttackToOwnHealth.
 */
namespace BravoNor.Engine.Components
{
    public enum NamedTriggeredAbility
    {
        Unnamed,
        Ambush,
        SetAttackToOwnHealth
    }
}
