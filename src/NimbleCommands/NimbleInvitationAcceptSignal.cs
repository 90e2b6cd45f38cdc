/*
 * Declares the signal that carries a string and a status delegate for invitation acceptance.
 */
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleInvitationAcceptSignal : strange.extensions.signal.impl.Signal<string, NimbleCommandDelegate> { }
}
