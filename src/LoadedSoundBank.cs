/// <summary>
/// Represents a sound bank that has been loaded.
/// </summary>
public class LoadedSoundBank
{
    // State.
    public SoundBankHandle Handle = null;
    /// <summary>
    /// Starts at 1 because the first load is the first reference; SoundBankManager increments this
    /// on each later load.
    /// </summary>
    public int RefCount = 1;

    /// <summary>
    /// Initialize a new instance of <see cref="LoadedSoundBank/>.
    /// </summary>
    /// <param name="handle">The handle to the loading sound bank.</param>
    public LoadedSoundBank(SoundBankHandle handle)
    {
        Handle = handle;
    }

    /// <summary>
    /// Unloads the sound bank.
    /// </summary>
    public void Unload()
    {
        // Unloads right away whatever the RefCount; callers decide when the count allows it.
        Handle.Unload();
    }
}
