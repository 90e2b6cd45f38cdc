/*
 * Renders a card as its entity id followed by the asset id the guid finder reports. For example,
 * entity 12 with asset 300 becomes "12(Guid 300)".
 */
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Core
{
    public class GuidOnlyCardEntityStringFormatter : CardEntityStringFormatter
    {
        private readonly CardGuidFinder GuidFinder;
        public const string CARD_FORMAT = "{0}(Guid {1})";

        public GuidOnlyCardEntityStringFormatter(CardGuidFinder guidFinder)
        {
            this.GuidFinder = guidFinder;
        }

        public string ConvertCard(Entity entity)
        {
            var guid = GuidFinder.GetAssetId(entity.Id);
            return string.Format(CARD_FORMAT, entity.Id, guid);
        }
    }
}
