/*
 * Pairs a group error domain string with explicit numeric codes 100 to 108, so each code keeps its
 * value if members are reordered.
 */
#pragma warning disable 1591

public class NimbleBridge_GroupError
{
	public const string ERROR_DOMAIN = "GroupError";
	public enum Code {
		OBSOLETE_GROUP               = 100,
		NETWORK_SERVICE_NOT_READY    = 101,
		IDENTITY_SERVICE_NOT_READY   = 102,
		ENVIRONMENT_SERVICE_NOT_READY= 103,
		ENVIRONMENT_CONFIGURATION_MISSING = 104,
		UNEXPECTED_SERVER_RESPONSE_STRUCTURE = 105,
		JSON_PARSE_ERROR = 106,
		ROLE_DOESNT_EXIST = 107,
		GROUP_DOESNT_EXIST = 108,
	}
}
#pragma warning restore 1591
