/*
 * Adapts an HTTP client built by the injected HttpFactory into a View that implements IHttp, so
 * the view itself can be handed to code that expects IHttp. Each of the four Get/Post overloads
 * asks the factory for a fresh client through CreateWithoutUsingUnity and passes the arguments and
 * the returned Cancelable straight through.
 */
using System.Collections.Generic;
using BravoNor.Multiplayer.Networking;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Draper
{
    public class NotUnityStringPoster: View, IHttp
	{
        [Inject]
        public HttpFactory HttpFactory { private get; set; }

	    /// <summary>
	    /// A new client is requested on every call and none is cached, so HttpFactory must be
	    /// injected before the first request.
	    /// </summary>
	    private IHttp GetHttp()
	    {
	        return HttpFactory.CreateWithoutUsingUnity();
	    }

	    public Cancelable Get(string url, HttpResponseDelegate responseDelegate)
        {
            return GetHttp().Get(url, responseDelegate);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate)
        {
            return GetHttp().Post(url, body, responseDelegate);
        }

        public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            return GetHttp().Post(url, body, responseDelegate, headers);
        }

        public Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
        {
            return GetHttp().Get(url, responseDelegate, headers);
        }
    }
}
