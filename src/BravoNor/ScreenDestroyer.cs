/*
 * Collects screen requests given at construction and, on DestroyOldScreens, destroys each non-null
 * one that no longer needs to load. Contains lets callers check whether a request is in the set.
 */
using System.Collections.Generic;

namespace BravoNor
{
    public class ScreenDestroyer
    {
        private readonly List<ScreenRequest> Screens = new List<ScreenRequest>();

        public ScreenDestroyer()
        {
        }

        public ScreenDestroyer(ScreenRequest screen)
        {
            Screens.Add(screen);
        }

        public ScreenDestroyer(IEnumerable<ScreenRequest> screens)
        {
            Screens.AddRange(screens);
        }

        public void DestroyOldScreens()
        {
            foreach (ScreenRequest screen in Screens)
            {
                // Requests that still need to load, and null entries, are skipped.
                if (screen != null && !screen.NeedsToLoad)
                {
                    screen.Destroy();
                }
            }
        }

        public bool Contains(ScreenRequest screen)
        {
            // Uses List.Contains, so matching goes through ScreenRequest's Equals.
            return Screens.Contains(screen);
        }
    }
}
