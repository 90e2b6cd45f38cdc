/*
 * Holds tracking string constants and normalises the current platform name to one of four values
 * for reporting.
 */
namespace BravoNor.Common
{
	public class TrackingConstants
	{
		public const string PRODUCT = "PlantsVsZombiesHeroes";
		public const string PLATFORM_STRING_IOS = "iOS";
		public const string PLATFORM_STRING_ANDROID = "Android";
		public const string PLATFORM_STRING_WINDOWS = "Windows";
		public const string PLATFORM_STRING_OTHER = "Other";
        
		public TrackingConstants() { }
        
		public virtual string GetPlatformString()
		{
	        // A new platform provider is created on every call. Only the exact strings Windows,
	        // iOS and Android pass through; anything else, such as "Linux" or "ios", becomes
	        // "Other".
	        var platformString = PlatformProviderFactory.CreatePlatformProvider().GetCurrentPlatformString();
	        switch (platformString){
	            case PLATFORM_STRING_WINDOWS:
	            case PLATFORM_STRING_IOS:
	            case PLATFORM_STRING_ANDROID:
	                return platformString;
	            default:
	                return PLATFORM_STRING_OTHER;
	        }
		}
	}
}
