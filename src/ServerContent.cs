using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// This class loads a resource, such as a texture or a prefab, from the local Resources asset folder or 
/// over HTTP using a URL. 
/// </summary>
public class ServerContent
{
    #region Concrete Methods

    /// <summary>
    /// Called when the resource has been loaded into memory.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="resource"></param>
    public delegate void ResourceLoadedHandler(ServerContent sender, object resource);
    public event ResourceLoadedHandler ResourceLoaded;

    /// <summary>
    /// Called when the resource has been downloaded from the specified URL.
    /// This does not mean that it has been instantiated into memory.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="request"></param>
    public delegate void DownloadedHandler(ServerContent sender, WWW request);
    public event DownloadedHandler Downloaded;

    /// <summary>
    /// Called when the resource load has started.
    /// </summary>
    /// <param name="sender"></param>
    public delegate void LoadStartedHandler(ServerContent sender);
    public event LoadStartedHandler LoadStarted;

    /// <summary>
    /// Called when the resource failed to load.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="request"></param>
    public delegate void LoadErrorHandler(ServerContent sender, WWW request);
    public event LoadErrorHandler LoadError;

    /// <summary>
    /// Default Constructor. Unique ID is supplied from a base class so this object
    /// cannot do anything without the services available
    /// </summary>
    public ServerContent()
    {
        // Needs the manager to exist. Ids increase by one per object, so their order is the order
        // of creation.
        ID = ServerContentManager.Instance.AllocateNextId();
    }
    /// <summary>
    /// Check if the Server Content object is valid in its current configuration
    /// </summary>
    /// <returns></returns>
    public static bool IsValid()
    {
        return ServerContentManager.Instance != null;
    }

    /// <summary>
    /// Text representing the path to a resource locally or remotely
    /// </summary>
    /// <param name="type"></param>
    /// <param name="filename"></param>
    /// <returns></returns>
    private string GetPath(ServerContentType type, string filename)
    {
        return ServerConfig.CalculatePath(type, filename);
    }

    /// <summary>
    /// Public method to request a resource by name
    /// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
    public void SetFilename(ServerContentType type, string name, bool reset = false)
    {
        // A repeat request for the same file and type is ignored unless reset is true.
        if (reset || Filename != name || type != ContentType)
        {
            ContentType = type;
            Filename = name;

            // Fires even when the name is empty and nothing is loaded.
            OnLoadStarted();

            ThreadPriority priority = ServerConfig.GetTypePriority(type);

            // An empty name stops here without queuing; a null name throws on Length.
            if (name.Length > 0)
            {
                // See if it is a URL request or a local resource request

                mURL = GetPath(ContentType, Filename);

                if (mURL != null)
                {
                    // The "http" prefix also matches "https" urls.
                    if (mURL.StartsWith("http"))
                    {
                        // It's an HTTP request
                        BeginDownload(mURL, priority);
                    }
                    else
                    {
                        // Use the Unity Resource manager
                        BeginLoadLocal();
                    }

                    // Only queued here; the manager starts polling this object on its next Update.
                    ServerContentManager.Instance.Begin(this);
                }
                else
                {
                    Debug.LogWarning(String.Format("Unable to get the URL and start downloading the filename '{0}' of type '{1}'.", 
                        name, type.ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Public method to request a resource from a specified
    /// URI.
    /// </summary>
    /// <param name="url"></param>
    public void SetUrl(string url, bool reset = false)
    {
        // mURL is also set by SetFilename, so a url equal to the last computed path is skipped
        // unless reset is true.
        if (reset || mURL != url)
        {
            // Clearing the filename makes a later SetFilename with the previous name load again.
            Filename = null;

            OnLoadStarted();

            if (url.Length > 0)
            {
                mURL = url;

                if (mURL.StartsWith("http"))
                {
                    // Direct urls always download at Normal priority.
                    BeginDownload(mURL);
                }
                else
                {
                    // Use the Unity Resource manager
                    BeginLoadLocal();
                }

                ServerContentManager.Instance.Begin(this);
            }
        }
    }

    private void BeginDownload(string url, ThreadPriority priority = ThreadPriority.Normal)
    {
        mInProgress = true;
        mLocalLoad = null;
        mDownload = new WWW(url);
        mDownload.threadPriority = priority;
    }

    public void CancelRequest()
    {
    }

    private void BeginLoadLocal()
    {
        mInProgress = true;
        mDownload = null;
        mLocalLoad = LoadLocal(mURL);
    }

    private IEnumerator LoadLocal(string filename)
    {
        mInProgress = false;
        mDownload = null;

        if (filename.StartsWith("file://") || filename.StartsWith("jar:"))
        {
            // We have to import specifically from a file location not just the current directory
            // This is due to the Android assets being in the Jar file. We need to use a the Jar file
            // location and then the asset file path.

            Debug.LogWarning("Requesting local server content asset at " + filename);

            WWW www = new WWW(filename);
            yield return www;

            if (www == null || !String.IsNullOrEmpty(www.error))
            {
                if (www != null)
                {
                    Debug.LogWarning("ServerContent.Load error: " + filename + " " + www.error);
                }
                www.Dispose();
                yield break;
            }

            OnResourceLoaded(www);

            www.Dispose();
        }
        else
        {
            // Strip out the extention from the filename
            string extension = System.IO.Path.GetExtension(filename);
            // Resources.Load takes paths without an extension: "icons/star.png" becomes
            // "icons/star".
            filename = filename.Substring(0, filename.Length - extension.Length);

            // Use the regular Resources loading method
            object resource = Resources.Load(filename);
            OnResourceLoaded(resource);
        }
    }

    // After request for asset loading callback
    private void OnResourceLoaded(object resource)
    {
        if (ResourceLoaded != null)
        {
            ResourceLoaded(this, resource);
        }
    }

    // After request for download from given URL
    private void OnDownloaded(WWW request)
    {
        if (Downloaded != null)
        {
            Downloaded(this, request);
        }
    }

    // On Load Start
    private void OnLoadStarted()
    {
        if (LoadStarted != null)
        {
            LoadStarted(this);
        }
    }

    // On Download Error
    private void OnDownloadError(WWW request)
    {
        // Logs the url, the error and any response headers before notifying listeners.
        StringBuilder debug = new StringBuilder();

        debug.AppendFormat("ServerContent error - {0}\n", mURL);
        debug.AppendFormat("REQUEST COMPLETED Error: {0}\n", request.error);

        if (request.responseHeaders.Count == 0)
        {
            debug.Append("RESPONSE: Null response\n");
        }
        else if (request.responseHeaders != null)
        {
                foreach (KeyValuePair<string, string> pair in request.responseHeaders)
            {
                debug.AppendFormat("RESPONSE: HEADER: {0} : {1}\n", pair.Key, pair.Value);
            }
        }
        Debug.Log(debug.ToString());

        // State is cleared before LoadError fires, so handlers see the request as finished.
        mDownload = null;
        mInProgress = false;

        if (LoadError != null)
        {
            LoadError(this, request);
        }
    }

    /// <summary>
    /// This method is called by the server content manager to 
    /// update each server content manager which is in progress
    /// </summary>
    /// <remarks>
    /// With the previous incarnation of this system each
    /// server content object had its own update but this was
    /// causing a big performance drain when the server content
    /// objects were not complete, so now the manager calls
    /// this and all the completed events are fired and then
    /// completed requests are removed from the manager.
    /// </remarks>
    public void Update()
    {
        // Called by the manager on every frame. For a finished download exactly one of Downloaded
        // or LoadError fires, then InProgress turns false and the manager drops this object.
        if (mInProgress)
        {
            if (mDownload != null)
            {
                // We are downloading a url
                if (mDownload.isDone)
                {
                    if (String.IsNullOrEmpty(mDownload.error))
                    {
                        // Listeners get the raw WWW; turning it into a texture or other object is
                        // up to them.
                        OnDownloaded(mDownload);
                    }
                    else
                    {
                        OnDownloadError(mDownload);
                    }
                    mInProgress = false;
                }


            }
            else if (mLocalLoad != null)
            {
                // Step the local load, waiting on any pending file request it yields.
                WWW pending = mLocalLoad.Current as WWW;
                if (pending == null || pending.isDone)
                {
                    mInProgress = mLocalLoad.MoveNext();
                    if (!mInProgress)
                    {
                        mLocalLoad = null;
                    }
                }
            }
        }
    }
    #endregion Concrete Methods

    #region Concrete Members

    public static readonly int RETRY_COUNT = 5;

    public ServerContentType ContentType;
    private WWW mDownload;
    private IEnumerator mLocalLoad;
    private bool mInProgress;
    private string mURL;
    private string Filename = string.Empty;

    #endregion Concrete Members


    #region Interface Accessors

    public bool InProgress
    {
        get { return mInProgress; }
        // The manager removes this object on the first Update where this is false.
        set { mInProgress = value; }
    }

    /// <summary>
    /// This is a unique identifier version of a hash key for
    /// this server content, it also gives an insight to the
    /// order the requests were created
    /// </summary>
    public uint ID { get; private set; }

    #endregion Interface Accessors
}
