/*
 * Debug menu item that, when selected, runs the base selection handling and then invokes its
 * ActionableEntryNode's click handler. It refreshes its label afterwards, so label text changed by
 * the action shows at once.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
	public class ActionMenuItem : BaseMenuItem
	{
		public ActionMenuItem(GameObject itemParent, GameObject menuLevelParent, ActionableEntryNode entryNode, 
							UguiDebugMenuRenderer debugMenuRenderer)
			: base(itemParent, menuLevelParent, entryNode, debugMenuRenderer, null)
		{
		}

		public override void OnSelected()
		{
			base.OnSelected();

			((ActionableEntryNode)EntryNode).HandleClicked();
			RefreshLabel();
		}
	}
}
