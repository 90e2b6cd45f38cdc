/*
 * A marker component with no data that implements Redirector.
 */
namespace BravoNor.Engine.Components
{
	public class DamageEffectRedirector : MarkerComponent, Redirector {}
}
