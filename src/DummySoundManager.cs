/*
 * Implements the sound manager interface with members that do nothing, so code running without
 * audio can call the same interface it uses with the real manager. Every void member returns at
 * once, every timing query returns zero, and no state is kept between calls.
 */
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

/// <summary>
/// Represents a sound manager that does nothing, but is used in headless mode to avoid the need to 
/// check for null in every call.
/// </summary>
public class DummySoundManager : SoundManagerInterface
{
    public void GameObjectStatUpdate(AudioRTPCList _statType, int _currentValue, GameObject _target)
    {          
    }

    public void GameObjectStatUpdate(AudioRTPCList _statType, float _currentValue, GameObject _target)
    {
    }

    public void GenericSoundEvent(string EventName, GameObject EventObject = null)
    {
    }

    /// <summary>
    /// This and the seven timing queries below all return zero; no music clock is tracked here, so
    /// there is no beat or bar to measure from.
    /// </summary>
    public float GetNextBarDuration()
    {
        return 0;
    }

    public float GetNextBeatDuration()
    {
        return 0;
    }

    public float GetNextHalfBarDuration()
    {
        return 0;
    }

    public float GetNextHalfBeatDuration()
    {
        return 0;
    }

    public float GetTimeUntilNextBar()
    {
        return 0;
    }

    public float GetTimeUntilNextBeat()
    {
        return 0;
    }

    public float GetTimeUntilNextHalfBar()
    {
        return 0;
    }

    public float GetTimeUntilNextHalfBeat()
    {
        return 0;
    }

    public void GlobalStatUpdate(AudioRTPCList _statType, int _currentValue)
    {
    }

    public void GlobalStatUpdate(AudioRTPCList _statType, float _currentValue)
    {
    }

    /// <summary>
    /// Loads no banks; the real manager forwards this call to the bank manager, which this class
    /// never touches.
    /// </summary>
    public void LoadInitialSoundBanks()
    {
    }

    public void MusicEvent(FactionType _factionType)
    {
    }

    public void OnStateChanged()
    {
    }

    public void PlayLaneCombatEffectAnimationSound(string playableType, FactionType faction, string guid, string stateName, GameObject card)
    {
    }

    public void PostAudioEvent(AudioEventParameters eventParameters)
    {
    }

    public void SetAudioAux(GameObject _object, float volume, SoundManager.AudioAuxType aux)
    {
    }

    public void SetGamePhase(string phaseName)
    {
    }

    public void SetHeroHealth(bool isLocal, int healthRemaining)
    {
    }

    public void SetRtpc(string rtpcId, float value)
    {
    }

    public void StartNewLaneCombat(int laneId)
    {
    }

    /// <summary>
    /// No coroutine is started, so no pan value is ever sent for the object.
    /// </summary>
    public void StartPanPositionCoroutine(GameObject _object)
    {
    }
}
