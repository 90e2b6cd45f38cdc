/*
 * Keeps a toggle widget in step with a CheatToggle's value, both when data is assigned and after
 * the command is activated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Carrot
{
	[AddComponentMenu("Carrot/Cheats/Internal/Cheat Toggle Adaptor")]
    public class CheatToggleAdaptor : CheatCommandAdaptor
    {
        public GameObject Toggle;

        public override void SetData(object data)
        {
            if (data is CheatToggle)
            {
                CheatToggle toggle = data as CheatToggle;
                SetToggleValue(Toggle, toggle.Value);
                // Key is taken from the toggle before the base class handles the data.
                Key = toggle.Key;
            }

            base.SetData(data);
        }

        protected override void PostActivate(CheatCommandBase command)
        {
            if (command is CheatToggle)
            {
                SetToggleValue(Toggle, (command as CheatToggle).Value);
            }
        }
    }
}
