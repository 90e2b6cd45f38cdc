/*
 * A singleton component that writes messages into a Carrot log named "Strange Log", attached in
 * Start and detached in OnDestroy. Its static helpers log at Verbose level only while an instance
 * exists. Because of the Conditional attribute, calls to those helpers are removed from builds
 * where the debug symbol is not defined.
 */
using System.Diagnostics;
using UnityEngine;
using Carrot;

[AddComponentMenu("IxlaRia/Strange Log")]
public class StrangeLog : SingletonMonoBehaviour<StrangeLog>
{
    private readonly CarrotSingleLogData data = new CarrotSingleLogData();

    public const string LOGLEVEL_SIGNAL_COMMAND_LOG_SYMBOL = "IXLARIA_LOGLEVEL_DEBUG";
    public const string LOGLEVEL_SIGNAL_NULLCOMMAND_LOG_SYMBOL = "IXLARIA_LOGLEVEL_DEBUG";

    void Start()
    {
        data.Name = "Strange Log";
        data.Attach();
    }

    protected override void OnDestroy()
    {
        data.Detach();
    }

    public void Log(string message, CarrotLogVerbosity verbosity)
    {
        data.Add(message, verbosity);
    }

    [Conditional(LOGLEVEL_SIGNAL_COMMAND_LOG_SYMBOL)]
    public static void LogSignalAndNullCommand(string message)
    {
        // The Exists check means a call made when no live instance exists logs nothing.
        if (Exists)
        {
            Instance.Log(message, CarrotLogVerbosity.Verbose);
        }
    }

    [Conditional(LOGLEVEL_SIGNAL_COMMAND_LOG_SYMBOL)]
    public static void LogSignalAndCommand(string message)
    {
        if (Exists)
        {
            Instance.Log(message, CarrotLogVerbosity.Verbose);
        }
    }
}
