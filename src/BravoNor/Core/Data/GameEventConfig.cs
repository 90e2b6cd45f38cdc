/*
 * Base for every game event config. Both virtual getters return null, so code reading a subclass
 * that doesn't override them must handle a null trigger or dismiss config.
 */
namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class GameEventConfig
    {
        public virtual GameEventTriggerConfig GetTriggerConfig()
        {
            return null;
        }

        public virtual GameEventDismissConfig GetDismissConfig()
        {
            return null;
        }
    }
}
