/*
 * Editable Unity asset holding a single URI string. It is stored under Assets/Resources so it can
 * be loaded by the key CustomUri, its file name without folder or extension.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class CustomAssetBundleUriAsset : ScriptableObject
    {
        public const string CUSTOM_URI_ASSSET_PATH = "Assets/Resources/CustomUri.asset";
        public const string CUSTOM_URI_ASSET_RESOURCEKEY = "CustomUri";

        public string Uri;
    }
}
