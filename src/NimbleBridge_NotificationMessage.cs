/*
 * Wraps a native notification-message handle and reads its notification type through one native
 * call, returning it as a NimbleBridge_NotificationType.
 */
using System;
using System.Runtime.InteropServices;

public class NimbleBridge_NotificationMessage : NimbleBridge_MessagingMessage
{
    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern Int32 NimbleBridge_NotificationMessage_getNotificationType(NimbleBridge_MessagingMessage wrapper);

    internal NimbleBridge_NotificationMessage(IntPtr handle) : base(handle)
    {
    }

    public NimbleBridge_NotificationType GetNotificationType()
    {
        // The native Int32 is cast without a range check, so a value matching no member comes back
        // unnamed.
        int value = NimbleBridge_NotificationMessage_getNotificationType(this);
        return (NimbleBridge_NotificationType) value;
    }
}
