/*
 * Pins a managed object in memory while the instance lives; converting the instance to IntPtr
 * gives the pinned object's address, which is valid only until Dispose frees the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace BravoNor.Common
{
    public class AutoPinner : IDisposable
    {
        private GCHandle PinnedArray;

        public AutoPinner(object managedObject)
        {
            PinnedArray = GCHandle.Alloc(managedObject, GCHandleType.Pinned);
        }

        public void Dispose()
        {
            PinnedArray.Free();
        }

        public static implicit operator IntPtr(AutoPinner autoPinner)
        {
            return autoPinner.PinnedArray.AddrOfPinnedObject();
        }
    }
}
