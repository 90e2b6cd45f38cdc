/// <summary>
/// Sets the music and effects volumes (0 to 100, as the settings sliders keep them) on the sound
/// engine's volume parameters.
/// </summary>
public class MixManager
{
    private const string MUSIC_VOLUME_RTPC = "Volume_Music";
    private const string SFX_VOLUME_RTPC = "Volume_SFX";

    static MixManager Instance = null;

    public static MixManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = new MixManager();
        }
        return Instance;
    }

    public void SetMusicVolume(float volume)
    {
        AkSoundEngine.SetRTPCValue(MUSIC_VOLUME_RTPC, volume);
    }

    public void SetSFXVolume(float volume)
    {
        AkSoundEngine.SetRTPCValue(SFX_VOLUME_RTPC, volume);
    }
}
