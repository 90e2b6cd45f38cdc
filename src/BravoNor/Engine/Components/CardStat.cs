/*
 * Card stats an effect can name; None is the zero default, then Attack, Health and SunCost.
 */
namespace BravoNor.Engine.Components
{
    public enum CardStat
    {
        None,
        Attack,
        Health,
        SunCost
    }
}
