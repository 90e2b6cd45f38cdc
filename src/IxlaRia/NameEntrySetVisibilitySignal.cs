/*
 * Carries SocialViewVisibilityParams to NameEntrySetVisibilityCommand, which receives them by
 * injection.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class NameEntrySetVisibilitySignal : Signal<SocialViewVisibilityParams>
	{
	}
}
