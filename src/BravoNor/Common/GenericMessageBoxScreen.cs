/*
 * Once the base handling has run, hands the parameters set beforehand to the GenericMessageBoxView
 * on the instantiated prefab.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class GenericMessageBoxScreen : PrefabListLoadableScreen
	{
		public GenericMessageBoxParameters GenericMessageBoxParameters { private get; set; }

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			base.PrefabInstantiated(prefabPath, instantiatedObject);

			instantiatedObject.GetComponent<GenericMessageBoxView>().GenericMessageBoxParameters = GenericMessageBoxParameters;
		}
	}
}
