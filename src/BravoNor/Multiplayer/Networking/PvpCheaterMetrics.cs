/*
 * Records a PvP cheater metric. The call carries no details.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface PvpCheaterMetrics
	{
		void Track();
	}
}
