using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public static class SuperpowerPoolUtils
    {
        /// <summary>
        /// A new, empty superpower pool entity, shuffled at the start or not.
        /// </summary>
        public static Entity CreateSuperpowerPool(EntityModel model, bool shuffleAtStart)
        {
            var pool = model.CreateEntity();
            pool.AddComponent<SuperpowerPool>().ShuffleAtStartOfGame = shuffleAtStart;
            pool.AddComponent<OrderedCardPool>();
            return pool;
        }
    }
}
