/*
 * Passes an HTTP outcome to a response delegate: either a BestHTTP response, or an error with a
 * status code, headers that map names to value lists, and a message.
 */
using System.Collections.Generic;
using BestHTTP;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
    public interface HttpResponseSender
    {
        void SendResponseToDelegate(HttpResponseDelegate responseDelegate, HTTPResponse response);

        void SendErrorToDelegate(HttpResponseDelegate responseDelegate, int statusCode,
            IDictionary<string, List<string>> responseHeaders, string errorMessage);
    }
}
