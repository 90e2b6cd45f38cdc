/*
 * On game start and on each turn start, finds every entity with MoveCardToTopOfDeck data. When the
 * current turn count equals its TurnNumber, its card is moved to the top of the ordered deck of
 * each player that matches its PlayerQuery. The player list and the query context are built once
 * per effect and shared by all such entities. The context is taken from InstanceManager and given
 * back once every entity has been handled.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
  public class MoveCardToTopOfDeckSystem : EffectSystem
  {
    [Inject]
    public InstanceManager Instances { private get; set; }
    [Inject]
    public EntityFinder Finder { private get; set; }
    [Inject]
    public EntityModel Model { private get; set; }
    [Inject]
    public TurnCountGetter TurnCountGetter { private get; set; }

    private readonly EntityQuery PlayerQuery = new HasComponentQuery(typeof(BravoNor.Engine.Components.Player));
    private readonly EntityQuery MoveCardToTopOfDeckQuery = new HasComponentQuery(typeof(BravoNor.Engine.Components.MoveCardToTopOfDeck));

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<TurnStartEffect>(ProcessEffect);
      router.RegisterForEffect<StartGameEffect>(ProcessEffect);
    }

    /// <summary>
    /// The context comes from InstanceManager, so it is returned after ProcessMoveCardData finishes
    /// with it.
    /// </summary>
    private void ProcessEffect(Effect effect)
    {
      var players = FindPlayers();
      var turnCount = TurnCountGetter.GetTurnCount();
      var context = effect.ToEntityQueryContext(Instances);
      ProcessMoveCardData(turnCount, players, context);
      Instances.Return(context);
    }

    private void ProcessMoveCardData(int turnCount, List<Entity> players, EntityQueryContext context)
    {
      var ages = Finder.FindEntities(MoveCardToTopOfDeckQuery);

      foreach (var age in ages)
      {
        ProcessMoveCardEntity(age, turnCount, players, context);
      }
    }

    private List<Entity> FindPlayers()
    {
      return Finder.FindEntities(PlayerQuery);
    }

    private void ProcessMoveCardEntity(Entity moveCard, int turnCount, IEnumerable<Entity> players, EntityQueryContext context)
    {
      var moveCardToTopOfDeck = moveCard.GetComponent<BravoNor.Engine.Components.MoveCardToTopOfDeck>();

      // This needs an exact match, so TurnNumber 3 acts only when GetTurnCount returns 3. Because
      // StartGameEffect also routes here, an entry whose TurnNumber equals the count at game start
      // fires then. Each player is tested separately against the entry's own PlayerQuery.
      if (turnCount == moveCardToTopOfDeck.TurnNumber)
      {
        foreach (var player in players)
        {
          if (moveCardToTopOfDeck.PlayerQuery.Matches(player, context))
          {
            MoveCardToTopOfDeck(player, moveCardToTopOfDeck);
          }
        }
      }
    }

    private void MoveCardToTopOfDeck(Entity player, BravoNor.Engine.Components.MoveCardToTopOfDeck data)
    {
      // The deck is reached through the player's DeckAssociation, and the card inside its
      // OrderedCardPool is identified by CardGuid.
      var deckEntityId = player.GetComponent<DeckAssociation>().DeckEntityId;
      var deckEntity = Model.GetEntityById(deckEntityId);
      var cardPool = deckEntity.GetComponent<OrderedCardPool>();
      OrderedCardPoolSorter.MoveToTop(data.CardGuid, cardPool);
    }
  }
}
