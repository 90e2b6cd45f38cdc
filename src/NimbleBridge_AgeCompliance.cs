using System;
using System.Runtime.InteropServices;

/// <summary>
/// Utilities for the age compliance module.
/// </summary>
public class NimbleBridge_AgeCompliance
{
	/// <summary>
	/// Sets the birthdate of the current user.
	/// </summary>
	[DllImport("NimbleCInterface")]
	private static extern void NimbleBridge_AgeCompliance_setBirthdate(double birthdate);

	/// <summary>
	/// Gets the birthdate of the current user, or 0 if no user is currently set.
	/// </summary>
	[DllImport("NimbleCInterface")]
	private static extern double NimbleBridge_AgeCompliance_getBirthdate();

	/// <summary>
	/// Determines whether a user with the specified birthdate requires parental consent according to COPPA.
	/// </summary>
	[DllImport("NimbleCInterface")]
	private static extern bool NimbleBridge_AgeCompliance_isBirthdateCOPPACompliant(double birthdate);

	/// <summary>
	/// Sets the birthdate of the current user.
	/// </summary>
	/// <param name='birthdate'>The birthdate of the new user.</param>
	public static void setBirthdate(DateTime birthdate) {
		// The native side takes the birthdate as a Unix timestamp in a double, converted by
		// MarshalUtility.
		NimbleBridge_AgeCompliance_setBirthdate(MarshalUtility.DateTimeToUnixTimeStamp(birthdate));
	}

	/// <summary>
	/// Gets the birthdate of the current user.
	/// </summary>
	/// <returns>The birthdate of the current user, or null if no user is currently set.</returns>
	public static Nullable<DateTime> getBirthdate() {
		Double timestamp = NimbleBridge_AgeCompliance_getBirthdate();
		// A stored timestamp of exactly 0 means no user, so a birthdate that converts to 0 also
		// reads back as null.
		if (timestamp == 0) {
			return null;
		}
		return MarshalUtility.UnixTimeStampToDateTime(timestamp);
	}

	/// <summary>
	/// Determines whether a user with the specified birthdate requires parental consent according to COPPA.
	/// </summary>
	/// <returns><c>true</c> if the user is COPPA compliant, i.e. does not require parental consent for data/information; otherwise, <c>false</c>.</returns>
	/// <param name='birthdate'>The birthdate of the user.</param>
	public static bool isBirthdateCOPPACompliant(DateTime birthdate)
	{
		// The native result is passed through as is: true means no parental consent is needed.
		return NimbleBridge_AgeCompliance_isBirthdateCOPPACompliant(MarshalUtility.DateTimeToUnixTimeStamp(birthdate));

	}
}
