/*
 * On game start, sets up the mulligan phase when at least one player carries Mulligan. Groups are
 * added in a fixed order. First comes one PrepopulateCardPoolEffect per such player, targeting
 * their deck and sized by their hand's DrawConfig.InitialDrawsFromDeck. Next comes one group
 * holding the phase start and blocking effects. Last comes a shuffle for every deck flagged
 * ShuffleAtStartOfGame. With no Mulligan player nothing is queued, not even the shuffles.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
  public class MulliganPhaseSystem : EffectSystem
  {
    [Inject]
    public InstanceManager InstanceManager { private get; set; }
    [Inject]
    public EffectCollection EffectCollection { private get; set; }
    [Inject]
    public PlayerEntityFinder PlayerEntityFinder { private get; set; }
    [Inject]
    public EntityFinder EntityFinder { private get; set; }
    [Inject]
    public EntityModel Model { private get; set; }

    private readonly EntityQuery DeckQuery = new HasComponentQuery(typeof(BravoNor.Engine.Components.Deck));

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<StartGameEffect>(ProcessEffect);
    }

    public void ProcessEffect(StartGameEffect effect)
    {
      var playersWithMulligan = GetPlayersWithMulligan();

      // Deck shuffles are queued only inside this branch, so a game with no Mulligan player gets
      // no start-of-game deck shuffle from this system.
      if (playersWithMulligan.Count > 0)
      {
        var multStartEffect = InstanceManager.Acquire<MulliganPhaseStartEffect>(false);
        var multBlockingEffect = InstanceManager.Acquire<MulliganPhaseBlockingEffect>(false);
        // Although both phase effects are acquired first, the prepopulate groups are added ahead
        // of the phase group.
        PreopulateDecksForPlayers(playersWithMulligan);
        // The start and blocking effects share one group, with start first.
        EffectCollection.AddGroup(new Effect[] { multStartEffect, multBlockingEffect });
        AddShuffleDeckEffects();
      }
    }

    private void PreopulateDecksForPlayers(IEnumerable<Entity> playersWithMulligan)
    {
      foreach (var player in playersWithMulligan)
      {
        PreopulateDeckForPlayer(player);
      }
    }

    private void PreopulateDeckForPlayer(Entity player)
    {
      var deckEntity = PlayerUtils.GetDeckEntityFromPlayer(player, Model);
      var handEntity = PlayerUtils.GetHandEntityFromPlayer(player, Model);
      // The number of cards to create comes from the hand entity's DrawConfig, not from the deck.
      var config = handEntity.GetComponent<DrawConfig>();
      AddPreopulateDeckEffect(deckEntity, config);
    }

    private void AddPreopulateDeckEffect(Entity deckEntity, DrawConfig handConfig)
    {
      var preopulateEffect = InstanceManager.Acquire<PrepopulateCardPoolEffect>();
      preopulateEffect.TargetId = deckEntity.Id;
      preopulateEffect.NumCardsToCreate = handConfig.InitialDrawsFromDeck;
      EffectCollection.AddGroup(new Effect[] { preopulateEffect });
    }

    private List<Entity> GetPlayersWithMulligan()
    {
      return PlayerEntityFinder.FindPlayerEntitiesWithComponent(typeof(BravoNor.Engine.Components.Mulligan));
    }

    /// <summary>
    /// Checks every Deck entity, including those of players without Mulligan.
    /// </summary>
    public void AddShuffleDeckEffects()
    {
      var decks = EntityFinder.FindEntities(DeckQuery);

      foreach (var deck in decks)
      {
        var shouldShuffleDeck = deck.GetComponent<BravoNor.Engine.Components.Deck>().ShuffleAtStartOfGame;
        if (shouldShuffleDeck)
        {
          AddShuffleDeckEffect(deck);
        }
      }
    }

    private void AddShuffleDeckEffect(Entity deckEntity)
    {
      var shuffle = InstanceManager.Acquire<ShuffleCardPoolEffect>(false);
      shuffle.TargetId = deckEntity.Id;
      EffectCollection.AddGroup(new Effect[] { shuffle });
    }
  }
}
