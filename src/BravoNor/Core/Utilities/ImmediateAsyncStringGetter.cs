/*
 * Three AsyncStringGetter implementations. One calls back at once with success and a fixed string,
 * and a subclass of it also counts calls. The manual one counts calls and holds the callback until
 * Complete is invoked.
 */
using System;
using JetBrains.Annotations;

namespace BravoNor.Core.Utilities
{
    public class ImmediateAsyncStringGetter : AsyncStringGetter
    {
        private readonly string Result;

        [UsedImplicitly]
        public ImmediateAsyncStringGetter(string result)
        {
            Result = result;
        }

        public virtual void GetString(Action<bool, string> onCompletion)
        {
            onCompletion(true, Result);
        }
    }

    public class CountingImmediateAsyncStringGetter : ImmediateAsyncStringGetter
    {
        public int Counter { get; private set; }
        public CountingImmediateAsyncStringGetter(string result) : base(result)
        {
        }

        public override void GetString(Action<bool, string> onCompletion)
        {
            Counter++;
            base.GetString(onCompletion);
        }
    }

    
    public class ManualCountingAsyncStringGetter : AsyncStringGetter
    {
        private Action<bool, string> OnComplete;
        public int Counter { get; private set; }

        public void GetString(Action<bool, string> onCompletion)
        {
            if (null != OnComplete)
            {
                // Only one request can be pending; a second GetString before Complete throws.
                throw new Exception("Multiple GetString calls without Complete invocation");
            }
            Counter++;
            OnComplete = onCompletion;
        }

        public void Complete(bool isSuccess, string result)
        {
            // The callback runs before OnComplete is cleared, so calling GetString from inside it
            // throws. Calling Complete with nothing pending invokes a null delegate and throws
            // NullReferenceException.
            OnComplete(isSuccess, result);
            OnComplete = null;
        }
    }
}
