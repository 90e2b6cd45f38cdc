using BravoNor;
using BravoNor.Engine;
using UnityEngine;

/// <summary>
/// Asynchronously loads and unloads a sound bank.
/// </summary>
public class AsyncSoundBankHandle : SoundBankHandle
{
    // Initial.
    private readonly string AssetPath = null;

    // State
    private ChannelLogger Logger = null;
    /// <summary>
    /// Kept so the asset can be unloaded through the same loader that loaded it.
    /// </summary>
    private ResourceLoader Loader = null;
    /// <summary>
    /// Stays set while the bank is loaded, because the engine reads the bank from this asset's
    /// memory.
    /// </summary>
    private TextAsset Asset = null;
    private uint BankId = 0;
    /// <summary>
    /// Makes Unload run only once, so the bank and asset are never released twice.
    /// </summary>
    private bool IsUnloaded = false;

    /// <summary>
    /// Initialize a new instance of <see cref="AsyncSoundBankHandle/>.
    /// </summary>
    /// <param name="assetPath">The path of the asset to load or unload.</param>
    public AsyncSoundBankHandle(string assetPath)
    {
        AssetPath = assetPath;
    }

    /// <summary>
    /// The asset loads asynchronously; the bank is loaded in HandleAssetLoaded once the asset
    /// arrives.
    /// </summary>
    public void Load(ResourceLoader loader, ChannelLogger logger)
    {
        Loader = loader;
        Logger = logger;
        Loader.LoadResourceAsync<TextAsset>(AssetPath, HandleAssetLoaded);
    }

    /// <summary>
    /// Handles the asset loaded.
    /// </summary>
    /// <param name="asset">The loaded asset.</param>
    private void HandleAssetLoaded(TextAsset asset)
    {
        Asset = asset;

        // The handle was unloaded before the asset arrived, so the asset is released without
        // loading the bank.
        if (IsUnloaded)
        {
            if (null != Asset)
            {
                UnloadAsset();
            }

            return;
        }

        // A null asset means the resource failed to load; no bank is loaded and nothing is left to
        // unload later.
        if (null != Asset)
        {
            LoadSoundBank();
        }
        else
        {
            Logger.LogWarning("AUDIO", string.Format("Failed to load sound bank asset {0}", AssetPath));
        }
    }

    /// <summary>
    /// Loads the sound bank into memory.
    /// </summary>
    private void LoadSoundBank()
    {
        // Loads the bank from the asset's memory, so the asset must not be unloaded while the bank
        // is in use.
        AKRESULT result = AkSoundEngine.LoadBank(Asset.Address, Asset.Size, out BankId);

        if (result != AKRESULT.AK_Success)
        {
            Logger.LogWarning("AUDIO", string.Format("Failed to load sound bank {0}, result: {1}", AssetPath, result));
            // Releases the asset after a failed bank load and marks the handle unloaded, so later
            // Unload calls do nothing.
            Unload();
        }
    }

    /// <summary>
    /// Handles the sound bank load once it completes.
    /// </summary>
    /// <param name="in_bankID">The ID of the loaded bank (mapped by AkSoundEngine from the passed bank name).</param>
    /// <param name="in_pInMemoryBankPtr">The pointer to the bank, after loading it (if there is a problem, in_eLoadResult is not AK_Success, and in_pInMemoryBankPtr is NULL).</param>
    /// <param name="in_eLoadResult">The result of the bank loading operation (AK_Success, AK_InvalidID, AK_InsufficientMemory, AK_Cancelled, AK_UnknownError).</param>
    /// <param name="in_memPoolId">The identifier of the memory pool in which in_pInMemoryBankPtr was allocated.</param>
    /// <param name="in_pCookie">The cookie that was given to AkBankManager::LoadBank().</param>
    private void OnSoundBankAsyncLoaded(
        uint in_bankID, 
        System.IntPtr in_pInMemoryBankPtr, 
        AKRESULT in_eLoadResult, 
        uint in_memPoolId, 
        object in_pCookie)
    {
        if (in_eLoadResult != AKRESULT.AK_Success)
        {
            Logger.LogWarning("AUDIO", string.Format("Failed to load sound bank {0}, result: {1}", AssetPath, in_eLoadResult));
            Unload();
        }
    }

    /// <summary>
    /// Unloads the sound bank and the asset allocated to store it in memory.
    /// </summary>
    public void Unload()
    {
        // Unload can be reached both from a failed load and from the owner, so it must stay
        // idempotent.
        if (!IsUnloaded)
        {
            if (null != Asset)
            {
                // The bank is unloaded before the asset because the bank still refers to the
                // asset's memory.
                UnloadSoundBank();
                UnloadAsset();
            }

            IsUnloaded = true;
        }
    }

    /// <summary>
    /// Unloads the asset.
    /// </summary>
    private void UnloadAsset()
    {
        // Cleared before the loader call so the asset is not treated as loaded if that call
        // throws.
        Asset = null;
        Loader.UnloadAsset(AssetPath);
    }

    /// <summary>
    /// Unloads the sound bank.
    /// </summary>
    private void UnloadSoundBank()
    {
        // Passes the same memory address the bank was loaded from.
        AKRESULT result = AkSoundEngine.UnloadBank(BankId, Asset.Address);

        if (result != AKRESULT.AK_Success)
        {
            Logger.LogWarning("AUDIO", string.Format("Failed to unload sound bank {0}, error: {1}", AssetPath, result));
        }
    }
}
