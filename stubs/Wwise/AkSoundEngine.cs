// Stands in for the Wwise audio engine's Unity integration (AkSoundEngine, AKRESULT, AkInitializer,
// AkAuxSendArray). A plain stand-in with no sound output: it keeps the banks loaded, the game
// objects registered, and the last states, RTPC values and aux sends it was given.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AKRESULT
{
	AK_Success = 1,
	AK_Fail = 2,
	AK_InvalidID = 14,
	AK_InsufficientMemory = 52,
	AK_Cancelled = 53,
	AK_UnknownError = 54
}

public static class AkSoundEngine
{
	private static uint nextBankId = 1;
	private static readonly Dictionary<uint, IntPtr> banks = new Dictionary<uint, IntPtr>();
	private static readonly HashSet<GameObject> registered = new HashSet<GameObject>();
	private static readonly Dictionary<string, string> states = new Dictionary<string, string>();
	private static readonly Dictionary<string, float> rtpcByName = new Dictionary<string, float>();
	private static readonly Dictionary<uint, float> rtpcById = new Dictionary<uint, float>();
	private static readonly Dictionary<GameObject, AkAuxSendArray> auxSends = new Dictionary<GameObject, AkAuxSendArray>();

	// Gives each bank loaded from memory its own id.
	public static AKRESULT LoadBank(IntPtr inMemoryBankPtr, uint inMemoryBankSize, out uint bankId)
	{
		if (inMemoryBankPtr == IntPtr.Zero || inMemoryBankSize == 0)
		{
			bankId = 0;
			return AKRESULT.AK_Fail;
		}
		bankId = nextBankId++;
		banks[bankId] = inMemoryBankPtr;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT UnloadBank(uint bankId, IntPtr inMemoryBankPtr)
	{
		IntPtr loadedFrom;
		if (!banks.TryGetValue(bankId, out loadedFrom) || loadedFrom != inMemoryBankPtr)
		{
			return AKRESULT.AK_InvalidID;
		}
		banks.Remove(bankId);
		return AKRESULT.AK_Success;
	}

	public static AKRESULT RegisterGameObj(GameObject gameObject)
	{
		registered.Add(gameObject);
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetState(string stateGroup, string state)
	{
		states[stateGroup] = state;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetRTPCValue(string rtpcName, float value)
	{
		rtpcByName[rtpcName] = value;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetRTPCValue(uint rtpcId, float value)
	{
		rtpcById[rtpcId] = value;
		return AKRESULT.AK_Success;
	}

	// The value set on one game object; the stand-in keeps it as the RTPC's value.
	public static AKRESULT SetRTPCValue(uint rtpcId, float value, GameObject gameObject)
	{
		return SetRTPCValue(rtpcId, value);
	}

	// No sound is played; 0 is the id Wwise gives an event that could not be posted.
	public static uint PostEvent(string eventName, GameObject gameObject)
	{
		return 0;
	}

	public static uint PostEvent(uint eventId, GameObject gameObject)
	{
		return 0;
	}

	public static AKRESULT SetGameObjectAuxSendValues(GameObject gameObject, AkAuxSendArray auxSendValues, uint numSendValues)
	{
		if (numSendValues > auxSendValues.m_Count)
		{
			return AKRESULT.AK_Fail;
		}
		auxSends[gameObject] = auxSendValues;
		return AKRESULT.AK_Success;
	}
}

public class AkInitializer : MonoBehaviour
{
	// Where streamed banks are kept, ending with a separator.
	public static string GetCacheDirectoryPath()
	{
		return Application.persistentDataPath + "/";
	}
}

// The aux buses a game object sends to, and at what level.
public class AkAuxSendArray
{
	private readonly uint capacity;
	private readonly List<KeyValuePair<uint, float>> sends = new List<KeyValuePair<uint, float>>();

	public AkAuxSendArray(uint count)
	{
		capacity = count;
	}

	public uint m_Count
	{
		get { return (uint)sends.Count; }
	}

	public bool Add(uint auxBusId, float value)
	{
		if (sends.Count >= capacity)
		{
			return false;
		}
		sends.Add(new KeyValuePair<uint, float>(auxBusId, value));
		return true;
	}
}
