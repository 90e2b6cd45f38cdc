/*
 * Stand-in for the platform SDK's native library "NimbleCInterface" (the C side of the NimbleBridge_*
 * DllImports: age compliance, application configuration, sign-in, friends, messaging, presence and
 * group notifications). It answers as the platform does with no account and no network: nobody is
 * signed in, nothing connects of its own accord, getters give "none" and each asynchronous call
 * answers its callback at once, on the calling thread, with the empty or "not connected" result.
 * Values that are set are kept and read back.
 *
 * Marshalling: a C# bool is a 4-byte BOOL (int here), strings are char* (UTF-8), out parameters are
 * pointers, delegates are cdecl function pointers, SafeHandle wrappers pass their handle (void*).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

/* ---- Age compliance ---------------------------------------------------------------------- */

/* Birthdate of the current user as a Unix timestamp in seconds; 0 = no user. */
static double current_birthdate = 0;

EXPORT void NimbleBridge_AgeCompliance_setBirthdate(double birthdate)
{
    current_birthdate = birthdate;
}

EXPORT double NimbleBridge_AgeCompliance_getBirthdate(void)
{
    return current_birthdate;
}

/* COPPA: a user under 13 years old today needs parental consent, so is not compliant. */
EXPORT int NimbleBridge_AgeCompliance_isBirthdateCOPPACompliant(double birthdate)
{
    time_t born = (time_t)birthdate;
    time_t now = time(NULL);
    struct tm b, n;
    int age;
    gmtime_r(&born, &b);
    gmtime_r(&now, &n);
    age = n.tm_year - b.tm_year;
    if (n.tm_mon < b.tm_mon || (n.tm_mon == b.tm_mon && n.tm_mday < b.tm_mday))
        age--;
    return age >= 13;
}
