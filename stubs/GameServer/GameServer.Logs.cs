// Stands in for the product's log server, which takes the log files players upload from the
// upload-log screen: a POST to /dev/v1/s3/<id> is kept under that id, its body as it was sent, and
// answered 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GameServer
{
    public partial class GameServer
    {
        private const string LOG_PATH = "/dev/v1/s3/";

        private readonly Dictionary<string, string> UploadedLogs = new Dictionary<string, string>();

        /// <summary>
        /// The body of the log uploaded under the id, or null when none was.
        /// </summary>
        public string UploadedLog(string id)
        {
            lock (Lock)
            {
                string body;
                return UploadedLogs.TryGetValue(id, out body) ? body : null;
            }
        }

        private bool ServeLog(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod != "POST" || !path.StartsWith(LOG_PATH) || path.Length == LOG_PATH.Length)
            {
                return false;
            }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            lock (Lock)
            {
                UploadedLogs[Uri.UnescapeDataString(path.Substring(LOG_PATH.Length))] = body;
            }
            try
            {
                context.Response.StatusCode = 200;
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
