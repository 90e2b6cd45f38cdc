/*
 * Process-wide static holders for the chosen asset version and server version. They are null until
 * assigned, for example by DevAssetBundleVersionHandler.Handle.
 */
namespace BravoNor.Game
{
    public class CurrentAssetVersion
    {
        public static string Version = null;
        public static string ServerVersion = null;
    }
}
