/*
 * PvP modes; None is the zero default, then Casual, Ranked, Challenge and AutoRunAi.
 */
namespace BravoNor.Engine
{
    public enum PvpMode
    {
        None
        , Casual
        , Ranked
        , Challenge
        , AutoRunAi
    }
}
