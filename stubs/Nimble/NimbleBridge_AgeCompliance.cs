// Stands in for the platform SDK's (Nimble) age compliance module, whose bridge in the game
// (001_BravoNor/src/NimbleBridge_AgeCompliance.cs) calls into the SDK's native library, which is not
// here. It keeps the current user's birthdate for the run and answers the COPPA question from it:
// a user of 13 or older needs no parental consent.
using System;

public class NimbleBridge_AgeCompliance
{
	private const int COPPA_AGE = 13;

	private static DateTime? birthdate;

	public static void setBirthdate(DateTime birthdate)
	{
		NimbleBridge_AgeCompliance.birthdate = birthdate;
	}

	public static Nullable<DateTime> getBirthdate()
	{
		return birthdate;
	}

	public static bool isBirthdateCOPPACompliant(DateTime birthdate)
	{
		return birthdate.AddYears(COPPA_AGE) <= DateTime.Now;
	}
}
