/*
 * Works out which screen a UI behavior began from. It reads the screen grid's visible layers from
 * the top down and maps the first recognised screen name to an entry source, returning Unknown
 * when none match.
 */
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorEntrySourceDecider
    {
        [Inject] public ScreenLoader ScreenLoader { private get; set; }

        public virtual UIBehaviorEntrySource GetEntrySource()
        {
            UIBehaviorEntrySource entrySource = UIBehaviorEntrySource.Unknown;
            ScreenGrid grid = ScreenLoader.GetScreenGrid();
            // Runs from the highest active layer down to layer 0 and stops as soon as a case sets
            // a source. With layers 0 to 2, an unlisted screen on layer 2 and the store on layer
            // 1, the result is Store.
            for (int i = grid.GetNumberOfActiveLayers() - 1; i >= 0 && entrySource == UIBehaviorEntrySource.Unknown; --i)
            {
                var screen = grid.GetVisibleScreenOnLayer(i);
                // A layer with no visible screen ends the whole search, so lower layers are never
                // checked. The result is then Unknown, because any earlier match would already
                // have ended the loop.
                if (screen == null)
                {
                    break;
                }

                // A name with no case leaves entrySource at Unknown, which lets the loop move down
                // one layer.
                switch (screen.Name)
                {
                    case ScreenName.LANDING_SCREEN:
                    {
                        entrySource = UIBehaviorEntrySource.LandingScreen;
                        break;
                    }
                    
                    case ScreenName.PLANT_PROGRESSION:
                    {
                        entrySource = UIBehaviorEntrySource.PlantHq;
                        break;
                    }
                    
                    case ScreenName.ZOMBIE_PROGRESSION:
                    {
                        entrySource = UIBehaviorEntrySource.ZombieHq;
                        break;
                    }
                    
                    case ScreenName.PVP_MODE_SELECT:
                    {
                        entrySource = UIBehaviorEntrySource.PvP;
                        break;
                    }

                    // The win and loss screens are matched on literal names rather than ScreenName
                    // constants.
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

                    case ScreenName.POST_GAME_SCREEN:
                    {
                        entrySource = UIBehaviorEntrySource.PostGameNextGameScreen;
                        break;
                    }

                    case ScreenName.PERSISTENT_STORE:
                    {
                        entrySource = UIBehaviorEntrySource.Store;
                        break;
                    }

                    case ScreenName.PACK_OPENING_SCREEN:
                    {
                        entrySource = UIBehaviorEntrySource.PackOpening;
                        break;
                    }

                    case ScreenName.DAILY_BATTLE:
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
