/*
 * View lifecycle actions plus one failure case for Nimble data submission.
 */
namespace IxlaRia
{
    public enum SocialViewAction
    {
        Loaded,
        Visible,
        Completed,
        FailureNimbleSubmitData
    }
}
