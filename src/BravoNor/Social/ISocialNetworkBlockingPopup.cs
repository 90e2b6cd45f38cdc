/*
 * A popup that handles the back button and can be closed.
 */
namespace BravoNor.Social
{
    public interface ISocialNetworkBlockingPopup
    {
        void OnBackPressed();
        void Close();
    }
}
