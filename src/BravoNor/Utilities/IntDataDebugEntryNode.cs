/*
 * Integer debug value stepped by one. The amount overloads change Data in a single write, so a
 * step of 5 dispatches one signal, and negative amounts take effect.
 */
namespace BravoNor.Utilities
{
    public class IntDataDebugEntryNode : DataDebugEntryNode<int>
    {
        public override void Increment()
        {
            Data++;
        }

        public override void Increment(int amount)
        {
            Data += amount;
        }

        public override void Decrement()
        {
            Data--;
        }

        public override void Decrement(int amount)
        {
            Data -= amount;
        }
    }
}
