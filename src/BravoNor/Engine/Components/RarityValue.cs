/*
 * Rarity values; R0 is numbered 4, after R4, so numeric order differs from name order.
 */
namespace BravoNor.Engine.Components
{
    public enum RarityValue
    {
        R1,
        R2,
        R3,
        R4,
        R0,
        Event
    }
}
