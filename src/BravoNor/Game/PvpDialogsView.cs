/*
 * View holding the two PvP connection dialogs, waiting-for-reconnect and opponent-disconnected,
 * with calls to show or hide them.
 */
using BravoNor.Matchmaking;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    public class PvpDialogsView : View
    {
        public GameDialogView WaitingOnOpponentDialog;
        public GameDialogView OpponentDisconnectedDialog;
        
        public void ShowWaitingForOpponentToReconnectDialog(float delay)
        {
            WaitingOnOpponentDialog.Show(delay);
        }

        public void ShowOpponentDisconnectedDialog()
        {
            // The waiting dialog is hidden first, so the two dialogs never appear together on this
            // path.
            WaitingOnOpponentDialog.Hide();
            OpponentDisconnectedDialog.Show();
        }

        public void HideAllDialogs ()
        {
            WaitingOnOpponentDialog.Hide();
            OpponentDisconnectedDialog.Hide();
        }
        
        /// <summary>
        /// Exposes the disconnected dialog's close signal; the mediator treats that close press as
        /// quitting.
        /// </summary>
        public Signal PressQuitSignal { get { return OpponentDisconnectedDialog.OnCloseClicked; } }
    }
}
