using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Reads the game's turn count from the entity holding the TurnCounter.
    /// </summary>
    public class TurnCountGetter
    {
        [Inject]
        public EntityModel Model { private get; set; }

        /// <summary>
        /// 0 while no entity counts the turns.
        /// </summary>
        public virtual int GetTurnCount()
        {
            foreach (var entity in Model.GetAllEntities())
            {
                var counter = entity.GetComponent<TurnCounter>();
                if (counter != null)
                {
                    return counter.Count;
                }
            }
            return 0;
        }
    }
}
