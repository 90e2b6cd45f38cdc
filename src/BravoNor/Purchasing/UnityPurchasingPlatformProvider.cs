/*
 * Maps the runtime platform to a purchasing platform code: "Android" to "gp" and "iOS" to "ios".
 * Windows and OSX map to "cheat" in the editor and "origin" outside it, and anything else maps to
 * "UNKNOWN".
 */
using BravoNor.Common;

namespace BravoNor.Purchasing
{
    public class UnityPurchasingPlatformProvider : PurchasingPlatformProvider
    {
        public UnityPurchasingPlatformProvider()
        {}

        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static UnityPurchasingPlatformProvider GetInstance()
        {
            return new UnityPurchasingPlatformProvider();
        }

        public string GetPurchasingPlatform()
        {
            string platformId = new UnityRuntimePlatformProvider().GetCurrentPlatformString();
            switch (platformId)
            {
                case "Android":
                    return "gp";
                case "iOS":
                    return "ios";
                case "Windows":
                case "OSX":
                    return BravoNor.Application.DefineReader.GetInstance().IsEditor() ? "cheat" : "origin";
                default:
                    return "UNKNOWN";
            }
        }
    }
}
