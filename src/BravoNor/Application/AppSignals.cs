using strange.extensions.signal.impl;
using BravoNor.Common;

namespace BravoNor.Application
{
  public class AppStartSignal : Signal
  {
  }

  public class AppTestStartSignal : Signal
  {
  }

  public class FatalErrorSignal : Signal<string>
  {
  }

  public class ShakeScreenSignal : Signal<ShakeData>
  {
  }

  public class AppLostFocusSignal : Signal
  {
  }

  /// <summary>
  /// Payload is the seconds since focus was last lost. It is about 0 after a repeated gain with no
  /// loss between.
  /// </summary>
  public class AppGainedFocusSignal : Signal<float>
  {
  }

  /// <summary>
  /// True when the app pauses, false when it resumes.
  /// </summary>
  public class AppPauseStatusChangedSignal : Signal<bool>
  {
  }

  public class AppQuitSignal : Signal
  {
  }

  /// <summary>
  /// Dispatched to immediately navigate to the requested screen. The
  /// default behavior will play sound fades and replay FTUE steps if
  /// appropriate
  /// </summary>
  public class NavigateToScreenSignal : Signal<NavigationType>
  {
  }

  /// <summary>
  /// No payload. Listeners get only the fact that the error happened.
  /// </summary>
  public class FatalOutOfDiskErrorSignal : Signal
  {
  }
}
