// Stands in for the platform SDK's (Nimble) managed core: NimbleBridge_Error, NimbleBridge_CallbackHelper,
// MarshalUtility and NimbleBridge_Log. There is no native SDK library here: errors are managed
// objects, and native pointers only come from MarshalUtility itself.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

public class NimbleBridge_Error
{
	public enum Code
	{
		UNKNOWN = 0,
		SYSTEM_UNEXPECTED = 100,
		NOT_AVAILABLE = 101,
		NETWORK_UNSUPPORTED_CONNECTION_TYPE = 20000,
		NETWORK_NO_CONNECTION = 20001,
		NETWORK_UNREACHABLE = 20002,
		NETWORK_OVERSIZE_DATA = 20003,
		NETWORK_OPERATION_CANCELLED = 20004,
		NETWORK_INVALID_SERVER_RESPONSE = 20005,
		NETWORK_TIMEOUT = 20006,
		SYNERGY_GET_DIRECTION_TIMED_OUT = 30000,
		SYNERGY_GET_EA_DEVICE_ID_FAILURE = 30001,
		SYNERGY_VALIDATE_EA_DEVICE_ID_FAILURE = 30002,
		SYNERGY_GET_ANONYMOUS_ID_FAILURE = 30003,
		SYNERGY_SERVER_FULL = 30004
	}

	private readonly bool isNull;
	private readonly Code code;
	private readonly string reason;
	private readonly string domain;

	// The native side hands over no error as a zero pointer; with no native SDK no other pointer
	// can arrive, so any other value stands for an unknown native error.
	public NimbleBridge_Error(IntPtr errorPtr)
	{
		isNull = errorPtr == IntPtr.Zero;
		code = Code.UNKNOWN;
		reason = isNull ? null : "native error";
		domain = isNull ? null : "Nimble";
	}

	// An unknown error.
	private NimbleBridge_Error() : this(Code.UNKNOWN, "unknown error")
	{
	}

	internal NimbleBridge_Error(Code code, string reason)
	{
		isNull = false;
		this.code = code;
		this.reason = reason;
		domain = "Nimble";
	}

	public bool IsNull()
	{
		return isNull;
	}

	public Code GetCode()
	{
		return code;
	}

	public string GetReason()
	{
		return reason;
	}

	public string GetDomain()
	{
		return domain;
	}

	// A managed error carries no underlying cause: the cause is the null error.
	public NimbleBridge_Error GetCause()
	{
		return new NimbleBridge_Error(IntPtr.Zero);
	}

	public override string ToString()
	{
		return isNull ? "NimbleBridge_Error(none)" : string.Format("NimbleBridge_Error({0} {1}: {2})", domain, code, reason);
	}

	internal static readonly NimbleBridge_Error None = new NimbleBridge_Error(IntPtr.Zero);

	internal static NimbleBridge_Error NotAvailable(string what)
	{
		return new NimbleBridge_Error(Code.NOT_AVAILABLE, what + " is not available on this platform");
	}
}

// Carries managed callbacks through native calls as opaque handles, and runs callback work on the
// engine's main thread.
public class NimbleBridge_CallbackHelper
{
	private static NimbleBridge_CallbackHelper instance;

	public static NimbleBridge_CallbackHelper Get()
	{
		if (instance == null)
		{
			instance = new NimbleBridge_CallbackHelper();
		}
		return instance;
	}

	public IntPtr MakeCallbackData(object data)
	{
		return GCHandle.ToIntPtr(GCHandle.Alloc(data));
	}

	public object GetData(IntPtr callbackData)
	{
		return callbackData == IntPtr.Zero ? null : GCHandle.FromIntPtr(callbackData).Target;
	}

	// As the SDK's answers reach the scripts: on the main thread in the engine's next frame, also
	// when the native side answered at once, during the call.
	public void RunOnMainThread(IntPtr callbackData, Action action)
	{
		UnityEngine.EngineLoop.Post(action);
	}

	// Ends a handle made by MakeCallbackData.
	internal void FreeCallbackData(IntPtr callbackData)
	{
		if (callbackData != IntPtr.Zero)
		{
			GCHandle.FromIntPtr(callbackData).Free();
		}
	}
}

// Moves strings, arrays and times between managed code and the native calling convention: a string
// array is a native block of `count` UTF-8 string pointers followed by a zero pointer.
public static class MarshalUtility
{
	public static IntPtr ConvertArrayToPtr(IEnumerable<string> values)
	{
		var strings = new List<string>(values ?? new string[0]);
		IntPtr block = Marshal.AllocHGlobal(IntPtr.Size * (strings.Count + 1));
		for (int i = 0; i < strings.Count; i++)
		{
			Marshal.WriteIntPtr(block, i * IntPtr.Size, Marshal.StringToCoTaskMemUTF8(strings[i] ?? string.Empty));
		}
		Marshal.WriteIntPtr(block, strings.Count * IntPtr.Size, IntPtr.Zero);
		return block;
	}

	public static string[] ConvertPtrToArray(IntPtr arrayPtr)
	{
		return ConvertPtrToArray(arrayPtr, Marshal.PtrToStringUTF8);
	}

	public static T[] ConvertPtrToArray<T>(IntPtr arrayPtr, Func<IntPtr, T> convert)
	{
		var items = new List<T>();
		if (arrayPtr == IntPtr.Zero)
		{
			return items.ToArray();
		}
		for (int i = 0; ; i++)
		{
			IntPtr item = Marshal.ReadIntPtr(arrayPtr, i * IntPtr.Size);
			if (item == IntPtr.Zero)
			{
				return items.ToArray();
			}
			items.Add(convert(item));
		}
	}

	// A native block of `size` values of T laid out one after another.
	public static T[] ConvertPtrToArray<T>(int size, IntPtr arrayPtr) where T : struct
	{
		var items = new T[Math.Max(0, size)];
		int stride = Marshal.SizeOf<T>();
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = Marshal.PtrToStructure<T>(arrayPtr + i * stride);
		}
		return items;
	}

	public static void DisposeStringArrayPtr(IntPtr arrayPtr)
	{
		if (arrayPtr == IntPtr.Zero)
		{
			return;
		}
		for (int i = 0; ; i++)
		{
			IntPtr item = Marshal.ReadIntPtr(arrayPtr, i * IntPtr.Size);
			if (item == IntPtr.Zero)
			{
				break;
			}
			Marshal.FreeCoTaskMem(item);
		}
		Marshal.FreeHGlobal(arrayPtr);
	}

	private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static double DateTimeToUnixTimeStamp(DateTime dateTime)
	{
		return (dateTime.ToUniversalTime() - Epoch).TotalSeconds;
	}

	public static DateTime UnixTimeStampToDateTime(double timestamp)
	{
		return Epoch.AddSeconds(timestamp);
	}
}

public static class NimbleBridge_Log
{
	public enum NimbleBridge_Log_Level
	{
		LEVEL_VERBOSE,
		LEVEL_DEBUG,
		LEVEL_INFO,
		LEVEL_WARN,
		LEVEL_ERROR,
		LEVEL_FATAL
	}

	public static NimbleBridge_Log_Level Level = NimbleBridge_Log_Level.LEVEL_INFO;

	public static void LOG(NimbleBridge_Log_Level level, string message)
	{
		if (level < Level)
		{
			return;
		}
		if (level >= NimbleBridge_Log_Level.LEVEL_ERROR)
		{
			UnityEngine.Debug.LogError("[Nimble] " + message);
		}
		else if (level == NimbleBridge_Log_Level.LEVEL_WARN)
		{
			UnityEngine.Debug.LogWarning("[Nimble] " + message);
		}
		else
		{
			UnityEngine.Debug.Log("[Nimble] " + message);
		}
	}

	public static void LOGVS(string source, string message)
	{
		LOG(NimbleBridge_Log_Level.LEVEL_VERBOSE, source + ": " + message);
	}

	public static void LOGES(string source, string message)
	{
		LOG(NimbleBridge_Log_Level.LEVEL_ERROR, source + ": " + message);
	}
}

// The SDK answers its calls later, from its own thread, on the main thread's next frame: the
// stand-ins answer the same way.
internal static class NimbleBridge_Later
{
	public static void Run(Action action)
	{
		UnityEngine.EngineLoop.Post(action);
	}

	// The messaging and presence servers serve only a signed-in persona.
	public static NimbleBridge_Error SignedInOrNotAvailable()
	{
		NimbleBridge_NexusPersona persona = NimbleBridge_NexusService.GetComponent().GetPersona();
		return string.IsNullOrEmpty(persona.personaId) ? NimbleBridge_Error.NotAvailable("sign-in") : NimbleBridge_Error.None;
	}
}
