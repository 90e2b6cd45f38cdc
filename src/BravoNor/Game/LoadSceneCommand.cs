/*
 * Base for commands that load a scene additively by name: subclasses supply the name and may react
 * when loading finishes. The command stays retained from execution until its load request
 * completes.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public abstract class LoadSceneCommand : TimedCommand
    {
        #pragma warning disable
        [Inject]
        public LevelLoader LevelLoader { private get; set;}
        #pragma warning restore

        protected override void OnExecute()
        {
            // Keeps the command from finishing when OnExecute returns; the Release after
            // completion lets it end.
            Retain();

            var levelRequest = LevelRequest();
            levelRequest.CompleteSignal.AddListener(HandleBoardSceneLoaded);
            LevelLoader.LoadLevelAdditiveAsync(levelRequest);
        }

        private LevelRequest LevelRequest()
        {
            return new LevelRequest
            {
                LevelName = GetSceneName()
            };
        }

        protected abstract string GetSceneName();

        private void HandleBoardSceneLoaded(LevelRequest levelRequest)
        {
            // Unhooked first so a later dispatch of the same request cannot run this again.
            levelRequest.CompleteSignal.RemoveListener(HandleBoardSceneLoaded);
            HandleSceneLoadComplete();
            Release();
        }

        protected virtual void HandleSceneLoadComplete()
        {
        }
    }
}
