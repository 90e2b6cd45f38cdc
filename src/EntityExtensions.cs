/*
 * Classifies an entity as Plants if it has a Plants component. Any other entity, including one
 * with neither component, counts as Zombies.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

public static class EntityExtensions
{
    public static FactionType GetFaction(this Entity entity)
    {
        return entity.HasComponent<Plants>() ? FactionType.Plants : FactionType.Zombies;
    }
}
