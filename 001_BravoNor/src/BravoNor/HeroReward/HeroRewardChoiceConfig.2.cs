namespace BravoNor.HeroReward
{
	/// <summary>
	/// Shared state for one reward choice; SelectedHeroId is set on claim and read by the narrative
	/// command.
	/// </summary>
	public class HeroRewardChoiceConfig
	{
		public string NextScreenName;
		public string SelectedHeroId;
		public string CompletionTag;
		public bool IsFTUE;
	}
}
