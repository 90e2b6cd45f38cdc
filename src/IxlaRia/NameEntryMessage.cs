/*
 * Name-entry feedback states; None is zero, the default when unset.
 */
using System.ComponentModel;

namespace IxlaRia
{
    public enum NameEntryMessage
    {
        None = 0,
        Description,
        Error,
        NotAllowed,
        Duplicate,
        NotConnected,
        WrongLength
    }
}
