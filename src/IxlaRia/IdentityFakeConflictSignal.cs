/*
 * Signal that carries an array of ID strings, the same type IdentityFakeConflictCommand injects.
 */
namespace IxlaRia
{
	public class IdentityFakeConflictSignal : strange.extensions.signal.impl.Signal<string[]>
	{
	}
}
