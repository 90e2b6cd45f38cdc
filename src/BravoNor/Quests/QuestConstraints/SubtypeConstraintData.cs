/*
 * Constraint data matching entities of one subtype. The subtype is a plain int, passed straight to
 * a new SubtypeQuery on each call.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class SubtypeConstraintData : QuestConstraintData, EntityQueryConstraintData
	{
		public int SubType { get; set; }
		
		public SubtypeConstraintData() : base()
		{
		}
		
		public string GetName()
		{
			return null;
		}
		
		public EntityQuery ToEntityQuery()
		{
			return new SubtypeQuery
			{
				Subtype = this.SubType
			};
		}
	}
}
