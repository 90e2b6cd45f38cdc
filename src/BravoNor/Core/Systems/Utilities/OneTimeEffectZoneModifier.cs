using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Puts a card into a one-time effect zone, keeping the zone's card list and the card's
    /// OneTimeEffectZoneElement in step.
    /// </summary>
    public class OneTimeEffectZoneModifier
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void AddCardToOneTimeEffectZone(int cardId, int zoneId)
        {
            Model.GetComponentByEntityId<OneTimeEffectZone>(zoneId).CardIds.Add(cardId);
            Model.GetEntityById(cardId).GetOrAddComponent<OneTimeEffectZoneElement>().OneTimeEffectZoneIds.Add(zoneId);
        }
    }
}
