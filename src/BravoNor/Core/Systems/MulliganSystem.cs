/*
 * Handles mulliganing one card. The effect targets the card, and its owning player is found
 * through the card's Owner component. The InitialDraw component is removed and a
 * MulliganCardRecord is logged. Then a draw from the owner's deck into their hand and a return of
 * the card to the bottom of that deck are each added after the current group, the draw first.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
  public class MulliganSystem : EffectSystem
  {
    [Inject]
    public InstanceManager InstanceManager { private get; set; }
    [Inject]
    public EffectCollection EffectCollection { private get; set; }
    [Inject]
    public EntityModel EntityModel { private get; set; }
    [Inject]
    public History History { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<MulliganEffect>(ProcessEffect);
    }

    public void ProcessEffect(MulliganEffect effect)
    {
      int cardId = effect.TargetId;
      var card = EntityModel.GetEntityById(cardId);
      // OwnerId is used as the player entity id when finding the deck and hand below.
      var playerId = card.GetComponent<Owner>().OwnerId;

      card.RemoveComponent<InitialDraw>();

      RecordMulligan(cardId, playerId);
      AddDrawCardEffect(playerId);
      AddReturnCardEffect(cardId);
    }

    private void RecordMulligan(int cardId, int playerId)
    {
      var record = History.AddRecord<MulliganCardRecord>();
      record.SetValue(RecordKey.CardId, cardId);
      record.SetValue(RecordKey.PlayerId, playerId);
    }

    private void AddReturnCardEffect(int cardId)
    {
      // The card is sent to DeckPosition.Bottom of its player's deck.
      var returnEffect = InstanceManager.Acquire<ReturnCardToPlayersDeckEffect>(true);
      returnEffect.TargetId = cardId;
      returnEffect.DeckPosition = DeckPosition.Bottom;
      EffectCollection.AddAfterCurrentGroup(new Effect[] { returnEffect });
    }

    private void AddDrawCardEffect(int cardOwnerId)
    {
      // The deck and hand ids are resolved when this handler runs and copied onto the draw effect.
      var owner = EntityModel.GetEntityById(cardOwnerId);
      var deckEntity = owner.GetDeckEntityFromPlayer(EntityModel);
      var deckId = deckEntity.Id;
      var handEntity = owner.GetHandEntityFromPlayer(EntityModel);
      var handId = handEntity.Id;
      var drawEffect = InstanceManager.Acquire<DrawCardEffect>(true);
      drawEffect.DeckId = deckId;
      drawEffect.HandId = handId;
      EffectCollection.AddAfterCurrentGroup(new Effect[] { drawEffect });
    }
  }
}
