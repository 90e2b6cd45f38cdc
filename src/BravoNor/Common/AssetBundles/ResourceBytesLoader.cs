/*
 * Loads a text asset through the injected ResourceLoader and returns its raw bytes, or null when
 * nothing is found.
 */
using UnityEngine;

namespace BravoNor.Common.AssetBundles
{
    public class ResourceBytesLoader : BytesLoader
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        public byte[] Load(string id)
        {
            TextAsset data = this.ResourceLoader.LoadResource<TextAsset>(id);

            return data != null ? data.bytes : null;
        }
    }
}
