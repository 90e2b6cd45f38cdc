using BravoNor;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves as a wrapper for AkBankManager, to do loading logic as well as console output for sound banks.
/// </summary>
public class SoundBankManager : View
{
    /// <summary>
    /// Represents the type of load to perform.
    /// </summary>
    public enum LoadType
    {
        Synchronous,
        Asynchronous
    }

    // Settings.
    public List<string> GlobalSoundBanks = new List<string>();
    /// <summary>
    /// An empty name is still used as a dictionary key, so it is loaded like any other bank.
    /// </summary>
    public string GlobalMenuSoundBank = string.Empty;
    public string GlobalGameplaySoundBank = string.Empty;

    // Static.
    static SoundBankManager Instance = null;

    // State.
    private Dictionary<string, LoadedSoundBank> LoadedBanks = new Dictionary<string, LoadedSoundBank>();
    /// <summary>
    /// Set after the synchronous global loads are issued; synchronous handles are assumed to be
    /// done by then.
    /// </summary>
    public bool AreGlobalSoundBanksLoaded { get; private set; }
    /// <summary>
    /// Gets an instance of the sound bank manager.
    /// </summary>
    public static SoundBankManager GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Gets or sets the sound bank handle factory.
    /// </summary>
    [Inject]
    public SoundBankHandleFactory SoundBankHandleFactory { private get; set; }

    /// <summary>
    /// Gets or sets the resource loader.
    /// </summary>
    [Inject]
    public ResourceLoader ResourceLoader { private get; set; }

    /// <summary>
    /// Gets or sets the logger.
    /// </summary>
    [Inject]
    public ChannelLogger ChannelLogger { private get; set; }

    /// <summary>
    /// The instance survives scene loads so loaded banks and their counts persist across levels.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Every bank is unloaded once here whatever its count, because the engine shuts down with the
    /// application.
    /// </summary>
    private void OnApplicationQuit()
    {
        // Unload all loaded sound banks.
        foreach (KeyValuePair<string, LoadedSoundBank> kvp in LoadedBanks)
        {
            LoadedSoundBank loadedBank = kvp.Value;
            loadedBank.Unload();
        }

        LoadedBanks.Clear();
    }

    /// <summary>
    /// Loads a sound bank.
    /// </summary>
    /// <param name="bank">The name of the sound bank.</param>
    private void LoadSoundBank(string bank, LoadType loadType)
    {
        LoadedSoundBank loadedBank = null;

        // A repeated load only adds a reference; the same bank is never loaded twice.
        if (LoadedBanks.TryGetValue(bank, out loadedBank))
        {
            ++loadedBank.RefCount;
        }
        else
        {
            // A new handle is created only for the first reference.
            SoundBankHandle handle = SoundBankHandleFactory.Create(bank, loadType == LoadType.Asynchronous);
            handle.Load(ResourceLoader, ChannelLogger);

            loadedBank = new LoadedSoundBank(handle);
            LoadedBanks.Add(bank, loadedBank);
        }
    }

    /// <summary>
    /// Unloads multiple sound banks.
    /// </summary>
    /// <param name="soundBanks">
    /// The list of names of sound banks to unload.
    /// Cannot be null and must contain at least one element.
    /// </param>
    public void UnloadBanks(List<string> soundBanks)
    {
        for (int ii = 0; ii < soundBanks.Count; ++ii)
        {
            UnloadBank(soundBanks[ii]);
        }
    }

    /// <summary>
    /// Unload a sound bank.
    /// </summary>
    /// <param name="bank">The name of the sound bank.</param>
    public void UnloadBank(string bank)
    {
        // Unknown names are ignored, so an extra unload does not throw.
        LoadedSoundBank loadedBank = null;

        if (LoadedBanks.TryGetValue(bank, out loadedBank))
        {
            --loadedBank.RefCount;

            // Frees the bank only when the last reference is released.
            if (loadedBank.RefCount <= 0)
            {
                loadedBank.Unload();
                LoadedBanks.Remove(bank);
            }
        }
    }

    /// <summary>
    /// Loads the initial sound banks.
    /// </summary>
    public void LoadInitialSoundBanks()
    {
        // "Init" is loaded before any other bank.
        LoadSoundBank("Init", LoadType.Synchronous);

        foreach (string bank in GlobalSoundBanks)
        {
            LoadSoundBank(bank, LoadType.Synchronous);
        }

        AreGlobalSoundBanksLoaded = true;
        // The session starts in the menu, so the menu bank is loaded last.
        LoadMenuSounds();
    }

    /// <summary>
    /// Removes every bank except Init, the menu and gameplay banks and the global banks, whatever
    /// their RefCount.
    /// </summary>
    public void ClearLevelSpecificSoundBanks()
    {
        // Keys are collected first because the dictionary cannot be changed while it is being
        // enumerated.
        List<string> listForRemoval = new List<string>();

        foreach (string key in LoadedBanks.Keys)
        {
            if (key != "Init" &&
                key != GlobalGameplaySoundBank &&
                key != GlobalMenuSoundBank &&
                GlobalSoundBanks.Contains(key) == false)
            {
                listForRemoval.Add(key);
            }
        }

        foreach (string key in listForRemoval)
        {
            LoadedBanks[key].Unload();
            LoadedBanks.Remove(key);
        }
    }

    /// <summary>
    /// Loads multiple sound banks asynchronously.
    /// </summary>
    /// <param name="soundBanks">
    /// The list of names of sound banks to load.
    /// Cannot be null and must contain at least one element.
    /// </param>
    public void LoadSoundBanksAsync(List<string> soundBanks)
    {
        foreach (string bank in soundBanks)
        {
            LoadSoundBank(bank, LoadType.Asynchronous);
        }
    }

    /// <summary>
    /// Loads the gameplay sound bank and unloads the playbook sound bank. Also unloads all level specific sound banks.
    /// </summary>
    public void LoadGameplaySounds()
    {
        // The gameplay bank is loaded before the menu bank is dropped, so some sounds are
        // available throughout the switch.
        LoadSoundBank(GlobalGameplaySoundBank, LoadType.Synchronous);

        LoadedSoundBank playbookBank = null;
        // The menu bank is removed outright whatever its RefCount.
        if (LoadedBanks.TryGetValue(GlobalMenuSoundBank, out playbookBank))
        {
            playbookBank.Unload();
            LoadedBanks.Remove(GlobalMenuSoundBank);
        }

        // Clear any level specific sound banks.
        ClearLevelSpecificSoundBanks();
    }

    /// <summary>
    /// Loads the playbook sound bank and unloads the gameplay sound bank. Also unloads all the level specific sound banks.
    /// </summary>
    public void LoadMenuSounds()
    {
        // Mirrors LoadGameplaySounds with the two banks swapped.
        LoadSoundBank(GlobalMenuSoundBank, LoadType.Synchronous);

        LoadedSoundBank gameplayBank = null;
        // The gameplay bank is removed outright whatever its RefCount.
        if (LoadedBanks.TryGetValue(GlobalGameplaySoundBank, out gameplayBank))
        {
            gameplayBank.Unload();
            LoadedBanks.Remove(GlobalGameplaySoundBank);
        }

        // Clear any level specific sound banks.
        ClearLevelSpecificSoundBanks();
    }
}
