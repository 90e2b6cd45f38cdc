/*
 * Header provider that adds one fixed batch-identifier header to outgoing requests. A null or
 * empty identifier is rejected when the provider is constructed.
 */
using BravoNor.Multiplayer.Networking;
using System;
using System.Collections.Generic;

namespace BravoNor.NetworkRequest
{
    public class BatchIdentifierWebRequestHeaderProvider : WebRequestHeaderProvider
    {
        public const string HEADER_NAME = "X-Pvzh-Sync-Guid";

        public readonly string BatchIdentifier;

        public BatchIdentifierWebRequestHeaderProvider(string batchIdentifier)
        {
            if (String.IsNullOrEmpty(batchIdentifier))
            {
                throw new ArgumentOutOfRangeException();
            }

            BatchIdentifier = batchIdentifier;
        }

        public void AddHeaders(Dictionary<string, string> headerDictionary)
        {
            // Dictionary.Add throws if the key already exists, so the dictionary must not yet hold
            // this header name.
            headerDictionary.Add(HEADER_NAME, BatchIdentifier);
        }
    }
}
