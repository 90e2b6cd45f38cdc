using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds textures per content type and url, each with a reference count; a texture is destroyed
/// once its count falls to zero.
/// </summary>
public class DynamicImageCache
{

    #region Concrete Accessors

    private static DynamicImageCache sInstance = null;
    public static DynamicImageCache Instance
    {
        get 
        {
            if (sInstance == null)
            {
                // Create the instance of the cache
                sInstance = new DynamicImageCache();
            }

            return sInstance;
        }
    }

    #endregion Concrete Accessors

    #region Concrete Methods

    public DynamicImageCache()
    {
        // Create the necessary dictionaries.
        mDynamicImageCache = new Dictionary<ServerContentType, Dictionary<string, Texture2D>>();
        // AddTexture always creates both inner dictionaries for a type together, so the count
        // dictionary can be indexed once the texture dictionary holds the url.
        mDynamicImageRefCount = new Dictionary<ServerContentType, Dictionary<string, int>>();
    }

    public bool HasTexture(string url, ServerContentType type)
    {
        // This method only returns true if the url has been 
        // stored in the cache.
        if (mDynamicImageCache.ContainsKey(type))
        {
            // Only checks presence; the reference count is not changed, so no ReleaseTexture is
            // needed.
            return mDynamicImageCache[type].ContainsKey(url);
        }

        return false;
    }

    /// <summary>
    /// Get a Texture that has been stored in the cache. If the Texture is
    /// present then this method increments the references count by one.
    /// Because of this, release the texture back into the cache using the
    /// ReleaseTexture() method.
    /// </summary>
    /// <param name="url">The url that was used to load the Texture.</param>
    /// <param name="type">The content type.</param>
    /// <returns>The Texture, otherwise null if no Texture found.</returns>
    public Texture2D GetTexture(string url, ServerContentType type)
    {
            if (mDynamicImageCache.ContainsKey(type) && mDynamicImageCache[type].ContainsKey(url))
            {
                // Every successful get must be matched by one ReleaseTexture, or the texture is
                // never destroyed.
                mDynamicImageRefCount[type][url]++;
                return mDynamicImageCache[type][url];

            }

        return null;
    }

    /// <summary>
    /// This method releases a Texture that has been held for use. This call decreases
    /// the reference count of the texture in the cache resulting in it being
    /// deleted when the reference count reaches 0.
    /// NOTE: If the Texture is not referenced in the cache then this method has
    /// no effect.
    /// </summary>
    /// <param name="url">The url of the Texture that has been used to load it.</param>
    /// <param name="type">The content type.</param>
    public void ReleaseTexture(string url, ServerContentType type)
    {
        if (mDynamicImageCache.ContainsKey(type) && mDynamicImageCache[type].ContainsKey(url))
        {
            mDynamicImageRefCount[type][url]--;
            // The adder's reference counts as one, so the texture dies only after the adder and
            // every getter have released it. Later releases of the same url do nothing, because
            // the url is gone from the texture dictionary.
            if (mDynamicImageRefCount[type][url] <= 0)
            {
                // Kill the texture in the cache, setting our reference counting to zero.
                Object.Destroy(mDynamicImageCache[type][url]);
                mDynamicImageCache[type][url] = null;
                mDynamicImageCache[type].Remove(url);
                // The count entry stays at 0 rather than being removed; a later AddTexture for the
                // url resets it to 1.
                mDynamicImageRefCount[type][url] = 0;
            }
        }
    }

    /// <summary>
    /// This method adds a new texture to the cache with the key(string) to add it's 
    /// retrieval with a call to GetTexture. Another useful thing about this call is
    /// it also sets the reference count to 1 so the texture will not be deleted until
    /// it has been released with ReleaseTexture.
    /// </summary>
    /// <param name="url">The url theis Texture was loaded from</param>
    /// <param name="type">The content type</param>
    /// <param name="texture">The texture to be added to the cache.</param>
    /// <returns>True is this was a new texture, otherwise false.</returns>
    public bool AddTexture(string url, ServerContentType type, Texture2D texture)
    {
        if (!mDynamicImageCache.ContainsKey(type))
        {
            mDynamicImageCache[type] = new Dictionary<string, Texture2D>();
            mDynamicImageRefCount[type] = new Dictionary<string, int>();
        }

        // Check if the Texture has already been stored and return false if so.
        if (mDynamicImageCache[type].ContainsKey(url))
            return false;

        // Store the texture in the dictionary and initialize the reference count to 1.
        mDynamicImageCache[type][url] = texture;
        mDynamicImageRefCount[type][url] = 1;

        // True means the cache took the texture along with the adder's reference. On a duplicate
        // url the passed texture was not stored or counted, so the caller still owns it.
        return true;
    }

    #endregion Concrete Methods

    #region Concrete Members

    private Dictionary<ServerContentType, Dictionary<string, Texture2D>> mDynamicImageCache;
    private Dictionary<ServerContentType, Dictionary<string, int>> mDynamicImageRefCount;

    #endregion Concrete Members
}
