/*
 * Thrown by PopToScreen when the requested screen name is not in the grid.
 */
using System;

namespace BravoNor.Common
{
    public class ScreenNotFoundOnStackException : Exception
    {
        public ScreenNotFoundOnStackException(string screenName) : base("Cannot PopToScreen: " + screenName)
        {
        }
    }
}
