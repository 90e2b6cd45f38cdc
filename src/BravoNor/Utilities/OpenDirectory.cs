using System.Diagnostics;

namespace BravoNor.Utilities
{
    public static class OpenDirectory
    {
        /// <summary>
        /// Hands the path to the OS as the file to start, which opens it with its default handler.
        /// </summary>
        public static void AtPath( string path )
        {
			Process process = new Process();
			// Configure the process using the StartInfo properties.
			process.StartInfo.FileName = path;
			process.Start();
        }
    }
}
