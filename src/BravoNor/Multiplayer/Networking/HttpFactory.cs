/*
 * Creates IHttp clients, with variants that avoid Unity or use only Unity.
 */
namespace BravoNor.Multiplayer.Networking
{
	public interface HttpFactory
	{
		IHttp Create();

		IHttp CreateWithoutUsingUnity();

		IHttp CreateUsingOnlyUnity();
	}
}
