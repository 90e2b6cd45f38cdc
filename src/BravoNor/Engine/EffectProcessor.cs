/*
 * Handles one Effect per call through ProcessEffect.
 */
namespace BravoNor.Engine
{
    public interface EffectProcessor
    {
        void ProcessEffect(Effect effect);
    }
}
