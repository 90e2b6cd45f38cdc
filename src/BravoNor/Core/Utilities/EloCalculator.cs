namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Works out a player's new rating after a match against an opponent of the given rating.
    /// </summary>
    public interface EloCalculator
    {
        int CalculatePlayerElo(int playerElo, int opponentElo, int kValue, MatchResult result);
    }
}
