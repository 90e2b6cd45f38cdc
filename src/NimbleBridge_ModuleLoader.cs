/// <summary>
/// Groups the static module-loading entry points. NimbleBridge_LifeCycleHelper.Awake calls four of
/// them in a fixed order after the configuration loads.
/// </summary>
public class NimbleBridge_ModuleLoader {
	
	public NimbleBridge_ModuleLoader () {
		
	}
	
	public static void LoadTracking2() {
	}
	
	public static void LoadSocialConnector() {
	}
	
	public static void LoadNexus2() {
	}
	
	public static void LoadMessaging() {
	}
	
	public static void LoadFriends2() {
	}
}
