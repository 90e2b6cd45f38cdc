/*
 * Base constraint: data is added with AddConstraintData, then IsMet tests each effect.
 */
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	public abstract class QuestConstraint
	{
		public abstract bool IsMet(Effect effect);
		
		public abstract void AddConstraintData(QuestConstraintData data);
	}
}
