/*
 * Lists the multi log system's logs in a dropdown, shows the chosen log's text, and offers buttons
 * that copy, email or clear it. Every new selection goes through SelectLog, which moves the focus
 * flag and refreshes the text. SelectedLog is the shared state that the button handlers read.
 * Update redraws that log's text every frame, so new lines appear without any event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Carrot
{
    /// <summary>
    /// View that lists the logs of the multi log system, shows the text of the
    /// selected log and allows copying, emailing and clearing it.
    /// </summary>
    [AddComponentMenu( "Carrot/Cheats/Internal/Carrot Cheat Log View" )]
    public class CarrotCheatLogView : CarrotViewHandlerBase
    {
        public GameObject CategoryDropdown;
        public GameObject SubCategoryDropdown;
        public GameObject TextView;
        public GameObject CopyButton;
        public GameObject EmailButton;
        public GameObject ClearButton;

        /// <summary>
        /// Name of the log currently shown.
        /// </summary>
        string SelectedLog;

        private void Start()
        {
            // Reading the focused log first lets a newly spawned view reopen the log that was in
            // focus before; when no log claims focus this is empty and PopulateLogs falls back to
            // the first name.
            if ( CarrotMultiLogSystem.Exists )
            {
                CarrotMultiLogSystem.Instance.LogSetChanged += OnLogSetChanged;
                SelectedLog = CarrotMultiLogSystem.Instance.GetLogInFocus();
            }

            SetDropdownCallback( CategoryDropdown, HandleLogSelectionChange );
            SetButtonCallback( CopyButton, OnCopyLog );
            SetButtonCallback( EmailButton, OnEmailLog );
            SetButtonCallback( ClearButton, OnClearLog );

            PopulateLogs( SelectedLog );
        }

        private void OnDestroy()
        {
            if ( CarrotMultiLogSystem.Exists )
            {
                // Unsubscribing keeps the long-lived singleton from calling into this destroyed
                // view when logs are later added or removed.
                CarrotMultiLogSystem.Instance.LogSetChanged -= OnLogSetChanged;
            }
        }

        void OnCopyLog()
        {
            CarrotMultiLogSystem.Instance.CopyLogToClipboard( SelectedLog );
        }

        void OnEmailLog()
        {
            CarrotMultiLogSystem.Instance.CopyLogToEmail( SelectedLog );
        }

        void OnClearLog()
        {
            CarrotMultiLogSystem.Instance.ClearLog( SelectedLog );
        }

        void OnLogSetChanged()
        {
            PopulateLogs( SelectedLog );
        }

        /// <summary>
        /// Fills the dropdown with the sorted log names and selects the preferred
        /// log if it exists, otherwise the first one.
        /// </summary>
        /// <param name="preferredLogToSelect"></param>
        void PopulateLogs( string preferredLogToSelect = "" )
        {
            if ( CarrotMultiLogSystem.Exists )
            {
                List<string> names = CarrotMultiLogSystem.Instance.GetLogNames();
                // Sorting makes the order independent of registration order: logs added as Net
                // then AI show as AI, Net, and a preferred name of Audio that is not present falls
                // back to AI.
                names.Sort();

                if ( names.Count > 0 )
                {
                    SelectedLog = names[ 0 ];

                    if ( !string.IsNullOrEmpty( preferredLogToSelect ) && names.Contains( preferredLogToSelect ) )
                    {
                        SelectedLog = preferredLogToSelect;
                    }

                    SetDropdownOptions( CategoryDropdown, names, SelectedLog );
                    SelectLog( SelectedLog );
                }
            }
        }

        void HandleLogSelectionChange( int selection )
        {
            string logName = GetDropdownOption( CategoryDropdown, selection );
            if ( !string.IsNullOrEmpty( logName ) )
            {
                SelectLog( logName );
            }
        }

        /// <summary>
        /// Moves the focus from the previously selected log to the new one.
        /// </summary>
        /// <param name="logName"></param>
        void SelectLog( string logName )
        {
            if ( CarrotMultiLogSystem.Exists )
            {
                // The old name is unfocused before SelectedLog is overwritten, since afterwards it
                // can no longer be looked up.
                CarrotMultiLogSystem.Instance.SetLogInFocus( SelectedLog, false );
                SelectedLog = logName;
                CarrotMultiLogSystem.Instance.SetLogInFocus( SelectedLog, true );

                UpdateLogText( logName );
            }
        }

        void UpdateLogText( string logName )
        {
            if ( CarrotMultiLogSystem.Exists )
            {
                // An unknown name yields an empty string from GetLogText, which blanks the text
                // view.
                string text = CarrotMultiLogSystem.Instance.GetLogText( logName, true, string.Empty );
                SetTextDisplay( TextView, text );
            }
        }

        private void Update()
        {
            UpdateLogText( SelectedLog );
        }
    }
}
