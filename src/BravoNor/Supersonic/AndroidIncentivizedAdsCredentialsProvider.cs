/*
 * Supplies a fixed app key string for Android incentivized ads.
 */
namespace BravoNor.Supersonic
{
    public class AndroidIncentivizedAdsCredentialsProvider : IIncentivizedAdsCredentialsProvider
    {
        private const string APPKEY = "YOUR_SUPERSONIC_APP_KEY";

        public string SupersonicAppKey
        {
            get { return APPKEY; }
        }
    }
}
