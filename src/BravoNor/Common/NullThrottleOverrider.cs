/*
 * Null implementation of ThrottleOverrider that does nothing: no override is ever set, so
 * IsOverrideSet always returns false and GetOverrideValue always returns 0.
 */
namespace BravoNor.Common
{
    public class NullThrottleOverrider : ThrottleOverrider
    {
        
        public NullThrottleOverrider() { }

        public void ClearAllOverrides()
        {
            
        }

        public void ClearOverride(string throttleKey)
        {
            
        }

        public bool IsOverrideSet(string throttleKey)
        {
            return false;
        }

        public float GetOverrideValue(string throttleKey)
        {
            return 0;
        }

        public void SetOverride(string throttleKey, float value)
        {
            
        }
    }
}
