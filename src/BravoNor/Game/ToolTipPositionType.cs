/*
 * Kinds of tooltip placement: basic, on a card, or at the opponent's gravestone or fighter.
 */
namespace BravoNor.Game
{
    public enum ToolTipPositionType
    {
        Basic,
        Card,
        OpponentGravestone,
        OpponentFighter
    }
}
