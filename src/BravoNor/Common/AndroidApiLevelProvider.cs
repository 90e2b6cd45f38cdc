/*
 * Reads the device's Android API level from Build.VERSION.SDK_INT through Unity's Java bridge.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class AndroidApiLevelProvider : IAndroidApiLevelProvider
    {
        public int GetApiLevel()
        {
            // The using block releases the Java class reference once the field is read.
            using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                return version.GetStatic<int>("SDK_INT");
            }
        }
    }
}
