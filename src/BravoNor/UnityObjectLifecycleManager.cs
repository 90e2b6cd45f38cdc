/*
 * Lazily creates one shared instance and forwards Destroy to Unity's Object.Destroy, which defers
 * destruction until the current frame ends.
 */
using UnityEngine;

namespace BravoNor
{
    [ExcludeFromCodeCoverage]
public class UnityObjectLifecycleManager : ObjectLifecycleManager
	{
		private static UnityObjectLifecycleManager Instance;
        
		public UnityObjectLifecycleManager() { }
        
		public static ObjectLifecycleManager GetInstance()
		{
			if (Instance == null)
			{
				Instance = new UnityObjectLifecycleManager();
			}
			return Instance;
		}

		public void Destroy(Object obj)
		{
		    Object.Destroy(obj);
		}
	}
}
