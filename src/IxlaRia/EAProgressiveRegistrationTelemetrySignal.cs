/*
 * Declares a signal that carries a RegistrationState to its listeners.
 */
namespace IxlaRia
{
	using strange.extensions.signal.impl;

	public class EAProgressiveRegistrationTelemetrySignal : Signal<RegistrationState> {}
}
