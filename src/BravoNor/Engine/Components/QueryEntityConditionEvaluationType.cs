/*
 * Whether all or any conditions must hold; All is the zero default.
 */
namespace BravoNor.Engine.Components
{
    public enum QueryEntityConditionEvaluationType
    {
        All,
        Any
    }
}
