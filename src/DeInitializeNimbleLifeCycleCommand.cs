/// <summary>
/// Logs the quit and notifies the Nimble application lifecycle component that the application is
/// quitting.
/// </summary>
public class DeInitializeNimbleLifeCycleCommand : BravoNor.Application.TimedCommand
{
    protected override void OnExecute()
    {
        NimbleBridge_Log.LOGVS("[Unity] NimbleBridge_LifeCycleHelper", "OnApplicationQuit()");
        NimbleBridge_ApplicationLifeCycle.GetComponent().NotifyApplicationQuit();
    }
}
