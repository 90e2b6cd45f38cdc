/*
 * When the prefab is instantiated, passes Parameters to its GenericYesNoMessageBoxView through
 * Configure, so Parameters must be set before loading.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class GenericYesNoMessageLoadableScreen : PrefabListLoadableScreen
	{
		public GenericYesNoMessageBoxParameters Parameters;

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			instantiatedObject.GetComponent<GenericYesNoMessageBoxView>().Configure(Parameters);
		}
	}
}
