using UnityEngine;
using UnityEngine.SceneManagement;

namespace BravoNor.Application
{
	/// <summary>
	/// Load the Application scene, where we load all our strings, assets, meta data, and other resources.
	/// Does some cleanup just in case we load into this scene repeatedly (e.g. from the "app" scene, without
	/// quitting the device).
	/// </summary>
	public class LoadApplicationScene : MonoBehaviour
	{
		/// <summary>
		/// Clears any ApplicationRoot object and AppRoot scripts left from an earlier load, so
		/// entering this scene again does not leave duplicate roots, then loads the Application
		/// scene.
		/// </summary>
		private void Awake()
		{
			// Just as a convenience during development: if there's already an ApplicationRoot object around, destroy it.
			GameObject existingRootObject = GameObject.Find("ApplicationRoot");
			if (existingRootObject != null)
			{
				Destroy(existingRootObject);
			}

			// Destroy any "AppRoot" script-containing objects that already exist.
			foreach (AppRoot otherAppRootInstance in FindObjectsOfType<AppRoot>())
			{
				Debug.Log(string.Format("Destroying an AppRoot game object that should not exist: {0}", otherAppRootInstance));
				// This destroys the AppRoot component only, not the GameObject that holds it.
				Destroy(otherAppRootInstance);
			}

			SceneManager.LoadScene("Application");
		}

		public void LoadIt()
		{
			// Only logs; the scene load already happened in Awake.
			Debug.Log("LoadApplicationScene.LoadIt called -- Awake should do the trick on its own");
		}
	}
}
