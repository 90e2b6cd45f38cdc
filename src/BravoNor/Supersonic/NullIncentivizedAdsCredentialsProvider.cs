/*
 * Reading the app key always throws NotSupportedException, so no key is supplied.
 */
using System;

namespace BravoNor.Supersonic
{
    public class NullIncentivizedAdsCredentialsProvider : IIncentivizedAdsCredentialsProvider
    {
        public string SupersonicAppKey
        {
            get { throw new NotSupportedException(); }
        }
    }
}
