/*
 * Implements SamplingKeyProvider by returning the injected default provider's key unchanged.
 */
using LanroNix.Copernicus;

namespace BravoNor.PVP
{
    public class PvpSamplingKeyProvider : SamplingKeyProvider
    {
        [Inject]
        public SamplingKeyProvider DefaultSamplingKeyProvider { private get; set; }

        public double GetSamplingKey()
        {
            return DefaultSamplingKeyProvider.GetSamplingKey();
        }
    }
}
