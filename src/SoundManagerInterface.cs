/*
 * Game audio control: loading the initial sound banks, posting named, music and combat events, and
 * setting aux volumes, game phases and RTPC values.
 */
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;
public interface SoundManagerInterface
{
    void LoadInitialSoundBanks();

    void OnStateChanged();

    /// <summary>
    /// EventObject defaults to null, so a caller can post an event without a game object.
    /// </summary>
    void GenericSoundEvent(string EventName, GameObject EventObject = null);

    void SetAudioAux(GameObject _object, float volume, SoundManager.AudioAuxType aux);

    void StartPanPositionCoroutine(GameObject _object);

    void MusicEvent(FactionType _factionType);

    void PlayLaneCombatEffectAnimationSound(string playableType, FactionType faction, string guid, string stateName, GameObject card);

    void SetGamePhase(string phaseName);

    void StartNewLaneCombat(int laneId);

    void PostAudioEvent(AudioEventParameters eventParameters);

    /// <summary>
    /// Each stat update has float and int overloads, either global or bound to a target game
    /// object.
    /// </summary>
    void GlobalStatUpdate(AudioRTPCList _statType, float _currentValue);

    void GlobalStatUpdate(AudioRTPCList _statType, int _currentValue);

    void GameObjectStatUpdate(AudioRTPCList _statType, float _currentValue, GameObject _target);

    void GameObjectStatUpdate(AudioRTPCList _statType, int _currentValue, GameObject _target);

    void SetHeroHealth(bool isLocal, int healthRemaining);

    void SetRtpc(string rtpcId, float value);

    /// <summary>
    /// Beat, half-beat, bar and half-bar each have a time-until-next query and a next-duration
    /// query, all returning float.
    /// </summary>
    float GetTimeUntilNextBeat();

    float GetNextBeatDuration();

    float GetTimeUntilNextHalfBeat();

    float GetNextHalfBeatDuration();

    float GetTimeUntilNextBar();

    float GetNextBarDuration();

    float GetTimeUntilNextHalfBar();

    float GetNextHalfBarDuration();
}
