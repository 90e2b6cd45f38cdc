/*
 * Sets up a progression screen view for the stinger event and reports whether that event is
 * active.
 */
using BravoNor.ProgressionScreen;

namespace BravoNor.StingerEvent
{
    public interface IStingerEventUtils
    {
        void SetupStingerEventProgressionScreenView( ProgressionScreenView view );
        bool IsStingerEventActive();
    }
}
