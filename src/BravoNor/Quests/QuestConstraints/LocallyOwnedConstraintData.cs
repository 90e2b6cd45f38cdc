/*
 * Ownership flag read by EntityGameModelEvaluator. It builds no query itself.
 */
namespace BravoNor.Quests.QuestConstraints
{
	public class LocallyOwnedConstraintData : QuestConstraintData
	{
		public bool IsLocallyOwned { get; set; }
		
		public LocallyOwnedConstraintData() : base()
		{
		}
		
		public string GetName()
		{
			return null;
		}
	}
}
