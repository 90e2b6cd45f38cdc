/*
 * Achievement identifiers numbered from zero in declaration order, so reordering members changes
 * their values.
 */
namespace BravoNor.Common
{
	public enum Achievement
	{
		OutOfTheShadows = 0,
		SuperCoiffure,
		BackToTheGrave,
		MasterMulcher,
		VegetationDomination,
		FiendishFeat,
		MeVsYou,
		Winning,
		SoMuchDamage,
		BarrelingAlong
	}
}
