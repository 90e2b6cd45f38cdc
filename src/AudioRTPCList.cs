/// <summary>
/// The sound engine's game parameters (RTPCs) the game sets.
/// </summary>
public enum AudioRTPCList
{
    COMBAT_ACTIVELANE_RTPC,
    CURRENTENEMYHEALTH,
    CURRENTPLAYERHEALTH,
    DAMAGEACTIONSTARTEDRTPC,
    METACARDSLASTDRAWNATTACKRTPC,
    METACARDSLASTDRAWNDEFENSERTPC,
    METACARDSLASTDRAWNTYPERTPC,
    METACARDSLASTPLAYEDATTACKRTPC,
    METACARDSLASTPLAYEDDEFENSERTPC,
    METACARDSLASTPLAYEDTYPERTPC,
    OBJECTSPEEDRTPC,
    OBJECTVELOCITYRTPC,
    OPPONENTRESOURCEREMAININGRTPC,
    OPPONENTSIDEKICKSNUMBERINPLAYRTPC,
    PLAYERRELATIVEHEALTH_TRANSPOSE,
    PLAYERRESOURCEREMAININGRTPC,
    PLAYERSIDEKICKSNUMBERINPLAYRTPC,
    PVPCOUNTDOWNTIMERRTPC,
    SECONDSSINCELASTACTION,
    TOTALSIDEKICKSNUMBERINPLAYRTPC,
}

public static class AudioRTPCListExtensions
{
    /// <summary>
    /// The sound engine's id for a parameter: the 32-bit FNV-1 hash of its lower-case name.
    /// </summary>
    public static uint ToID(this AudioRTPCList rtpc)
    {
        uint hash = 2166136261;
        foreach (char c in rtpc.ToString().ToLowerInvariant())
        {
            hash = unchecked(hash * 16777619) ^ (byte)c;
        }
        return hash;
    }
}
