/*
 * Two navigation targets: ZombieHq at zero and PlantHq at one.
 */
namespace BravoNor.Common
{
    public enum NavigationType
    {
        ZombieHq,
        PlantHq
    }
}
