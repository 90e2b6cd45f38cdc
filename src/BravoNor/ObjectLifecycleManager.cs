/*
 * Destroys an Object, which resolves to UnityEngine.Object here because only UnityEngine is
 * imported.
 */
using UnityEngine;

namespace BravoNor
{
	public interface ObjectLifecycleManager
	{
		void Destroy(Object obj);
	}
}
