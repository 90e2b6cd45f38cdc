/*
 * Destroys its own GameObject in Awake when any listed target platform matches the current build
 * defines. An empty or missing target list counts as a match.
 */
using BravoNor.Application;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
	public class ExcludeFromProject : MonoBehaviour
	{
		public List<ExclusionTarget> Targets;
		public bool DestroyOnLoad = true;

		public void Awake()
		{
			if (DestroyOnLoad && ShouldExclude(DefineReader.GetInstance()))
			{
				DestroyImmediate(gameObject);
			}
		}

		public bool ShouldExclude(DefineReader defines)
		{
			// No targets means exclude everywhere, so the object is destroyed on every platform
			// while DestroyOnLoad is set.
			if (Targets == null || Targets.Count <= 0)
			{
				return true;
			}

			foreach (ExclusionTarget target in Targets)
			{
				switch (target)
				{
					case ExclusionTarget.Windows:
						if (defines.IsWindows(true))
						{
							return true;
						}
						break;
					case ExclusionTarget.Android:
						if (defines.IsAndroid(true))
						{
							return true;
						}
						break;
					case ExclusionTarget.IOS:
						if (defines.IsIOS(true))
						{
							return true;
						}
						break;
					// An unhandled target only logs a warning, then the loop goes on checking the
					// remaining targets.
					default:
						Debug.LogWarningFormat("Platform exclusion not implemented for platform '{0}'", target);
						break;
				}
			}
			return false;
		}
	}
}
