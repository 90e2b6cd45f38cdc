/*
 * A position in a deck: top, bottom or random; Top is the default.
 */
namespace BravoNor.Engine.Effects
{
    public enum DeckPosition
    {
        Top,
        Bottom,
        Random
    }
}
