/*
 * Exposes one constant, 40, named as the largest allowed deck size.
 */
namespace BravoNor.Core.Data
{
    public class DeckMeta
    {
        public const int MAX_DECK_SIZE = 40;
    }
}
