/*
 * Two activation times; Immediate is the zero default and NextTurn the other.
 */
namespace BravoNor.Engine.Components.Data
{
    public enum ActivationTime
    {
        Immediate
      , NextTurn
    }
}
