/*
 * Effect-level constraint built from EffectConstraintData entries. Each entry becomes an
 * EffectComparer, and an effect passes only if every comparer matches.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	public class EffectConstraint : QuestConstraint
	{
		private readonly List<EffectComparer> Comparers = new List<EffectComparer>();
		
		public EffectConstraint()
		{
		}
		
		public override void AddConstraintData(QuestConstraintData data)
		{
			EffectConstraintData effectConstraintData = data as EffectConstraintData;
			// Data of any other type is ignored without error.
			if (effectConstraintData != null)
			{
				EffectComparer effectComparer = effectConstraintData.ToEffectComparer();
				Comparers.Add(effectComparer);
			}
		}
		
		public override bool IsMet(Effect effect)
		{
			foreach (EffectComparer comparer in Comparers)
			{
				if (!comparer.Matches(effect))
				{
					return false;
				}
			}
			// With no comparers added, any effect passes.
			return true;
		}
	}
}
