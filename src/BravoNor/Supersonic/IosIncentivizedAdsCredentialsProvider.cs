/*
 * Supplies the Supersonic app key as a fixed constant string.
 */
namespace BravoNor.Supersonic
{
    public class IosIncentivizedAdsCredentialsProvider : IIncentivizedAdsCredentialsProvider
    {
        private const string APPKEY = "YOUR_SUPERSONIC_APP_KEY";

        public string SupersonicAppKey
        {
            get { return APPKEY; }
        }
    }
}
