/*
 * Contract for supplying string attributes as a dictionary through GetAttributes.
 */
using System.Collections.Generic;

namespace BravoNor.Draper
{
	public interface DraperAttributesProviderInterface
	{
		Dictionary<string, string> GetAttributes();
	}
}
