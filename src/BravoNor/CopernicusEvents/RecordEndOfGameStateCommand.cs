/*
 * Base for end-of-game record commands, giving subclasses injected access to the shared metrics
 * holder.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public abstract class RecordEndOfGameStateCommand : HeroesCommand
    {
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { protected get; set; }
    }
}
