/*
 * Turns an entity id into a readable label by looking the entity up in the injected model and
 * formatting it by the first component type it carries. Cards are handed to the injected card
 * formatter, and players get their faction. Lanes get their combat order index, and hands and
 * discard piles get just their id. Ids the model doesn't hold, and entities with none of these
 * components, fall back to the plain id.
 */
using System.Globalization;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Utilities
{
    public class DefaultEntityStringFormatter : EntityStringFormatter
    {
        public const string PLAYER_FORMAT = "{0}({1} Player)";
        public const string LANE_FORMAT = "{0}(Lane {1})";
        public const string DISCARD_PILE_FORMAT = "{0}(Discard Pile)";
        public const string HAND_FORMAT = "{0}(Hand)";

        [Inject]
        public CardEntityStringFormatter CardFormatter { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        public string Convert(int entityId)
        {
            var entity = Model.GetEntityById(entityId);
            // EntityExists is true when the model returned null, so a missing id short-circuits to
            // the bare id before any type check.
            if (EntityExists(entity))
                return ConvertEntityIdToString(entityId);
            // The types are checked in this order and the first match wins, so an entity carrying
            // several of these components is labelled by the earliest one.
            if (EntityUtils.IsType<Card>(entity))
                return ConvertCard(entity);
            if (EntityUtils.IsType<Player>(entity))
                return ConvertPlayer(entity);
            if (EntityUtils.IsType<DiscardPile>(entity))
                return ConvertDiscardPile(entity);
            if (EntityUtils.IsType<Hand>(entity))
                return ConvertHand(entity);
            if (EntityUtils.IsType<Lane>(entity))
                return ConvertLane(entity);
            return ConvertEntityIdToString(entityId);
        }

        private static string ConvertEntityIdToString(int entityId)
        {
            // Invariant culture keeps the fallback id free of culture-specific number formatting.
            return entityId.ToString(CultureInfo.InvariantCulture);
        }

        private static string ConvertLane(Entity entity)
        {
            var lane = entity.GetComponent<Lane>();
            // Lane entity 12 with CombatOrderIndex 2 yields "12(Lane 2)".
            return string.Format(LANE_FORMAT, entity.Id, lane.CombatOrderIndex);
        }

        private static string ConvertHand(Entity entity)
        {
            return string.Format(HAND_FORMAT, entity.Id);
        }

        private static string ConvertDiscardPile(Entity entity)
        {
            return string.Format(DISCARD_PILE_FORMAT, entity.Id);
        }

        private string ConvertPlayer(Entity entity)
        {
            var faction = FactionUtils.GetFactionType(Model, entity.Id);
            return string.Format(PLAYER_FORMAT, entity.Id, faction);
        }

        private string ConvertCard(Entity entity)
        {
            return CardFormatter.ConvertCard(entity);
        }

        private static bool EntityExists(Entity entity)
        {
            return null == entity;
        }
    }
}
