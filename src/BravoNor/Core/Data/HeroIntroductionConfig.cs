/*
 * Game event config whose only content is a trigger config, created once and returned by the
 * override, so it is never null.
 */
namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class HeroIntroductionConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
    }
}
