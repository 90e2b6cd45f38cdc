/*
 * Helpers for bridge errors: success means a null or empty error, errors format as one line, and
 * reflection builds a default error.
 */
using System.Reflection;

namespace IxlaRia
{
	internal static class NimbleErrorUtilities
	{
		public static bool IsSuccess(this NimbleBridge_Error response)
		{
			return response == null ||response.IsNull();
		}

		public static string ConvertToString(this NimbleBridge_Error response)
		{
			return "Error #" + response.GetCode().ToString() + " reason: " + response.GetReason() + " domain: " + response.GetDomain();
		}

		public static NimbleBridge_Error CreateDefaultError()
		{
			// Finds the non-public parameterless constructor; if there is none, GetConstructor
			// yields null and Invoke fails.
			ConstructorInfo noParameters = typeof(NimbleBridge_Error).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
			return (NimbleBridge_Error)noParameters.Invoke(null);
		}
	}
}
