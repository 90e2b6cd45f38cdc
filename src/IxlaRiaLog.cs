using System.Diagnostics;
using Carrot;

// Mimic global level wrapper for lower level implementation.
// Includes IxlaRia specific log level control.
//
// See http://docs.unity3d.com/Manual/PlatformDependentCompilation.html

[UnityEngine.AddComponentMenu( "IxlaRia/Nimble Log Wrapper" )]
public class IxlaRiaLog : SingletonMonoBehaviour< IxlaRiaLog >
{
    // Common logging level modes.
    public const string LOGLEVEL_DEBUG_SYMBOL = "IXLARIA_LOGLEVEL_DEBUG";   // When LOGLEVEL_DEBUG is defined, all logs are output.
    /// <summary>
    /// Each static log method carries one Conditional attribute per level that should include it.
    /// Calls compile away entirely unless one of those symbols is defined, so the argument
    /// expressions are not evaluated either.
    /// </summary>
    public const string LOGLEVEL_WARN_SYMBOL = "IXLARIA_LOGLEVEL_WARN";     // When LOGLEVEL_WARN is defined, warn and error logs are output.
    public const string LOGLEVEL_ERROR_SYMBOL = "IXLARIA_LOGLEVEL_ERROR";   // When LOGLEVEL_ERROR is defined, only error logs are output.

    // Detailed logging level modes.
    // When defined, outputs expanded detail for specific log types.
    public const string LOGLEVEL_SIGNAL_COMMAND_LOG_SYMBOL = "IXLARIA_LOGLEVEL_SIGNAL_COMMAND";      // Output logs around signal commands and command handling.
    /// <summary>
    /// Only these two names are declared here. Any code that checks them lives elsewhere.
    /// </summary>
    public const string LOGLEVEL_SIGNAL_NULLCOMMAND_LOG_SYMBOL = "IXLARIA_LOGLEVEL_SIGNAL_NULLCOMMAND";      // Output logs around commands that are executed but do nothing.

    // IxlaRia repeats logs to Nimble so that they are all in one log and in the correct chronological order
    // This flag allows developers to avoid possible infinite loops if Nimble logs decide to use IxlaRiaLog (which they don't)
    public bool RepeatToNimbleLog = true;

    /// <summary>
    /// This panel is shown in the dev log viewer between Start and OnDestroy.
    /// </summary>
    private readonly CarrotSingleLogData data = new CarrotSingleLogData();

    // Use this for initialization
    void Start()
    {
        data.Name = "IxlaRia Log";
        data.Attach();
    }

    protected override void OnDestroy()
    {
        data.Detach();
    }

    public void Log( string message, CarrotLogVerbosity verbosity )
    {
        // The entry goes to the local panel first, then the same message is repeated to the
        // platform log so both keep the same order.
        data.Add( message, verbosity );

        if ( RepeatToNimbleLog )
        {
            NimbleBridge_Log.LOG( ConvertVerbosityToNimble( verbosity ), message );
        }
    }

    /// <summary>
    /// Compiled in only when the debug symbol is defined. If no IxlaRiaLog instance exists the
    /// message is dropped rather than queued.
    /// </summary>
    [Conditional( LOGLEVEL_DEBUG_SYMBOL )]
    public static void Log( string message )
    {
        // Ensure log instance exists and is set up.
        if ( SingletonMonoBehaviour<IxlaRiaLog>.Exists )
        {
            SingletonMonoBehaviour<IxlaRiaLog>.Instance.Log( message, CarrotLogVerbosity.Verbose );
        }
    }

    [Conditional( LOGLEVEL_DEBUG_SYMBOL )]
    [Conditional( LOGLEVEL_WARN_SYMBOL )]
    public static void LogWarning( string message )
    {
        // Ensure log instance exists and is set up.
        if ( SingletonMonoBehaviour<IxlaRiaLog>.Exists )
        {
            SingletonMonoBehaviour<IxlaRiaLog>.Instance.Log( message, CarrotLogVerbosity.Warn );
        }
    }

    [Conditional( LOGLEVEL_DEBUG_SYMBOL )]
    [Conditional( LOGLEVEL_WARN_SYMBOL )]
    [Conditional( LOGLEVEL_ERROR_SYMBOL )]
    public static void LogError( string message )
    {
        // Ensure log instance exists and is set up.
        if ( SingletonMonoBehaviour<IxlaRiaLog>.Exists )
        {
            SingletonMonoBehaviour<IxlaRiaLog>.Instance.Log( message, CarrotLogVerbosity.Error );
        }
    }

    /// <summary>
    /// Any verbosity without a case here, such as Verbose, maps to the platform's VERBOSE level.
    /// </summary>
    private NimbleBridge_Log.NimbleBridge_Log_Level ConvertVerbosityToNimble( CarrotLogVerbosity verbosity )
    {
        switch ( verbosity )
        {
            case CarrotLogVerbosity.Debug:
                return NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_DEBUG;
            case CarrotLogVerbosity.Error:
                return NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_ERROR;
            case CarrotLogVerbosity.Info:
                return NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_INFO;
            case CarrotLogVerbosity.Warn:
                return NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_WARN;

            default:
                return NimbleBridge_Log.NimbleBridge_Log_Level.LEVEL_VERBOSE;
        }
    }
}
