/*
 * Adapts a bridge error object to the HeroesNimbleError interface by forwarding each query to it,
 * with the code cast to int. GetCause wraps the bridge's cause in a fresh wrapper on every call,
 * so a cause chain is walked one wrapper at a time, and IsNull tells whether an error is present.
 */
namespace BravoNor.Application
{
    public class HeroesNimbleErrorWrapper : HeroesNimbleError
    {
        private readonly NimbleBridge_Error NimbleBridgeError;
        
        public HeroesNimbleErrorWrapper(NimbleBridge_Error error)
        {
            NimbleBridgeError = error;
        }
        
        public bool IsNull()
        {
            return NimbleBridgeError.IsNull();
        }

        public int GetCode()
        {
            return (int)NimbleBridgeError.GetCode();
        }

        public string GetReason()
        {
            return NimbleBridgeError.GetReason();
        }

        public HeroesNimbleError GetCause()
        {
            return new HeroesNimbleErrorWrapper(NimbleBridgeError.GetCause());
        }

        public string GetDomain()
        {
            return NimbleBridgeError.GetDomain();
        }
    }
}
