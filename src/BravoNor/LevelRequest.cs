/*
 * Names a level to load and carries a signal that passes the request back on completion.
 */
using System;

using strange.extensions.signal.impl;

namespace BravoNor
{
  public class LevelRequest
  {
    public String LevelName;
    public readonly Signal<LevelRequest> CompleteSignal = new Signal<LevelRequest>();
  }
}
