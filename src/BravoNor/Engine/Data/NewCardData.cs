/*
 * Marks one card as brand new and counts its new copies.
 */
namespace BravoNor.Engine.Data
{
    public class NewCardData
    {
        public bool IsBrandNew;
        public int  NewCopies;
    }
}
