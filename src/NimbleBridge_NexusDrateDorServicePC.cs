/// <summary>
/// Exposes LoginWithAuthCode and Logout as instance methods that forward to private static
/// counterparts; the private constructor means instances come only from GetComponent, which builds
/// a new one on each call.
/// </summary>
public class NimbleBridge_NexusDrateDorServicePC
{
    private NimbleBridge_NexusDrateDorServicePC()
    {
    }

    private static void
    NimbleBridge_NexusDrateDorPC_loginWithAuthCode(string authCode)
    {
    }

    private static void
    NimbleBridge_NexusDrateDorPC_logout()
    {
    }

    public static NimbleBridge_NexusDrateDorServicePC GetComponent()
    {
        return new NimbleBridge_NexusDrateDorServicePC();
    }

    public void LoginWithAuthCode(string authCode)
    {
        NimbleBridge_NexusDrateDorPC_loginWithAuthCode(authCode);
    }

    public void Logout()
    {
        NimbleBridge_NexusDrateDorPC_logout();
    }
}
