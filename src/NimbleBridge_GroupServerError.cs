/*
 * Holds only the domain string that labels group server errors.
 */
#pragma warning disable 1591

public class NimbleBridge_GroupServerError
{
	public const string ERROR_DOMAIN = "GroupServerError";
}
#pragma warning restore 1591
