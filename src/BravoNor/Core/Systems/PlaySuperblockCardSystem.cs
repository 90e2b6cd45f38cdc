/*
 * When a superblock card is played, removes its SuperBlockCard marker and logs a
 * PlaySuperblockRecord with the card id and the hand id taken from its HandElement. FreeSunCost,
 * which HeroBlockingSystem added with SuperBlockCard, is not removed here.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
  public class PlaySuperblockCardSystem : EffectSystem
  {
    [Inject]
    public EntityModel EntityModel { private get; set; }
    [Inject]
    public History History { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<PlaySuperblockCardEffect>(ProcessEffect);
    }

    public void ProcessEffect(PlaySuperblockCardEffect effect)
    {
      var cardEntity = EntityModel.GetEntityById(effect.TargetId);
      cardEntity.RemoveComponent<SuperBlockCard>();
      var record = History.AddRecord<PlaySuperblockRecord>();
      record.CardId = effect.TargetId;
      // The card must still carry a HandElement when this handler runs.
      record.HandId = cardEntity.GetComponent<HandElement>().HandEntityId;
    }
  }
}
