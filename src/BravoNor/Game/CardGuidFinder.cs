using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	/// <summary>
	/// Finds the card guid (asset id) of a card entity, so every copy of a card is recognized as
	/// that card; an entity that is no card gives Card.INVALID_CARD_GUID.
	/// </summary>
	public class CardGuidFinder
	{
		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		public virtual int GetAssetId(int entityId)
		{
			var entity = GameFacadeDecider.GetGameFacade().GetEntityById(entityId);
			return entity == null ? Card.INVALID_CARD_GUID : Card.GetGuid(entity);
		}
	}
}
