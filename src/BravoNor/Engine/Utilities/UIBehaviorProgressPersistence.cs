/*
 * Plain holder of three integer properties with public getters and setters.
 */
namespace BravoNor.Engine.Utilities
{
	public class UIBehaviorProgressPersistence
	{
		public int UIBehaviorEntrySource { get; set; }
		public int UIBehaviorType { get; set; }
		public int TimeSpentSoFarOnCurrentEvent { get; set; }
	}
}
