/*
 * Constraint data that restricts entities to one faction. FactionQueryCreator builds the query
 * from the Faction value.
 */
using System;
using BravoNor.Game;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class FactionConstraintData : QuestConstraintData, EntityQueryConstraintData
	{
		public FactionType Faction { get; set; }
		
		public FactionConstraintData() : base()
		{
		}
		
		public string GetName()
		{
			return null;
		}
		
		public EntityQuery ToEntityQuery()
		{
			return FactionQueryCreator.CreatEntityQuery(Faction);
		}
	}
}
