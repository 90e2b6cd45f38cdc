/*
 * Adds one play to the list for the turn after the given one. That turn's list is reused when it
 * already exists, so repeated calls append in call order instead of making parallel lists.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// Records plays that are to be made for a player on a given turn: one ScriptedPlay entity per
    /// card, listed in order on the OrderedScriptedPlays entity of that turn.
    /// </summary>
    public class ScriptedPlayInitializer
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public void AddScriptedPlayCardForNextTurn(int cardGuid, int laneIndex, int currentTurn, bool playDuringSurprise)
        {
            // The play targets the turn after currentTurn: called on turn 3, it lands in the list
            // for turn 4.
            OrderedScriptedPlays plays = GetOrCreatePlaysForTurn(currentTurn + 1, playDuringSurprise);

            Entity playEntity = EntityModel.CreateEntity();
            ScriptedPlay play = playEntity.AddComponent<ScriptedPlay>();
            play.CardGuid = cardGuid;
            play.LaneIndex = laneIndex;
            play.Executed = false;
            // Appending keeps the plays in the order this method was called.
            plays.ScriptedPlayEntities.Add(playEntity.Id);
        }

        private OrderedScriptedPlays GetOrCreatePlaysForTurn(int turnNumber, bool playDuringSurprise)
        {
            // Every entity is scanned. A list matches only if both its turn number and its
            // surprise flag agree, so turn 4 can hold two separate lists.
            foreach (Entity entity in EntityModel.GetAllEntities())
            {
                OrderedScriptedPlays existing = entity.GetComponent<OrderedScriptedPlays>();
                if (existing != null && existing.TurnNumber == turnNumber && existing.PlayDuringSurprise == playDuringSurprise)
                {
                    return existing;
                }
            }

            OrderedScriptedPlays plays = EntityModel.CreateEntity().AddComponent<OrderedScriptedPlays>();
            plays.TurnNumber = turnNumber;
            plays.PlayDuringSurprise = playDuringSurprise;
            return plays;
        }
    }
}
