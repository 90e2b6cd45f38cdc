/*
 * Data-free marker implementing Trigger; its presence alone marks this trigger kind.
 */
namespace BravoNor.Engine.Components
{
    public class CombatEndTrigger : MarkerComponent, Trigger
    {
    }
}
