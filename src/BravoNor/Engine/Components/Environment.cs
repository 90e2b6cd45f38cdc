/*
 * Marker component with no data; its presence on an entity is the signal.
 */
namespace BravoNor.Engine.Components
{
    public class Environment : MarkerComponent
    {
    }
}
