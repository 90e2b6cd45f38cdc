using System;
using UnityEngine;

/// <summary>
/// Sits beside the sound manager and tells it when the music reaches a beat or a bar; each event
/// carries the duration of the beat or bar that starts.
/// </summary>
public class MusicManager : MonoBehaviour
{
    static MusicManager Instance = null;

    public event Action<float> OnMusicBeat = delegate { };

    public event Action<float> OnMusicBar = delegate { };

    public static MusicManager GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }
}
