/*
 * Sends a ping and attaches extra key-value stats to it.
 */
namespace BravoNor.Matchmaking
{
	public interface Pinger
	{
		void Ping ();

		void AdditionalStats( string key, object value );
	}
}
