using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Records that represent a card use this as a step for determining
	/// exactly which card the engine is dealing with.  Sometimes the
	/// entity ID is ambiguous, because cards are reused (e.g. when a
	/// episode is rewound).  For cards, checking both ID and guid is
	/// a way of cross-checking that the entity has not changed since
	/// the record was produced.
	/// </summary>
	public class CardIdData
	{
		/// <summary>
		/// Entity ids can be reused, so the guid is kept alongside to tell cards apart.
		/// </summary>
		public readonly int EntityId;
		public readonly int CardGuid;

		private const string TO_STRING_FORMAT = "EntityId: {0}, CardGuid: {1}";

		/// <summary>
		/// Takes the guid from the card data on the entity, so the entity must be a card.
		/// </summary>
		public static CardIdData CreateFromEntity(Entity entity)
		{
			int cardGuid = Card.GetGuid(entity);
			return new CardIdData(entity.Id, cardGuid);
		}

		/// <summary>
		/// Both values are readonly, so a stored id never changes after the record is written.
		/// </summary>
		public CardIdData(int entityId, int cardGuid)
		{
			this.EntityId = entityId;
			this.CardGuid = cardGuid;
		}

		/// <summary>
		/// For example, entity 12 with guid 345 gives "EntityId: 12, CardGuid: 345".
		/// </summary>
		public override string ToString()
		{
			return String.Format(TO_STRING_FORMAT, EntityId, CardGuid);
		}
	}
}
