/*
 * Constraint that ignores all data and reports every effect as not met.
 */
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	public class NullQuestConstraint : QuestConstraint
	{
		public NullQuestConstraint() : base()
		{
		}
		
		public override bool IsMet(Effect effect)
		{
			return false;
		}
		
		public override void AddConstraintData(QuestConstraintData data)
		{
		}
	}
}
