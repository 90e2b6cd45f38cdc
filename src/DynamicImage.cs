/*
 * Shows a texture on the sibling Image, taken from DynamicImageCache when it is there and
 * otherwise fetched through a ServerContent request made by ContentType and name, or by explicit
 * URL. mCurrentImage names the texture currently held or requested. When no request is pending,
 * ReleaseTexture is called for it before a new name replaces it, and a finished download is added
 * to the cache under that name. mServerContent exists only while a request is in flight, with this
 * component's four handlers subscribed to it; OnServerContentComplete unsubscribes them and drops
 * it. Cleanup, which also runs on destroy, releases the cached name, destroys the created sprite
 * and cancels any pending request.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[AddComponentMenu("Carrot/DynamicImage")]
public class DynamicImage : MonoBehaviour 
{
	#region Editor Variables 

	/// <summary>
	/// Image to show if there is no image
	/// </summary>
	public Sprite DefaultSprite;

	/// <summary>
	/// Type of content to show.
	/// </summary>
	public ServerContentType ContentType;

	#endregion 

	public Color color 
	{ 
		// Before Awake has found the Image, the getter reports opaque white and the setter does
		// nothing.
		get { return mImage==null?new Color(1.0f, 1.0f, 1.0f, 1.0f):mImage.color; }
		set { if(mImage!=null)mImage.color=value;}
	}

	#region Private Members

	private ServerContent mServerContent = null;
	private Texture2D mTexture = null;
	private Sprite mSprite = null;
    private Image mImage = null;

	/// <summary>
	/// Counts consecutive failed downloads; it is compared with ServerContent.RETRY_COUNT and set
	/// back to zero by a successful download.
	/// </summary>
	private int mRetryCount = 0;

	private string mCurrentImage = string.Empty;
	#endregion

	#region MonoBehaviour

	// Use this for initialization
	void Awake () 
	{
		mImage = GetComponent<Image>();
	}

	void OnDestroy()
	{	
        Cleanup();
	}

	#endregion

	#region Public Methods

    public void Cleanup()
    {
        if (mImage != null)
        {
            mImage.sprite = null;
        }

        // ReleaseTexture is skipped while a request is pending, because this component has not yet
        // added or fetched that pending name from the cache.
        if (mServerContent == null)
            DynamicImageCache.Instance.ReleaseTexture(mCurrentImage, ContentType);

        if (mTexture != null)
		{
            mTexture = null;
		}

        if (mSprite != null)
        {
			// The sprite came from Sprite.Create in OnTextureReceived and is destroyed here, while
			// the texture is left to DynamicImageCache.
			Destroy(mSprite);
			mSprite = null;
		}
		
        mCurrentImage = string.Empty;

		if (mServerContent != null)
		{
			mServerContent.CancelRequest();
			// Unsubscribes from and drops the cancelled request, so later events from it no longer
			// reach this component.
			OnServerContentComplete();
		}
	}

	public void SetDynamicImage(string name, bool reset=false)
	{
		if (string.IsNullOrEmpty(name))
		{
			Debug.LogWarning("Trying to load a null or empty dynamic image URL");
			return;
		} 
		else if (mCurrentImage == name)
		{
			// Asking again for the name already shown or pending does nothing, so repeated calls
			// do not restart a download.
			return;
		}
		
		if (mServerContent == null)
			DynamicImageCache.Instance.ReleaseTexture(mCurrentImage, ContentType);
        
		mCurrentImage = name;

        // On a cache hit the texture is shown at once, and a pending request's handlers are
        // detached without cancelling the request.
        if (DynamicImageCache.Instance.HasTexture(name, ContentType))
		{
			OnServerContentComplete();
            OnTextureReceived(DynamicImageCache.Instance.GetTexture(name, ContentType));
            
            return;
		}

		if (mCurrentImage != string.Empty)
		{
			if (mServerContent != null)
			{
				mServerContent.CancelRequest();
			}
			
			OnServerContentComplete();
                        
			mServerContent = new ServerContent();
			mServerContent.Downloaded += this.OnDownloaded;
			mServerContent.ResourceLoaded += this.OnResourceLoaded;
			mServerContent.LoadStarted += this.OnLoadStarted;
			mServerContent.LoadError += this.OnDownloadError;
			
			// reset is passed to ServerContent along with the content type and name, and the
			// handlers subscribed above report the outcome.
			mServerContent.SetFilename(ContentType, name, reset);
		}
	}

	public void SetToDefaultSprite()
	{
        Cleanup();
		mImage.sprite = DefaultSprite;
	}

	protected void OnDownloadError(ServerContent sender, UnityEngine.WWW request)
	{
		if ((request != null) && (mRetryCount < ServerContent.RETRY_COUNT))
		{
			mRetryCount++;
			
			// mCurrentImage is cleared first because SetDynamicImage returns early for the current
			// name; the retry then cancels the failed request and starts a new one for the same
			// name.
			string currentUrl = mCurrentImage;
			mCurrentImage = string.Empty;
			
			this.SetDynamicImage(currentUrl, false);
			Debug.LogWarning("DynamicImage - Download Failed, retrying " + currentUrl);
		}
		else
		{
			Debug.LogWarning("DynamicImage - Download Failed, error " + mCurrentImage + " " + ((request == null || request.error == null) ? "unknown" : request.error));
		}
	}


	#endregion
    public void SetExplicitUrl(string url, bool reset=false)
    {
        if (mCurrentImage == url)
        {
            return;
        }

        if (mServerContent == null)
            DynamicImageCache.Instance.ReleaseTexture(mCurrentImage, ContentType);

        mCurrentImage = url;

        if (DynamicImageCache.Instance.HasTexture(url, ContentType))
        {
            OnServerContentComplete();
            OnTextureReceived(DynamicImageCache.Instance.GetTexture(url, ContentType));

            return;
        }

        if (mCurrentImage != string.Empty)
        {
            // Unlike SetDynamicImage, any pending request is not cancelled here before its
            // handlers are removed.
            OnServerContentComplete();

            mServerContent = new ServerContent();
            mServerContent.Downloaded += this.OnDownloaded;
            mServerContent.ResourceLoaded += this.OnResourceLoaded;
            mServerContent.LoadError += this.OnDownloadError;
            mServerContent.LoadStarted += this.OnLoadStarted;

            // The request is addressed by the raw URL, while the cache lookups above still use
            // ContentType.
            mServerContent.SetUrl(url, reset);
        }
    }
    public string GetCurrentImage()
    {
        return mCurrentImage;
    }

	private void OnServerContentComplete()
	{
		if (mServerContent != null)
		{
			mServerContent.Downloaded -= this.OnDownloaded;
			mServerContent.ResourceLoaded -= this.OnResourceLoaded;
			mServerContent.LoadError -= this.OnDownloadError;
			mServerContent.LoadStarted -= this.OnLoadStarted;
			mServerContent = null;
		}
	}

	/// <summary>
	/// Called when [downloaded].
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="request">Request.</param>
	protected void OnDownloaded(ServerContent sender, UnityEngine.WWW request)
	{
		// A successful response resets the retry count for later failures.
		mRetryCount = 0;

		if (request != null)
		{
			mTexture = request.texture;
			mTexture.name = request.url;
			mTexture.wrapMode = TextureWrapMode.Clamp;

            // When AddTexture returns false, the downloaded copy is destroyed and the texture the
            // cache holds under this name is shown instead.
            if (!DynamicImageCache.Instance.AddTexture(mCurrentImage, ContentType, mTexture))
            {
                Destroy(mTexture);
                mTexture = DynamicImageCache.Instance.GetTexture(mCurrentImage, ContentType);
            }

			if (mTexture != null)
			{
				OnTextureReceived(mTexture);
			}
			else
			{
				Debug.LogWarning(string.Format("Not a texture. Url: {0} Error: {1}", request.url, request.error));
			}
		}
		
		// This runs even for a null request, so the handlers are detached after every download
		// callback.
		OnServerContentComplete();
	}

	private void OnTextureReceived(UnityEngine.Texture2D texture)
	{
		// Any exception, for example from a null texture, is caught here and never reaches the
		// caller.
		try
		{
			Image image = GetComponent<Image>();
	
			if (image != null)
			{
                // The sprite covers the whole texture with a centred pivot.
                mSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                mSprite.name = texture.name;
                image.sprite = mSprite;

                // A missing or default UI material is replaced with a new material that uses the
                // Sprites/Default shader.
                if (image.material == null || image.material == Graphic.defaultGraphicMaterial)
                {
                    image.material = new Material(Shader.Find("Sprites/Default"));
                }
            }
		}
		catch
		{
		}
	}
	
	protected void OnResourceLoaded(ServerContent sender, object resource)
	{
		if (resource != null)
		{
			// A resource may be a Texture2D or a WWW; the as-cast gives null for other types, and
			// for a WWW the texture is read from the request.
			mTexture = resource as Texture2D;
			if (mTexture != null)
			{
				OnTextureReceived(mTexture);
			}
			
			if (resource is WWW)
			{
				mTexture = (resource as WWW).texture;
				OnTextureReceived(mTexture);
			}
		}
	}

	protected void OnLoadStarted(ServerContent sender)
	{
		Image image = GetComponent<Image>();
		if (image != null && DefaultSprite != null)
		{
			// While loading, DefaultSprite, when set, is shown as a placeholder.
			image.sprite = DefaultSprite;
		}
	}
}
