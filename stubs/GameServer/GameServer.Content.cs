// Stands in for the game's content server (the asset-bundle CDN): it hands out the files of the
// GameServerContent folder beside the program by their path (GET /bundles/...), as they are.
using System;
using System.IO;
using System.Net;

namespace GameServer
{
    public partial class GameServer
    {
        private static readonly string ContentFolder = Path.Combine(AppContext.BaseDirectory, "GameServerContent") + Path.DirectorySeparatorChar;

        private static bool ServeContent(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            if (context.Request.HttpMethod != "GET" || !path.StartsWith("/bundles/"))
            {
                return false;
            }
            string file = Path.GetFullPath(Path.Combine(ContentFolder, path.TrimStart('/')));
            bool found = file.StartsWith(ContentFolder) && File.Exists(file);
            byte[] bytes = found ? File.ReadAllBytes(file) : new byte[0];
            try
            {
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception exception) when (exception is ObjectDisposedException || exception is HttpListenerException)
            {
                // The server was stopped, or the client went away.
            }
            return true;
        }
    }
}
