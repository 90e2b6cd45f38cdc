/*
 * Writes and reads an integer manifest version in a file at a fixed path, and caches the last
 * value read. Read must run before GetValue; otherwise GetValue logs an error, unless bundles are
 * simulated, and returns 0.
 */
using BravoNor.ContentDelivery;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class ManifestVersion
    {
        [Inject] public ChannelLogger Logger { private get; set; }

        private int? ReadVersion;

        public void Write(string text)
        {
            string fileContent = text;
            string filePath = AssetBundleManifestVersionPathsProvider.ManifestVersionFilePath;
            Common.AssetBundleUtilities.Write(filePath, fileContent);
        }

        public virtual int Parse(string text)
        {
            // Null becomes empty, so int.Parse throws FormatException rather than
            // ArgumentNullException; surrounding whitespace is accepted, e.g. "12\n" gives 12.
            text = text ?? string.Empty;
            return int.Parse(text);
        }

        public virtual int Read()
        {
            string filePath = AssetBundleManifestVersionPathsProvider.ManifestVersionFilePath;

            string fileContent = System.IO.File.ReadAllText(filePath);
            // The cache is updated only if reading and parsing both succeed.
            ReadVersion = Parse(fileContent);
            return ReadVersion.Value;
        }

        public virtual int GetValue()
        {
            if (!AssetBundlePrefs.SimulateBundles && !ReadVersion.HasValue)
            {
                Logger.LogError("DOWNLOADS", "Reading AssetVersion too soon!");
            }
            return ReadVersion.GetValueOrDefault();
        }
    }
}
