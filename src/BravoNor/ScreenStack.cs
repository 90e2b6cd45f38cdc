/*
 * Keeps screen requests in a list used as a stack, with the top at the end. Peeks and pops return
 * null on an empty stack rather than throwing. The multi-pop helpers return the removed screens
 * top first.
 */
using System.Collections.Generic;

namespace BravoNor
{
    public class ScreenStack
    {
        public int Count => Screens.Count;

        private readonly List<ScreenRequest> Screens = new List<ScreenRequest>();

        public void Push( ScreenRequest screen )
        {
            Screens.Add( screen );
        }

        public ScreenRequest GetPreviousScreen()
        {
            if ( Screens.Count > 1 )
            {
                // The screen second from the top: for [A, B, C] this is B, and with fewer than two
                // screens the result is null.
                return Screens[Screens.Count - 2];
            }

            return null;
        }

        public ScreenRequest TryPeekScreenStack()
        {
            return Screens.Count > 0 ? Screens[Screens.Count - 1] : null;
        }

        public ScreenRequest TryPopScreenStack()
        {
            if ( Screens.Count > 0 )
            {
                ScreenRequest screenRequest = Screens[Screens.Count - 1];
                Screens.RemoveAt(Screens.Count - 1);
                return screenRequest;
            }
          
            return null;
        }

        public ScreenRequest FindScreen( string screenName )
        {
            // Searches from the bottom, so when names repeat, the oldest match is returned.
            foreach ( ScreenRequest screenRequest in Screens )
            {
                if ( screenRequest.Name == screenName )
                {
                    return screenRequest;
                }
            }

            return null;
        }

        /// <summary>
        /// Pops until the named screen is on top and leaves it there: for [A, B, C], PopTo("A")
        /// returns [C, B] and leaves [A]. If the name is absent, the whole stack is emptied.
        /// </summary>
        public List<ScreenRequest> PopTo( string screenName )
        {
            List<ScreenRequest> poppedScreens = new List<ScreenRequest>();

            while ( Screens.Count > 0 )
            {
                ScreenRequest next = TryPeekScreenStack();
                if ( next == null || next.Name == screenName )
                {
                    break;
                }
                else
                {
                    TryPopScreenStack();
                    poppedScreens.Add(next);
                }
            }

            return poppedScreens;
        }

        public List<ScreenRequest> PopCount( int numToPop )
        {
            List<ScreenRequest> poppedScreens = new List<ScreenRequest>();

            // A count of zero or less pops nothing, and a count above the size empties the stack.
            while ( Screens.Count > 0 && poppedScreens.Count < numToPop)
            {
                ScreenRequest next = TryPopScreenStack();
                if ( next == null )
                {
                    break;
                }
               
                poppedScreens.Add(next);
            }

            return poppedScreens;
        }

        public void Remove( ScreenRequest screen )
        {
            // Removes the first matching entry from anywhere in the stack, not only the top;
            // nothing happens if there is no match.
            Screens.Remove( screen );
        }
    }
}
