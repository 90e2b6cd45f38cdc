/*
 * Holds a previous Elo and the signed change applied to it, both set only by the constructor.
 */
namespace BravoNor.CopernicusEvents
{
    public class EloChangePayload
    {
        public EloChangePayload(int previousElo, int eloChange)
        {
            PreviousElo = previousElo;
            EloChange = eloChange;
        }

        public int PreviousElo { get; private set; }
        public int EloChange { get; private set; }
    }
}
