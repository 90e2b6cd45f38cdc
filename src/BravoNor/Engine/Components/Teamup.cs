/*
 * A grantable ability that adds a limit constant of two teamup cards per lane.
 */
namespace BravoNor.Engine.Components
{
	public class Teamup : GrantableAbility 
	{
		public const int MAX_TEAMUP_CARDS_PER_LANE = 2;
	}
}
