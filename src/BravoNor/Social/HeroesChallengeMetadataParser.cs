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
		/// Malformed input returns null instead of throwing; the caller then cancels the challenge.
		/// </summary>
		public HeroesChallengeMetadata ParseFromMetadataString(string metadataString)
		{
			try
			{
				var metadataObj = JsonUtility.FromJson<HeroesChallengeMetadata>(metadataString);
				return metadataObj;
			}
			catch (Exception)
			{
				// Case where metadata is sent incorrectly
			}

			return null;
		}

		public string ParseToMetadataString(HeroesChallengeMetadata metadataObject)
		{
			try
			{
				var jsonString = JsonUtility.ToJson(metadataObject);
				return jsonString;
			}
			catch (Exception)
			{
			}

			// An empty string means serialization failed.
			return string.Empty;
		}
	}
}
