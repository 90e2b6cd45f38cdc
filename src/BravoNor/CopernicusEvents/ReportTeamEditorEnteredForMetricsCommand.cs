/*
 * When the team editor opens, builds a TeamEditor UI behavior telemetry event and dispatches it.
 * The entry source is inferred from the names of the screens visible on each active layer of the
 * screen grid. The subtype comes from the faction in the injected TeamEditorData, and time engaged
 * is fixed at zero. Visible names are gathered into a set first, so the entry source is decided by
 * membership tests on that set.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Screen data injected into the command; it carries the faction the editor was opened for.
    /// </summary>
    public struct TeamEditorData
    {
        public readonly FactionType Faction;

        public TeamEditorData(FactionType faction)
        {
            Faction = faction;
        }
    }
    public class ReportTeamEditorEnteredForMetricsCommand : HeroesCommand
    {
        private const string PLANT_FACTION_SUBTYPE = "Plant";
        private const string ZOMBIE_FACTION_SUBTYPE = "Zombie";
        
        public ReportTeamEditorEnteredForMetricsCommand() { }
        
        [Inject]
        public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }
        
        [Inject] 
        public ScreenLoader ScreenLoader { private get; set; }
        
        [Inject]
        public TeamEditorData ScreenData { private get; set; }

        public override void Execute()
        {
            var visibleScreenNames = GetVisibleScreenNames();

            var uiBehaviorTelemetryEvent = new CopernicusUIBehaviorEvent
            {
                EntrySource = GetEntrySource(visibleScreenNames),
                Type = UIBehaviorType.TeamEditor,
                Subtype = GetUIBehaviorSubType(),
                TimeEngaged = 0
            };
            
            ReportUIBehaviorTelemetrySignal.Dispatch(uiBehaviorTelemetryEvent);
        }

        private UIBehaviorEntrySource GetEntrySource(HashSet<string> visibleScreenNames)
        {
            // Checks run in priority order: a progression screen wins over the collection screen,
            // which wins over PvP mode select. For example, a grid showing both CollectionScreen
            // and PvpModeSelect reports Collection.
            if (visibleScreenNames.Contains("PlantProgression") ||
                visibleScreenNames.Contains("ZombieProgression"))
            {
                return UIBehaviorEntrySource.PvE;
            }

            if (visibleScreenNames.Contains("CollectionScreen"))
            {
                return UIBehaviorEntrySource.Collection;
            }

            if (visibleScreenNames.Contains("PvpModeSelect"))
            {
                return UIBehaviorEntrySource.PvP;
            }
            
            return UIBehaviorEntrySource.Unknown;
        }

        private string GetUIBehaviorSubType()
        {
            // Any faction other than Plants, not only Zombies, is reported with the Zombie
            // subtype.
            return ScreenData.Faction == FactionType.Plants ? PLANT_FACTION_SUBTYPE : ZOMBIE_FACTION_SUBTYPE;
        }

        private HashSet<string> GetVisibleScreenNames()
        {
            var visibleScreenNames = new HashSet<string>();
            
            ScreenGrid screenGrid = ScreenLoader.GetScreenGrid();

            // Takes one visible screen per active layer; the same name appearing on two layers
            // collapses into one set entry.
            for (int layerIndex = 0; layerIndex < screenGrid.GetNumberOfActiveLayers(); layerIndex++)
            {
                ScreenRequest screenRequest = screenGrid.GetVisibleScreenOnLayer(layerIndex);
                visibleScreenNames.Add(screenRequest.Name);
            }
            
            return visibleScreenNames;
        }
    }
}
