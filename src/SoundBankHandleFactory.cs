using BravoNor.Multiplayer.Config;

/// <summary>
/// Creates new instances of <see cref="SoundBankHandle"/>.
/// </summary>
public class SoundBankHandleFactory
{
    // Globals.
    private string RootPath = null;

    /// <summary>
    /// Gets or sets the platform provider.
    /// </summary>
    [Inject]
    public PlatformProvider PlatformProvider { private get; set; }

    /// <summary>
    /// Runs after injection, so PlatformProvider is set before the root path is built.
    /// </summary>
    [PostConstruct]
    public void Init()
    {
        // For example, platform string "X" gives the root "Audio/X/".
        RootPath = string.Format("Audio/{0}/", PlatformProvider.GetCurrentPlatformString());
    }

    /// <summary>
    /// Creates a new instance of <see cref="SoundBankHandle"/>.
    /// </summary>
    /// <param name="bank">The name of the sound bank to load.</param>
    /// <param name="shouldAsyncLoad">Indicates whether the sound bank should be loaded asynchronously.</param>
    public SoundBankHandle Create(string bank, bool shouldAsyncLoad)
    {
        // The bank name is added directly, so it must carry any extension the loader expects.
        string assetPath = RootPath + bank;

        if (shouldAsyncLoad)
        {
            return new AsyncSoundBankHandle(assetPath);
        }
        else
        {
            return new SynchronousSoundBankHandle(assetPath);
        }
    }
}
