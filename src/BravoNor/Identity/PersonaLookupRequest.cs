/*
 * JSON body of the persona lookup request, listing the persona ids to look up.
 */
using System.Collections.Generic;

namespace BravoNor.Identity
{
	public class PersonaLookupRequest
	{
		public List<string> personaIds;
	}
}
