using System.Collections.Generic;

/// <summary>
/// This class manages all content requests.
/// In order to begin a resource RESTful HTTP request,
/// call the ServerContentManager.Begin(ServerContent)
/// method passing in a ServerContent object and calling
/// the methods on that class to actually load a Server hosted
/// resource.
/// </summary>
public class ServerContentManager : SpawningSingletonMonoBehaviour<ServerContentManager>
{
    #region Interface Accessors

    public Dictionary<uint, ServerContent> ExecutingContent
    {
        get { return mExecutingContent; }
    }

    #endregion Interface Accessors

    #region Concrete Methods

    /// <summary>
    /// The lock lets callers queue from other threads; the request only joins the executing set on
    /// the next Update.
    /// </summary>
    public void Begin(ServerContent serverContent)
    {
        lock (mPendingContent)
        {
            mPendingContent.Add(serverContent);
        }
    }

    public void Update()
    {
        lock (mPendingContent)
        {
            // Add all the pending operations to the pool which will be updated
            foreach (ServerContent item in mPendingContent)
            {
                // The indexer replaces an entry whose id is already executing, such as one object
                // queued twice before it finished.
                mExecutingContent[item.ID] = item;
            }
            mPendingContent.Clear();
        }

        // Invoke all the updates for the Server content objects still in the 
        // pool
        foreach (ServerContent item in mExecutingContent.Values)
        {
            // Completed items are collected and removed after the loop, because removing from a
            // dictionary while enumerating it throws.
            item.Update();
            if (!item.InProgress)
            {
                // Add all the completed requests to the array list which will
                // be used for cleanup.
                mCompletedContent.Add(item);
            }
        }

        // Cleaup the completed requests.
        foreach (ServerContent item in mCompletedContent)
        {
            mExecutingContent.Remove(item.ID);
        }
        mCompletedContent.Clear();
    }
    #endregion Concrete Methods

    #region Singleton Methods

    internal uint AllocateNextId()
    {
        lock (this)
        {
            // Ids start at 1; the uint wraps to 0 after 4294967295.
            return ++mNextId;
        }
    }

    #endregion Singleton Methods

    #region Concrete Members

    private uint mNextId;
    private List<ServerContent> mPendingContent = new List<ServerContent>();
    private Dictionary<uint, ServerContent> mExecutingContent = new Dictionary<uint, ServerContent>();
    private List<ServerContent> mCompletedContent = new List<ServerContent>();

    #endregion Concrete Members
}
