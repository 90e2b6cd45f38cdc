/*
 * Turns a face-down card face up when a RevealEffect reaches it, by removing its FaceDown
 * component and adding a RevealRecord to history.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
    public class RevealSystem : EffectSystem
    {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public History History { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<RevealEffect>(ProcessEffect);
        }

        public void ProcessEffect(RevealEffect effect)
        {
            var targetEntity = Model.GetEntityById(effect.TargetId);
            // An unknown target id is an error and throws EntityNotFoundException, carrying the id
            // in the message.
            if (targetEntity == null)
            {
                throw new EntityNotFoundException("Id: " + effect.TargetId);
            }

            // A card that is already face up is left alone and no record is written.
            if (targetEntity.HasComponent<FaceDown>())
            {
                RevealCard(targetEntity);
            }
        }

        private void RevealCard(Entity card)
        {
            // Removing FaceDown is the whole reveal; the record only notes which card changed.
            card.RemoveComponent<FaceDown>();
            var record = History.AddRecord<RevealRecord>();
            record.TargetId = card.Id;
        }
    }
}
