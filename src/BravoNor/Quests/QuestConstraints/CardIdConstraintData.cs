/*
 * Constraint data that matches entities by card GUID, or every entity except that card when
 * Exclude is set.
 */
using System;
using BravoNor.Game;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class CardIdConstraintData : QuestConstraintData, EntityQueryConstraintData
	{
		public bool Exclude { get; set; }
		
		public CardEntry CardEntry { get; set; }
		
		public CardIdConstraintData() : base()
		{
		}
		
		public string GetName()
		{
			return null;
		}
		
		public EntityQuery ToEntityQuery()
		{
			EntityQuery entityQuery = new CardGuidQuery
			{
				Guid = CardEntry.CardGuid
			};
			// Exclude wraps the GUID query in a NotQuery, which inverts its result.
			if (this.Exclude)
			{
				return new NotQuery
				{
					Query = entityQuery
				};
			}
			return entityQuery;
		}
	}
}
