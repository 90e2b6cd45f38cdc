/*
 * Game event config for a callout with a text key and narrator. It overrides both base getters to
 * return its own readonly trigger and dismiss configs, so neither is null.
 */
namespace BravoNor.Core.Data
{
    public class DrawCardCalloutConfig: GameEventConfig
    {
        /// <summary>
        /// Created here and never reassigned, so callers change its fields instead of swapping the
        /// object.
        /// </summary>
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();

        public readonly GameEventDismissConfig DismissConfig = new GameEventDismissConfig();
        
        public string TextKey;
        
        public MessageNarrator Narrator;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
        
        public override GameEventDismissConfig GetDismissConfig()
        {
            return DismissConfig;
        }
    }
}
