/*
 * Game event config holding an on/off flag for the surprise phase; only a trigger config is
 * exposed, and the dismiss getter stays null.
 */
namespace BravoNor.Core.Data
{
    public class EnableSurprisePhaseConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        public bool Enabled;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
    }
}
