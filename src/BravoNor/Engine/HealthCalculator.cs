/*
 * Reads the current and the maximum health from a health component.
 */
namespace BravoNor.Engine
{
    public interface HealthCalculator
    {
        int CalculateHealth(Component healthComponent);
        int CalculateMaxHealth(Component healthComponent);
    }
}
