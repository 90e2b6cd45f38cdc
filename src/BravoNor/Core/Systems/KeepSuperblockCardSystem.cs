/*
 * Handles keeping a superblock card by removing the FreeSunCost and SuperBlockCard components that
 * HeroBlockingSystem put on it, then logging a KeepSuperblockRecord with the card and its hand.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
  public class KeepSuperblockCardSystem : EffectSystem
  {
    [Inject]
    public History History { private get; set; }
    [Inject]
    public EntityModel EntityModel { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<KeepSuperblockCardEffect>(ProcessEffect);
    }

    public void ProcessEffect(KeepSuperblockCardEffect effect)
    {
      var card = EntityModel.GetEntityById(effect.DrawnCardId);
      RemoveFreeSunCostComponent(card);
      AddRecord(card);
    }

    /// <summary>
    /// Removes SuperBlockCard as well as FreeSunCost, despite the method name.
    /// </summary>
    private void RemoveFreeSunCostComponent(Entity cardEntity)
    {
      cardEntity.RemoveComponent<FreeSunCost>();
      cardEntity.RemoveComponent<SuperBlockCard>();
    }

    private void AddRecord(Entity cardEntity)
    {
      var record = History.AddRecord<KeepSuperblockRecord>();
      record.CardId = cardEntity.Id;
      // The card must still carry a HandElement, since the record takes its hand id from it.
      record.HandId = cardEntity.GetComponent<HandElement>().HandEntityId;
    }
  }
}
