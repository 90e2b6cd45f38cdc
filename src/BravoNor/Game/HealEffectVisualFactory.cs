/*
 * Sets up the default effect visual factory to spawn the figurine heal prefab when a Heal
 * animation event occurs.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class HealEffectVisualFactory : DefaultEffectVisualFactory
    {
        public HealEffectVisualFactory()
        {
            PrefabPath = "Prefabs/FX/figurine_heal";
            EventToRespondTo = AnimationEventType.Heal;
        }
    }
}
