/*
 * Callback taking one transaction; HeroesNimbleMtxWrapper accepts it for its purchase, grant,
 * resume and finalize calls.
 */
namespace BravoNor.Application
{
	public delegate void HeroesMtxTransactionCallback(HeroesNimbleMtxTransaction transaction);
}
