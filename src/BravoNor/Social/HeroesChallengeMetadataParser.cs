/*
 * Converts HeroesChallengeMetadata to and from JSON with Unity's JsonUtility, swallowing any
 * exception.
 */
using System;
using UnityEngine;

namespace BravoNor.Social
{
	public class HeroesChallengeMetadataParser
	{
		public HeroesChallengeMetadataParser()
		{
		}

		/// <summary>
		/// Returns null when JsonUtility throws, so callers must check for null.
		/// </summary>
		public HeroesChallengeMetadata ParseFromMetadataString(string metadataString)
		{
			try
			{
				return JsonUtility.FromJson<HeroesChallengeMetadata>(metadataString);
			}
			catch (Exception)
			{
				// Case where metadata is sent incorrectly
			}

			return null;
		}

		/// <summary>
		/// Returns an empty string when serialization throws.
		/// </summary>
		public string ParseToMetadataString(HeroesChallengeMetadata metadataObject)
		{
			try
			{
				return JsonUtility.ToJson(metadataObject);
			}
			catch (Exception)
			{
			}

			return string.Empty;
		}
	}
}
