/*
 * Base class for debug menu entries that hold a value which can be stepped up or down. Subclasses
 * supply the single-step Increment and Decrement methods, and the amount overloads repeat that
 * step the given number of times.
 */
namespace BravoNor.Utilities
{
    public abstract class AbstractDataDebugEntryNode : DebugEntryNode
    {
        public int[] ButtonAmounts = new[] { -5, -1, 1, 5 };

        protected AbstractDataDebugEntryNode()
        {
        }

        public abstract void Increment();

        public abstract void Decrement();

        /// <summary>
        /// A zero or negative amount runs no steps.
        /// </summary>
        public virtual void Decrement(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                Decrement();
            }
        }

        public virtual void Increment(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                Increment();
            }
        }
    }
}
