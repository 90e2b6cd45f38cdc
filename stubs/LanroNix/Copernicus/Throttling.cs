// Stands in for the maker's metrics library LanroNix.Copernicus: where the sampling values and a
// user's sampling key come from.
using System;
using LanroNix.Utilities;

namespace LanroNix.Copernicus
{
	public interface IThrottleProvider
	{
		IThrottle GetThrottle();
	}

	public interface SamplingKeyProvider
	{
		// A number in [0, 1) that places the user among all users.
		double GetSamplingKey();
	}

	// Rolls the key once, so one provider gives the same key for its whole life.
	public class DefaultSamplingKeyProvider : SamplingKeyProvider
	{
		private readonly double samplingKey = new Random().NextDouble();

		public double GetSamplingKey()
		{
			return samplingKey;
		}
	}
}
