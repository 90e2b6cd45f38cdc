/*
 * Lists each location string that holds new-card data for a card id.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Inventory
{
	public interface NewCardDataLocationProvider
	{
		IEnumerable<String> GetAllCardLocations (int cardId);
	}
}
