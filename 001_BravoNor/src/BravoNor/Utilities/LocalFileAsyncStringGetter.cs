using System;
using BravoNor.Common;
using BravoNor.Core.Utilities;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Base class that loads a local text file whose path is supplied by the subclass and reports
    /// the result through a callback.
    /// </summary>
    public abstract class LocalFileAsyncStringGetter : AsyncStringGetter
    {
        [Inject] public TextFileLoader TextFileLoader { private get; set; }

        public abstract string PathForTextFile();

        public void GetString(Action<bool, string> onCompletion)
        {
            string sourceFilePath = PathForTextFile();

            // Listeners are added on every call and never removed here, so a shared loader used
            // twice can invoke earlier callbacks again.
            TextFileLoader.GetSuccessSignal().AddListener(() => HandleTextFileLoadSuccess(onCompletion));
            TextFileLoader.GetFailureSignal().AddListener(failureReason => HandleTextFileLoadFailure(sourceFilePath, failureReason, onCompletion));

            TextFileLoader.LoadFile(sourceFilePath);
        }

        private void HandleTextFileLoadFailure(string sourceFilePath, string failureReason, Action<bool, string> onCompletion)
        {
            UnityEngine.Debug.Log("Failed to load file: " + sourceFilePath + " failureReason: " + failureReason);
            // Failure is reported as false with a null string, and the reason is only logged.
            onCompletion(false, null);
        }

        private void HandleTextFileLoadSuccess(Action<bool, string> onCompletion)
        {
            onCompletion(true, TextFileLoader.GetText());
        }
    }
}
