using UnityEngine;

namespace BravoNor.PackOpening
{
	/// <summary>
	/// The two endpoints that per-count parameters are blended between.
	/// </summary>
	[System.Serializable]
	public class PackOpeningFatStacksPresentationConfig
	{
		[Header("Small Stackz")]
		public int SmallPackCount;
		public FatStacksParameterizedPresentationConfig ParamsForSmallPackCount;

		[Header("Fat Stackz")]
		public int BigPackCount;
		public FatStacksParameterizedPresentationConfig ParamsForBigPackCount;
	}

	[System.Serializable]
	public class FatStacksParameterizedPresentationConfig
	{
		public float FallTime;
		public float FallStartTimeRange;
		public float LastPackAdditionalDelay; // add this additional time to the second to last (highest) pack so the other packs give the viewer a chance to read the counter

		public float VerticalSpacePercentage; // 1 = full stack as we have it now, .5 = half as much space is used for the entire falling height

		public float RotationVariance;
		public float CardEmissionTime;

		public float BigPackFallDelay;

		/// <summary>
		/// Blends every field at the same alpha; Mathf.Lerp clamps alpha to 0..1.
		/// </summary>
		public static FatStacksParameterizedPresentationConfig Interp(FatStacksParameterizedPresentationConfig a, FatStacksParameterizedPresentationConfig b, float alpha)
		{
			FatStacksParameterizedPresentationConfig interpd = new FatStacksParameterizedPresentationConfig
			{
				FallTime = Mathf.Lerp(a.FallTime, b.FallTime, alpha),
				FallStartTimeRange = Mathf.Lerp(a.FallStartTimeRange, b.FallStartTimeRange, alpha),
				VerticalSpacePercentage = Mathf.Lerp(a.VerticalSpacePercentage, b.VerticalSpacePercentage, alpha),
				RotationVariance = Mathf.Lerp(a.RotationVariance, b.RotationVariance, alpha),
				CardEmissionTime = Mathf.Lerp(a.CardEmissionTime, b.CardEmissionTime, alpha),
				LastPackAdditionalDelay = Mathf.Lerp(a.LastPackAdditionalDelay, b.LastPackAdditionalDelay, alpha),
				BigPackFallDelay = Mathf.Lerp(a.BigPackFallDelay, b.BigPackFallDelay, alpha),
			};

			return interpd;
		}
	}
}
