/*
 * Treats a bridge error as real only when the reference is non-null and IsNull reports false.
 */
using BravoNor.Identity;

namespace BravoNor.Game
{
    public class NimbleErrorChecker
    {
        public NimbleErrorChecker()
        {
        }

        public virtual bool IsError(NimbleBridge_Error error)
        {
            return error != null && !error.IsNull();
        }
    }
}
