/*
 * Drives the Wwise sound engine for the game: it posts events by hashed name, pushes RTPC values
 * and states, and tracks the music beat and bar clock. Start links it to the music manager and
 * bank manager singletons and registers its own game object, which is the default target for
 * posted events; OnDestroy removes the music subscriptions. The beat and bar handlers record when
 * each pulse arrived and how long the next one lasts, and the timing queries measure from those
 * stamps in unscaled time.
 */
using BravoNor;
using BravoNor.Common;
using TimeProvider = BravoNor.Common.TimeProvider;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages all sound for SelviVik Cards, including ambient sound, sound events, and the music system.
/// </summary>
public class SoundManager : View, SoundManagerInterface
{
    public enum AudioStates
    {
        Menu,
        Paused,
        Loading,
        Gameplay_Main
    }
    public enum AudioAuxType
    {
        Inspector,
        PackOpening
    }
    /// <summary>
    /// Set in Awake and returned by GetInstance; it is null until the first Awake runs and is
    /// overwritten by any later instance.
    /// </summary>
    static SoundManager Instance = null;
    AudioStates CurrentAudioState;

    // References
    SoundBankManager SoundBankManager;
    private MusicManager MusicManager;

    /// <summary>
    /// Gets or sets the time provider.
    /// </summary>
    [Inject]
    public TimeProvider TimeProvider { private get; set; }
    
    // state
    private float LastBeatTime;
    private float NextBeatDuration;
    private float LastBarTime;
    private float NextBarDuration;
    private int PlayerHealth = 20;
    private int OpponentHealth = 20;
    private int PlayerHealthDifferential;
    /// <summary>
    /// Maps each aux type to the aux bus ID given to Wwise; SetAudioAux indexes this table
    /// directly, so both enum members must stay listed or the lookup throws.
    /// </summary>
    private Dictionary<AudioAuxType, uint> AudioAuxDictionary = 
        new Dictionary<AudioAuxType, uint> { { AudioAuxType.Inspector, 1726568659 }, { AudioAuxType.PackOpening, 1753005745 } };

    // Class
    /// <summary>
    /// Get the instance of the sound manager.
    /// </summary>
    public static SoundManager GetInstance()
    {
        return Instance;
    }

    protected override void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override void Start()
    {
        base.Start();

        MusicManager = MusicManager.GetInstance();
        // The beat and bar handlers added here are removed in OnDestroy through the same
        // MusicManager reference.
        MusicManager.OnMusicBeat += MusicManagerOnMusicBeat;
        MusicManager.OnMusicBar += MusicManagerOnMusicBar;

        SoundBankManager = SoundBankManager.GetInstance();

        // allow this GameObject to make calls to the Wwise plugin
        AkSoundEngine.RegisterGameObj(gameObject); 
        // The object is registered just before this because Wwise only posts events on registered
        // game objects; the reset event is then posted on it.
        GenericSoundEvent("ResetLevelRTPCs");

        // Attach to our camera
        if (Camera.main != null)
            gameObject.transform.position = Camera.main.transform.position + new Vector3(0f, 0f, 9f);
    }

    public void LoadInitialSoundBanks()
    {
        SoundBankManager.LoadInitialSoundBanks();
    }

    // Events
    #region Event Listeners and Callbacks
    public void MusicEvent(FactionType _factionType)
    {
        // Any faction other than Plants selects the zombie state.
        AkSoundEngine.SetState("Music_Game_Flow_State", _factionType == FactionType.Plants ? "Music_Gameplay_Plant_Plan" : "Music_Gameplay_Zombie_Plan");
    }

    public void PlayLaneCombatEffectAnimationSound(string playableType, FactionType faction, string guid, string stateName, GameObject card)
    {
    }

    public void SetGamePhase(string phaseName)
    {
        string eventName = string.Format("Play_UI_Game_ChangePhase_Default", phaseName);
        GenericSoundEvent(eventName);
    }

    public void StartNewLaneCombat(int laneId)
    {
        // Worked example: an ID of 143 becomes lane 3 for the RTPC.
        laneId -= 140; // 140 is the offset
        AkSoundEngine.SetRTPCValue("Combat_ActiveLane_RTPC", laneId);
        AkSoundEngine.PostEvent("Play_UI_Game_Lane_Highlight", gameObject);
    }
    #endregion

    #region Event Triggerers
    // Called by Effects and GameContext to adjust soundscape based on game state change

    public void GlobalStatUpdate(AudioRTPCList _statType, float _currentValue)
    {
        AkSoundEngine.SetRTPCValue(_statType.ToID(), _currentValue);
    }

    public void GlobalStatUpdate(AudioRTPCList _statType, int _currentValue)
    {
        GlobalStatUpdate(_statType, (float)_currentValue);
    }

    public void GameObjectStatUpdate(AudioRTPCList _statType, float _currentValue, GameObject _target)
    {
        AkSoundEngine.SetRTPCValue(_statType.ToID(), _currentValue, _target);
    }

    public void GameObjectStatUpdate(AudioRTPCList _statType, int _currentValue, GameObject _target)
    {
        GameObjectStatUpdate(_statType, (float)_currentValue, _target);
    }

    public void SetHeroHealth(bool isLocal, int healthRemaining)
    {
        AudioRTPCList statType;

        if (isLocal)
        {
            PlayerHealth = healthRemaining;
            statType = AudioRTPCList.CURRENTPLAYERHEALTH;
        }
        else
        {
            OpponentHealth = healthRemaining;
            statType = AudioRTPCList.CURRENTENEMYHEALTH;
        }
        
        // Worked example: local health set to 15 while the opponent holds 20 sends 15 to the
        // player health RTPC and -5 as relative health; both totals start at 20, so the first
        // update measures against 20.
        GlobalStatUpdate(statType, healthRemaining);
        GlobalStatUpdate(AudioRTPCList.PLAYERRELATIVEHEALTH_TRANSPOSE, GetPlayerRelativeHealth());
    }

    private int GetPlayerRelativeHealth()
    {
        return PlayerHealth - OpponentHealth;
    }

    public void PostAudioEvent(AudioEventParameters eventParameters)
    {
        if (eventParameters == null)
        {
            throw new ArgumentNullException("eventParameters");
        }

        // RTPC values are set before the event is posted, so the event plays with them already in
        // place.
        foreach (var entry in eventParameters.RtpcValues)
        {
            SetRTPCValue(entry.Key, entry.Value);
        }

        GenericSoundEvent(eventParameters.EventName);
    }

    private void SetRTPCValue(AudioRTPCList key, object value)
    {
        // Only boxed int and float are accepted; a double or long, for example, throws
        // ArgumentException naming its type.
        if (value is int )
        {
            AkSoundEngine.SetRTPCValue(key.ToID(), (int)value);
        }
        else if (value is float)
        {
            AkSoundEngine.SetRTPCValue(key.ToID(), (float)value);
        }
        else
        {
            throw new ArgumentException("Unhandled RTPC value type: " + value.GetType().Name);
        }
    }
    #endregion

    protected override void OnDestroy()
    {
        base.OnDestroy();    
        // Unsubscribing here keeps the music manager from calling handlers on this destroyed
        // object.
        MusicManager.OnMusicBeat -= MusicManagerOnMusicBeat;
        MusicManager.OnMusicBar -= MusicManagerOnMusicBar;
        GenericSoundEvent("Stop_All_Level_Loops");
    }

    void OnLevelWasLoaded(int level)
    {
        // The first level load only fetches the bank manager; each later load clears every bank
        // that is not init, menu, gameplay or in the global list.
        if (SoundBankManager == null)
            SoundBankManager = SoundBankManager.GetInstance();
        else
        {
            SoundBankManager.ClearLevelSpecificSoundBanks();
        }
    }

    public void OnStateChanged()
    {
        // The state value is the enum member's name, for example "Gameplay_Main".
        AkSoundEngine.SetState("CurrentAudioState", CurrentAudioState.ToString());
    }

    public void SetAudioAux(GameObject _object, float volume, AudioAuxType aux)
    {
        // One aux send entry carries the bus ID from the table and the given volume, and the count
        // passed to Wwise is read back from the array.
        AkAuxSendArray auxArray = new AkAuxSendArray(1);
        auxArray.Add(AudioAuxDictionary[aux], volume);

        AkSoundEngine.SetGameObjectAuxSendValues(_object, auxArray, auxArray.m_Count);
    }

    // Unity AKSOUNDENGINE doesn't have a 64 bit hash function  on the c# interface, and unless we need it elsewhere I'm not bothering to write that interface
    // for it. This function mimics the dynamic dialog event manager settinged on Wwise
    uint GetHash(string in_pData)
    {
        // 32-bit FNV-1: start at the offset basis, and for each char multiply by the FNV prime,
        // then XOR in the char; uint arithmetic wraps modulo 2^32. Lowercasing first makes
        // "Play_X" and "play_x" hash alike.
        uint hval = 2166136261;
        char[] chars = in_pData.ToLower().ToCharArray();

        for (int i = 0; i < chars.Length; ++i)
        {
            hval *= 16777619;
            hval ^= chars[i];
        }

        return hval;
    }

    /// <summary>
    /// Posts the named sound event on the given object, or on this object if none is given.
    /// </summary>
    public void GenericSoundEvent(string EventName, GameObject EventObject = null)
    {
        // Null or empty names return before hashing, so nothing is posted.
        if (string.IsNullOrEmpty(EventName))
        {
            return;
        }
        
        uint hashID = GetHash(EventName);
        AkSoundEngine.PostEvent(hashID, EventObject == null ? gameObject : EventObject);
    }

    public void StartPanPositionCoroutine(GameObject _object)
    {
        StartCoroutine("UpdateObjectPositionRTPC", _object);
    }

    System.Collections.IEnumerator UpdateObjectPositionRTPC(GameObject _object)
    {
        // Unity's null check ends the loop once the object is destroyed; until then the global
        // ObjectPan RTPC gets the object's x every 0.05 s, so two running routines overwrite each
        // other.
        while( _object != null)
        {
            AkSoundEngine.SetRTPCValue("ObjectPan", _object.transform.position.x);
            yield return new WaitForSeconds(0.05f);
        }

        StopCoroutine("UpdateObjectPositionRTPC");
    }

    void MusicManagerOnMusicBeat(float nextBeatTime)
    {
        // Each beat is stamped in unscaled time, so pausing or slowing game time does not shift
        // the beat clock; nextBeatTime is stored as a length, not a point in time.
        LastBeatTime = TimeProvider.GetUnscaledTime();
        NextBeatDuration = nextBeatTime;
    }

    void MusicManagerOnMusicBar(float nextBarTime)
    {
        LastBarTime = TimeProvider.GetUnscaledTime();
        NextBarDuration = nextBarTime;
    }

    public float GetTimeUntilNextBeat()
    {
        // Worked example: a beat at 10.0 with next length 0.5, asked at 10.2, gives 0.3; past the
        // beat the result goes negative, and before any beat both fields are 0, so it returns
        // minus the current time.
        return LastBeatTime + NextBeatDuration - TimeProvider.GetUnscaledTime();
    }

    public float GetTimeUntilNextHalfBeat()
    {
        // Half the beat length is added, not half the remaining time: with the same numbers this
        // gives 10.0 + 0.25 - 10.2 = 0.05.
        return LastBeatTime + NextBeatDuration / 2 - TimeProvider.GetUnscaledTime();
    }

    public float GetTimeUntilNextBar()
    {
        return LastBarTime + NextBarDuration - TimeProvider.GetUnscaledTime();
    }

    public float GetTimeUntilNextHalfBar()
    {
        return LastBarTime + NextBarDuration / 2 - TimeProvider.GetUnscaledTime();
    }

    public float GetNextBeatDuration()
    {
        return NextBeatDuration;
    }

    public float GetNextHalfBeatDuration()
    {
        return NextBeatDuration / 2;
    }

    public float GetNextBarDuration()
    {
        return NextBarDuration;
    }

    public float GetNextHalfBarDuration()
    {
        return NextBarDuration / 2;
    }

    public void SetRtpc(string rtpcId, float value)
    {
        // Unlike GlobalStatUpdate, this takes the RTPC by its string name and sets it globally,
        // with no game object.
        AkSoundEngine.SetRTPCValue(rtpcId, value);
    }
}
