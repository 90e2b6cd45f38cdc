/*
 * Reports offers through a callback: a success flag and offer lists keyed by string.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public interface TargetedOffersService
    {
        void GetOffers( Action<bool, IDictionary<string, IList<Offer>>> onCompletion );
    }
}
