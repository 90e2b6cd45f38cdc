/*
 * Applies settings to a ToastArguments object that the caller passes in.
 */
namespace BravoNor.Quests
{
    public interface ToastArgumentSetter
    {
        void Set( ToastArguments args );
    }
}
