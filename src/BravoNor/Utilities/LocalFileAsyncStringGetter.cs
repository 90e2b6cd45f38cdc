/*
 * Loads a text file whose path a subclass supplies and reports through a callback: true with the
 * text on success, false with null on failure. GetString subscribes one-shot listeners to the
 * loader's success and failure signals before it starts the load, so the result is heard even if
 * the loader signals during LoadFile.
 */
using System;
using BravoNor.Common;
using BravoNor.Core.Utilities;

namespace BravoNor.Utilities
{
    public abstract class LocalFileAsyncStringGetter : AsyncStringGetter
    {
        [Inject] public TextFileLoader TextFileLoader { private get; set; }

        public abstract string PathForTextFile();

        public void GetString(Action<bool, string> onCompletion)
        {
            string sourceFilePath = PathForTextFile();

            // Each call's listeners remove themselves on the first result they receive.
            Action onSuccess = null;
            Action<string> onFailure = null;
            // Each lambda refers to both variables, which is why they are declared before
            // assignment; whichever signal fires removes both listeners, so the other handler
            // never runs for this call.
            onSuccess = () => { RemoveListeners(onSuccess, onFailure); HandleTextFileLoadSuccess(onCompletion); };
            onFailure = failureReason => { RemoveListeners(onSuccess, onFailure); HandleTextFileLoadFailure(sourceFilePath, failureReason, onCompletion); };
            TextFileLoader.GetSuccessSignal().AddListener(onSuccess);
            TextFileLoader.GetFailureSignal().AddListener(onFailure);

            TextFileLoader.LoadFile(sourceFilePath);
        }

        private void RemoveListeners(Action onSuccess, Action<string> onFailure)
        {
            TextFileLoader.GetSuccessSignal().RemoveListener(onSuccess);
            TextFileLoader.GetFailureSignal().RemoveListener(onFailure);
        }

        private void HandleTextFileLoadFailure(string sourceFilePath, string failureReason, Action<bool, string> onCompletion)
        {
            UnityEngine.Debug.Log("Failed to load file: " + sourceFilePath + " failureReason: " + failureReason);
            onCompletion(false, null);
        }

        private void HandleTextFileLoadSuccess(Action<bool, string> onCompletion)
        {
            onCompletion(true, TextFileLoader.GetText());
        }
    }
}
