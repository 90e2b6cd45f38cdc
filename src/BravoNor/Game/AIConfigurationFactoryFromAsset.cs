/*
 * Hands out one configuration object for every faction. The faction argument is ignored, so each
 * call returns the same instance.
 */
using BravoNor.Core.AI;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class AiConfigurationFactoryFromAsset : AiConfigurationFactory
    {
        private readonly AiConfiguration AiConfiguration = new AiConfigurationFromAsset();

        public AiConfiguration GetAiConfigurationForFaction(FactionType faction)
        {
            return AiConfiguration;
        }
    }
}
