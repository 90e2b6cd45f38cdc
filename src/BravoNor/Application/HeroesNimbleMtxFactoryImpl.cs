/*
 * Builds a fresh HeroesNimbleMtx around the bridge MTX component on every call.
 */
namespace BravoNor.Application
{
    public class HeroesNimbleMtxFactoryImpl : HeroesNimbleMtxFactory
    {
        public HeroesNimbleMtxWrapper GetInstance()
        {
            return new HeroesNimbleMtx(NimbleBridge_MTX.GetComponent());
        }
    }
}
