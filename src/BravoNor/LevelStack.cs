/*
 * Holds level ID strings in a last-in, first-out stack.
 */
using System;
using System.Collections.Generic;

namespace BravoNor
{
  public class LevelStack
  {
    public readonly Stack<String> LevelIdStack = new Stack<string>();
  }
}
