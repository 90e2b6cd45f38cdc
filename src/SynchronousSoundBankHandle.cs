using BravoNor;
using BravoNor.Engine;
using UnityEngine;

/// <summary>
/// Loads a sound bank at once: the asset is read in the Load call and the bank is loaded from its
/// memory, which stays held until Unload.
/// </summary>
public class SynchronousSoundBankHandle : SoundBankHandle
{
    private readonly string AssetPath = null;

    private ResourceLoader Loader = null;
    private TextAsset Asset = null;
    private uint BankId = 0;
    private bool IsUnloaded = false;

    public SynchronousSoundBankHandle(string assetPath)
    {
        AssetPath = assetPath;
    }

    public void Load(ResourceLoader loader, ChannelLogger logger)
    {
        Loader = loader;
        Asset = Loader.LoadResource<TextAsset>(AssetPath);
        if (null == Asset)
        {
            logger.LogWarning("AUDIO", string.Format("Failed to load sound bank asset {0}", AssetPath));
            return;
        }

        AKRESULT result = AkSoundEngine.LoadBank(Asset.Address, Asset.Size, out BankId);
        if (result != AKRESULT.AK_Success)
        {
            logger.LogWarning("AUDIO", string.Format("Failed to load sound bank {0}, result: {1}", AssetPath, result));
            Unload();
        }
    }

    /// <summary>
    /// Runs once; the bank is released before the asset whose memory it uses.
    /// </summary>
    public void Unload()
    {
        if (!IsUnloaded)
        {
            if (null != Asset)
            {
                AkSoundEngine.UnloadBank(BankId, Asset.Address);
                Asset = null;
                Loader.UnloadAsset(AssetPath);
            }

            IsUnloaded = true;
        }
    }
}
