/*
 * Screen that passes its Parameters to the error box view in each instantiated prefab. When a
 * dismissal callback is set, it also makes the Android back button run that callback.
 */
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.Common
{
	/// @see GenericErrorBinder
	public class GenericErrorMessageBoxScreen : PrefabListLoadableScreen
	{
		public GenericErrorMessageBoxParameters Parameters;

		public GenericErrorMessageBoxScreen()
		{
		}


		/// <summary>
		/// Assumes the prefab has a GenericErrorMessageBoxView. If it doesn't, GetComponent returns
		/// null and the assignment throws.
		/// </summary>
		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			GenericErrorMessageBoxView genericErrorMessageBoxView = instantiatedObject.GetComponent<GenericErrorMessageBoxView>();
			genericErrorMessageBoxView.Parameters = Parameters;
			ApplyCloseAction(instantiatedObject);
		}

		void ApplyCloseAction(GameObject instantiatedObject)
		{
			// The back-button handler is optional. Without a callback, or without the handler, the
			// back button keeps its own behaviour.
			if (Parameters.OnDialogDismissed != null)
			{
				var androidBackButtonHandler = instantiatedObject.GetComponent<AndroidBackButtonHandler>();
				if (null != androidBackButtonHandler)
				{
					androidBackButtonHandler.OnCloseAction = Parameters.OnDialogDismissed;
				}
			}
		}
	}
}
