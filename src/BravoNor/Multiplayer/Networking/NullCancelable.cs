/*
 * Cancel does nothing and IsRetrying is always false. It holds no state, so the shared Instance
 * can be reused.
 */
namespace BravoNor.Multiplayer.Networking
{
    public class NullCancelable : Cancelable
    {
        public static readonly NullCancelable Instance = new NullCancelable();

        public void Cancel()
        { }

        public bool IsRetrying
        {
            get { return false; }
        }
    }
}
