/*
 * Wrapper around the list of IdentityData rows that the lookup completion signal carries.
 */
using System.Collections.Generic;

namespace BravoNor.Identity
{
	public class IdentityDataSet
	{
		public List<IdentityData> DataSet;
	}
}
