/*
 * Targeting phase; Primary is the zero default and Secondary follows it.
 */
namespace BravoNor.Engine.Effects
{
    public enum TargetingPhase
    {
        Primary,
        Secondary
    }
}
