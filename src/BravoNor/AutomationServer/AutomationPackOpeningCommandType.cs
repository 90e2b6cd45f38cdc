/*
 * Pack-opening command kinds; values count up from 0 in declaration order, and the trailing comma
 * after AllHeroes is legal C#.
 */
namespace BravoNor.AutomationServer
{
	public enum AutomationPackOpeningCommandType
	{
		OneOfEachCard,
		FourOfEachCard,
		FifthOfOneCard,
		OneThirdOfCardsOpenedUseless,
		FourOfAllR1Cards,
		FourOfAllR2Cards,
		FourOfAllR3Cards,
		FourOfAllR4Cards,
		RarityRatesR1,
		RarityRatesR2,
		RarityRatesR3,
		RarityRatesR4,
		AllHeroes,
	}
}
