/*
 * Drives a cheat menu's group dropdown and a stack of layer objects from CarrotCheatManager's
 * selected command path. Start subscribes to the manager's events, fills the dropdown and restores
 * the path it found. After that, the event handlers only set flags, and Update does the work once
 * per frame. PopulateCommandGroups picks the group and writes it back as the selected path.
 * UpdateCommands splits that path and gives each prefix's query results to the matching layer's
 * CheatCommandDatabaseAdaptor, hiding the layers the path doesn't reach.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Carrot
{
    /// <summary>
    /// Gui component responsible for the display of a cheat command group.
    ///     Restrictions : This assumes only one top level path is present on the path
    /// </summary>
	[AddComponentMenu("Carrot/Cheats/Internal/Carrot Cheat Command Group View")]
    public class CheatCommandGroupView : CarrotViewHandlerBase
    {
        /// <summary>
        /// Dropdown listing the top-level group names; changes to its selected option go to
        /// HandleGroupSelectionChange.
        /// </summary>
        [SerializeField]
        public GameObject CategoryDropdown;

        /// <summary>
        /// One entry per path depth: index 0 shows the group's query results, index 1 the next
        /// component, and so on. Null entries, or entries without a CheatCommandDatabaseAdaptor,
        /// are skipped.
        /// </summary>
        [SerializeField] 
        public GameObject[] CommandGroupDataAdaptorLayers;

        /// <summary>
        /// Name of the group currently shown; null until Start reads the manager's path or a
        /// population picks one.
        /// </summary>
        private string SelectedGroup = null;
        /// <summary>
        /// Dirty and PathChanged are set by the event handlers and cleared by Update once it has
        /// acted on them.
        /// </summary>
        private bool Dirty = false;
        private bool PathChanged = false;

        // Use this for initialization
        void Start()
        {
            // Stays empty when there is no manager, which also skips the restore below, since that
            // step dereferences the manager.
            string previousPath = string.Empty;
            if (SingletonMonoBehaviour<CarrotCheatManager>.Exists)
            {
                SingletonMonoBehaviour<CarrotCheatManager>.Instance.CheatSetChanged += OnCheatSetChanged;
                SingletonMonoBehaviour<CarrotCheatManager>.Instance.CheatPathChanged += OnCheatPathChanged;

                // Save this off now, as preparing dropdowns can cause the path to change
                previousPath = SingletonMonoBehaviour<CarrotCheatManager>.Instance.SelectedCommandPath;
                SelectedGroup = CheatPath.GetCategory(previousPath);
            }

            SetDropdownCallback(CategoryDropdown, HandleGroupSelectionChange);

            // This overwrites the manager's path with just the group name, which is why
            // previousPath was saved first. The next lines put back the full path, including any
            // sub-levels, and show it.
            PopulateCommandGroups(SelectedGroup);
            if (!string.IsNullOrEmpty(previousPath))
            {
                SingletonMonoBehaviour<CarrotCheatManager>.Instance.SelectedCommandPath = previousPath;
                UpdateCommands(previousPath);
            }
        }

        private void OnDestroy()
        {
            if (SingletonMonoBehaviour<CarrotCheatManager>.Exists)
            {
                SingletonMonoBehaviour<CarrotCheatManager>.Instance.CheatSetChanged -= OnCheatSetChanged;
                SingletonMonoBehaviour<CarrotCheatManager>.Instance.CheatPathChanged -= OnCheatPathChanged;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // A full repopulate takes priority over a pending path change, and it clears that
            // change because repopulating resets the path to the group and refreshes its commands.
            if (Dirty)
            {
                PathChanged = false;

                PopulateCommandGroups(SelectedGroup);
                UpdateCommands(SingletonMonoBehaviour<CarrotCheatManager>.Instance.SelectedCommandPath);
                Dirty = false;
            }
            else if (PathChanged)
            {
                UpdateCommands(SingletonMonoBehaviour<CarrotCheatManager>.Instance.SelectedCommandPath);
                PathChanged = false;
            }
        }

        private void OnCheatSetChanged()
        {
            Dirty = true;
        }

        /// <summary>
        /// The argument is ignored; Update reads the manager's path when it runs, so several
        /// changes in one frame cause a single refresh.
        /// </summary>
        private void OnCheatPathChanged(string path)
        {
            PathChanged = true;
        }

        /// <summary>
        /// Picks the group and shows it in the dropdown. Example: names b and a with preferred c
        /// sort to a, b; c is absent, so a is selected. With no names at all, the dropdown,
        /// SelectedGroup and the path are all left unchanged.
        /// </summary>
        private void PopulateCommandGroups(string preferredGroupToSelect)
        {
            if (SingletonMonoBehaviour<CarrotCheatManager>.Exists)
            {
                List<string> options = SingletonMonoBehaviour<CarrotCheatManager>.Instance.CommandDatabase.GetTopGroupNames();
                options.Sort();

                if (options.Count > 0)
                {
                    // Always have a group selected, so query can return useful results
                    SelectedGroup = options[0];

                    // select the preferred group, if available
                    if (!string.IsNullOrEmpty(preferredGroupToSelect) && options.Contains(preferredGroupToSelect))
                    {
                        SelectedGroup = preferredGroupToSelect;
                    }

                    SetDropdownOptions(CategoryDropdown, options, SelectedGroup);
                    // Resets the manager's path to the bare group, dropping any deeper path
                    // components.
                    SavePathSelection(SelectedGroup);
                }
            }
        }

        /// <summary>
        /// The index comes from the dropdown; if it maps to an empty name, the selection and the
        /// path stay unchanged.
        /// </summary>
        private void HandleGroupSelectionChange(int selection)
        {
            string selectedGroup = GetDropdownOption(CategoryDropdown, selection);
            if (!string.IsNullOrEmpty(selectedGroup))
            {
                SelectedGroup = selectedGroup;
                SavePathSelection(SelectedGroup);
            }
        }

        private void SavePathSelection(string path)
        {
            SingletonMonoBehaviour<CarrotCheatManager>.Instance.SelectedCommandPath = SelectedGroup;
        }

        /// <summary>
        /// Queries each prefix of the path in turn. Example: a path with components X and Y queries
        /// X for layer 0, then X, separator, Y for layer 1, and empties and hides layers from 2
        /// upward.
        /// </summary>
        private void UpdateCommands(string path)
        {
            // Splitting an empty path yields one empty component, so pathLength only becomes 0
            // when the layer array is empty.
            string[] pathComponents = path.Split(CheatPath.PathSeparator);
            int pathLength = pathComponents.Length;
            // Make sure we have enough layers to show the path
            if (pathLength > CommandGroupDataAdaptorLayers.Length)
            {
                Debug.LogWarning("Can't show cheat path " + path + " as only " + CommandGroupDataAdaptorLayers.Length + " layers are available.");
                // Components deeper than the last layer are simply not shown.
                pathLength = CommandGroupDataAdaptorLayers.Length;
            }

            // Nothing is refreshed unless CarrotCheatManager exists.
            if (SingletonMonoBehaviour<CarrotCheatManager>.Exists && pathLength > 0)
            {
                string tempPath = string.Empty;
                for (int index = 0; index < pathLength; index++)
                {
                    tempPath += pathComponents[index];
                    List<ICarrotDatabaseElement> results = SingletonMonoBehaviour<CarrotCheatManager>.Instance.CommandDatabase.Query(tempPath);

                    if (CommandGroupDataAdaptorLayers[index] != null)
                    {
                        CheatCommandDatabaseAdaptor databaseAdaptor = CommandGroupDataAdaptorLayers[index].GetComponent<CheatCommandDatabaseAdaptor>();
                        if (databaseAdaptor != null)
                        {
                            databaseAdaptor.AdaptRecords(results);
                            databaseAdaptor.SetVisible(true);
                        }
                    }

                    // Appended after each component so the next pass builds the next prefix; the
                    // final trailing separator is never queried.
                    tempPath += CheatPath.PathSeparator;
                }

                // Layers past the path get an empty record list before hiding, so they hold
                // nothing stale if shown again.
                for (int index = pathLength; index < CommandGroupDataAdaptorLayers.Length; ++index)
                {
                    if (CommandGroupDataAdaptorLayers[index] != null)
                    {
                        CheatCommandDatabaseAdaptor databaseAdaptor = CommandGroupDataAdaptorLayers[index].GetComponent<CheatCommandDatabaseAdaptor>();
                        if (databaseAdaptor != null)
                        {
                            databaseAdaptor.AdaptRecords(new List<ICarrotDatabaseElement>());
                            databaseAdaptor.SetVisible(false);
                        }
                    }
                }
            }
        }
    }
}
