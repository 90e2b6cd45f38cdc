/*
 * Limits how often a tutorial shows: once per user, once per session, or without limit.
 */
namespace BravoNor.Tutorial
{
    public enum TutorialSeenLimit
    {
        OncePerUser,
        OncePerSession,
        Unlimited
    }
}
