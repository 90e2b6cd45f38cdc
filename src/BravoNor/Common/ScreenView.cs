/*
 * Base view for screen prefabs that receive a context. PrefabListLoadableScreenWithContext calls
 * SetLoadableScreen and SetContext after instantiation, and subscribes to ViewIsReadyToShowSignal
 * when it waits for the view. SignalViewIsReady fires that signal, and ScreenView<T> stores the
 * screen and holds the context typed as T.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public abstract class ScreenViewBase : View
    {
        public Signal ViewIsReadyToShowSignal = new Signal();

        public abstract void SetLoadableScreen(PrefabListLoadableScreenWithContext screen);
        public abstract void SetContext(object context);

        public void SignalViewIsReady()
        {
            ViewIsReadyToShowSignal.Dispatch();
        }
    }

    public class ScreenView<T>: ScreenViewBase
    {
        protected PrefabListLoadableScreenWithContext LoadableScreen;
        protected T Context;

        public override void SetLoadableScreen(PrefabListLoadableScreenWithContext screen)
        {
            LoadableScreen = screen;
        }
        public override void SetContext(object context)
        {
            // A context that is not a T makes this cast throw InvalidCastException.
            Context = (T)context;
        }

        public T GetContext()
        {
            return Context;
        }

        public PrefabListLoadableScreenWithContext GetLoadableScreen()
        {
            return LoadableScreen;
        }
    }
}
