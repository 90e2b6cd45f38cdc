/*
 * Scope of player data; None is the zero default, then WorldWide and PlayerCreated.
 */
namespace BravoNor.Engine.Data
{
    public enum PlayerDataLevel
    {
        None
        , WorldWide
        , PlayerCreated
    }
}
