/// <summary>
/// Holds the bundle version string and its integer version code as static fields.
/// </summary>
public class CurrentBundleVersion
{
	public static readonly string Version = "1.14.13";

	public static readonly int VersionCode = 110;
}
