using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BravoNor
{
    [ExcludeFromCodeCoverage]
    public class UnityLevelLoader : MonoBehaviour, LevelLoader
	{
		private bool IsUnloading = false;
		private readonly List<string> LoadedSceneNames = new List<string>();

		/// <summary>
		/// These scenes are not recorded and do not wait for an unload, so UnloadAllLevels leaves
		/// them loaded.
		/// </summary>
		public void LoadLevelAdditiveAsync(string levelName)
		{
			SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
		}
        
        
		public void LoadLevelAdditiveAsync(LevelRequest request)
		{
			StartCoroutine(SendLoadLevelAdditiveAsyncRequest(request));
		}
        
        
        public void UnloadAllLevels()
		{
			StartCoroutine(UnloadAllAsync());
		}

		private IEnumerator UnloadAllAsync()
		{
			IsUnloading = true;
			
			// If we don't do some amount of work, Unity yells at us with a null reference exception.
			// Nonetheless if we don't wait one frame, then we end up unloading Global (never loaded) and missing active levels
			yield return null;

			while (LoadedSceneNames.Count > 0)
			{
				// Unloads the most recently loaded scene first.
				var sceneName = LoadedSceneNames[LoadedSceneNames.Count-1];
				LoadedSceneNames.Remove(sceneName);
				SceneManager.UnloadScene(sceneName);
			}
			IsUnloading = false;
		}

		private IEnumerator SendLoadLevelAdditiveAsyncRequest(LevelRequest request)
		{
			// Loads requested during an unload wait for it to finish, so their scene is not
			// dropped from the list being drained.
			while(IsUnloading)
			{
				yield return null;
			}
			
		    yield return SceneManager.LoadSceneAsync(request.LevelName, LoadSceneMode.Additive);
		    
            // Recorded only after loading completes, so the completion signal fires once the scene
            // is tracked.
            LoadedSceneNames.Add(request.LevelName);
			request.CompleteSignal.Dispatch(request);
			
			yield break;
		}
		
	}
}
