/*
 * Copies each faction chosen in PvpFactionSelectView into the shared PvpFactionSelection, so the
 * latest choice overwrites earlier ones. The listener is added on register and removed on remove,
 * so a removed mediator stops writing the selection.
 */
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpFactionSelectViewMediator : Mediator
    {
        [Inject]
        public PvpFactionSelectView View { private get; set; }

        [Inject]
        public PvpFactionSelection PvpFactionSelection { private get; set; }

        public override void OnRegister()
        {
            View.FactionChosenSignal.AddListener(OnFactionChosen);
        }

        public override void OnRemove()
        {
            View.FactionChosenSignal.RemoveListener(OnFactionChosen);
        }

        private void OnFactionChosen(FactionType faction)
        {
            PvpFactionSelection.SelectedFaction = faction;
        }
    }
}
