/*
 * Holds a card id, which stays at -1 until one is set.
 */
namespace BravoNor.Game
{
    public class TargetSelectionModel
    {
        public int CardId = -1;
    }
}
