/*
 * Float debug value stepped by a fixed interval that defaults to 1. Each step writes Data and so
 * dispatches the value-changed signal.
 */
namespace BravoNor.Utilities
{
    public class FloatDataDebugEntryNode : DataDebugEntryNode<float>
    {
        private readonly float StepInterval;

        public FloatDataDebugEntryNode(float stepInterval = 1f)
        {
            StepInterval = stepInterval;
        }

        public override void Increment()
        {
            Data += StepInterval;
        }

        public override void Decrement()
        {
            Data -= StepInterval;
        }
    }
}
