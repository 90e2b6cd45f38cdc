/*
 * Renders a card entity as its entity id, display name and asset id, using two injected lookup
 * helpers.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Utilities{
	public class UnityCardEntityStringFormatter : CardEntityStringFormatter {
		[Inject]
		public CardTextGenerator TextGen { private get; set; }
		[Inject]
		public CardGuidFinder GuidFinder { private get; set; }

		/// <summary>
		/// Entity id, display name, then asset id, for example "12(Fireball, Guid: 3456)".
		/// </summary>
		public const string CARD_FORMAT = "{0}({1}, Guid: {2})";

		public string ConvertCard(Entity entity)
		{
			int assetGuid = this.GuidFinder.GetAssetId(entity.Id);
			// The name is looked up by asset id, not entity id, so it depends on the lookup above.
			string displayName = TextGen.GetName (assetGuid);
			return string.Format (CARD_FORMAT, entity.Id, displayName, assetGuid);
		}
	}
}
