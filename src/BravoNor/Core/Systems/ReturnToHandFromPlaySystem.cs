/*
 * Moves a card from a lane back to its owner's hand. Only a card that has a LaneElement and no
 * MarkedForDeath component qualifies; any other target has its effect cancelled. A valid card is
 * added to the hand, removed from its lane and recorded with the hand and old lane ids. It is then
 * reset with the effect's EffectEntityId.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
  public class ReturnToHandFromPlaySystem : EffectSystem
  {
    [Inject]
    public HandModifier HandModifier { private get; set; }
    [Inject]
    public LaneModifier LaneModifier { private get; set; }
    [Inject]
    public CardResetter CardResetter { private get; set; }
    [Inject]
    public EntityModel Model { private get; set; }
    [Inject]
    public History History { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<ReturnToHandFromPlayEffect>(ProcessEffect);
    }

    public void ProcessEffect(ReturnToHandFromPlayEffect effect)
    {
      var card = Model.GetEntityById(effect.TargetId);

      if (IsValidTarget(card))
      {
        ReturnCardToHand(card, effect);
      }
      else
      {
        effect.Cancel();
      }
    }

    private void ReturnCardToHand(Entity card, Effect effect)
    {
      var owner = GetPlayerForCard(card);
      var hand = owner.GetHandEntityFromPlayer(Model);
      // Only the first lane id is kept, and it is read before RemoveCardFromLane so the record can
      // name the lane the card left.
      var lane = card.GetComponent<LaneElement>().LaneIds[0];
      HandModifier.AddCard(hand, card);
      LaneModifier.RemoveCardFromLane(card.Id);
      AddRecord(hand.Id, lane, effect);
      // The reset comes after the hand, lane and record changes.
      CardResetter.Reset(card, effect.EffectEntityId);
    }

    private static bool IsValidTarget(Entity card)
    {
      return card.HasComponent<LaneElement>() &&
        !card.HasComponent<MarkedForDeath>();
    }

    /// <summary>
    /// Returns null for a card that has no Owner component.
    /// </summary>
    private Entity GetPlayerForCard(Entity card)
    {
      var owner = card.GetComponent<Owner>();
      return owner != null ? Model.GetEntityById(owner.OwnerId) : null;
    }

    private void AddRecord(int handId, int laneId, Effect effect)
    {
      var record = History.AddRecord<ReturnToHandFromPlayRecord>();
      record.SetValue(RecordKey.HandId, handId);
      record.SetValue(RecordKey.OldLaneId, laneId);
      record.SetDefaultIdsFromEffect(effect);
    }
  }
}
