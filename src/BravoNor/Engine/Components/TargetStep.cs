/*
 * Targeting step; Primary is the zero default and Secondary the other.
 */
namespace BravoNor.Engine.Components
{
    public enum TargetStep
    {
        Primary,
        Secondary
    }
}
