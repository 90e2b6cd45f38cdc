using BravoNor.Core.Utilities;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Each turn grants as much sun as the turn's number.
    /// </summary>
    public class SunCountIncrementor
    {
        [Inject]
        public TurnCountGetter TurnCountGetter { private get; set; }

        public virtual int GetSunCountIncrement()
        {
            return TurnCountGetter.GetTurnCount();
        }
    }
}
