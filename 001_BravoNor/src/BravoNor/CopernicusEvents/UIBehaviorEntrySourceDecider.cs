using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Works out which screen the player came from by looking at the visible screens.
    /// </summary>
    public class UIBehaviorEntrySourceDecider
    {
        [Inject] public ScreenLoader ScreenLoader { private get; set; }

        public virtual UIBehaviorEntrySource GetEntrySource()
        {
            // Stays Unknown if no layer shows a recognized screen.
            UIBehaviorEntrySource entrySource = UIBehaviorEntrySource.Unknown;
            ScreenGrid grid = ScreenLoader.GetScreenGrid();
            // Walks from the top layer down, so the topmost recognized screen wins and the loop
            // stops at the first match.
            for (int i = grid.GetNumberOfActiveLayers() - 1; i >= 0 && entrySource == UIBehaviorEntrySource.Unknown; --i)
            {
                var screen = grid.GetVisibleScreenOnLayer(i);
                // An empty layer ends the search, so recognized screens below it are never
                // checked.
                if (screen == null)
                {
                    break;
                }

                switch (screen.Name)
                {
                    case ScreenNames.LandingScreen:
                    {
                        entrySource = UIBehaviorEntrySource.LandingScreen;
                        break;
                    }
                    
                    case ScreenNames.PlantProgression:
                    {
                        entrySource = UIBehaviorEntrySource.PlantHq;
                        break;
                    }
                    
                    case ScreenNames.ZombieProgression:
                    {
                        entrySource = UIBehaviorEntrySource.ZombieHq;
                        break;
                    }
                    
                    case ScreenNames.PvpModeSelect:
                    {
                        entrySource = UIBehaviorEntrySource.PvP;
                        break;
                    }

                    // These two screens are matched by literal name, so renaming them silently
                    // yields Unknown.
                    case "PVEYouWon":
                    {
                        entrySource = UIBehaviorEntrySource.WinScreen;
                        break;
                    }

                    case "PVEYouLost":
                    {
                        entrySource = UIBehaviorEntrySource.LossScreen;
                        break;
                    }

                    case ScreenNames.PostGameNextGameScreen:
                    {
                        entrySource = UIBehaviorEntrySource.PostGameNextGameScreen;
                        break;
                    }

                    case ScreenNames.PersistentStore:
                    {
                        entrySource = UIBehaviorEntrySource.Store;
                        break;
                    }

                    case ScreenNames.PackOpeningScreen:
                    {
                        entrySource = UIBehaviorEntrySource.PackOpening;
                        break;
                    }

                    case ScreenNames.DailyBattle:
                    {
                        entrySource = UIBehaviorEntrySource.BotD;
                        break;
                    }
                }
            }
            return entrySource;
        }
    }
}
