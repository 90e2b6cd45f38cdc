/*
 * Opponent draw animations reuse the local factory's behavior unchanged.
 */
namespace BravoNor.Game
{
    public class OpponentDrawCardAnimationFactory : LocalDrawCardAnimationFactory
    {
    }
}
