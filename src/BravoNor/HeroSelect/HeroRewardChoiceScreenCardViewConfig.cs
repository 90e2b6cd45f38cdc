/*
 * Pairs a card id with its position in the requested list.
 */
namespace BravoNor.HeroSelect
{
	public class HeroRewardChoiceScreenCardViewConfig
	{
		public int CardId;

		public int CardIndex;
	}
}
