/*
 * Constraint data carrying a ready-made EntityQuery and a Name, both returned unchanged.
 */
using System;
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class GenericQueryConstraintData : QuestConstraintData, EntityQueryConstraintData
	{
		public string Name;
		
		/// <summary>
		/// No constructor sets it, so it is null until assigned.
		/// </summary>
		public EntityQuery Query { get; set; }
		
		public string GetName()
		{
			return this.Name;
		}
		
		public EntityQuery ToEntityQuery()
		{
			return this.Query;
		}
	}
}
