using System;
using UnityEngine;

/// <summary>
/// This is a convenient place to put all global content paths and configuration information like size limits and url.
/// So anything related to paths in the System services or to set in the network configuration from the dev tools can go here.
/// </summary>
public class ServerConfig
{
    #region Concrete Methods

    /// <summary>
    /// Every path is built under the same base, bucket and directory, and the result always starts
    /// with "http", so SetFilename always takes the download branch.
    /// </summary>
    public static string CalculatePath(ServerContentType type, string filename)
    {
        string url = "https://content-dev.example";
        string bucket = "nimble_files";
        string directory = "images/inbox"; 

        // Joins the four parts with '/': filename "a.png" becomes
        // base/nimble_files/images/inbox/a.png.
        return (String.Format("{0}/{1}/{2}/{3}", url, bucket, directory, filename));
    }
    
    public static ThreadPriority GetTypePriority(ServerContentType type)
    {
        return ThreadPriority.Normal;
    }

    #endregion Concrete Methods    
}
