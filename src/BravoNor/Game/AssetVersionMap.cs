/*
 * Maps app versions to asset-bundle versions, using associations read from JSON. The reader builds
 * the map from an object whose keys each hold a "serverVersion" string and an "appVersions" list.
 * Lookups either test each association with IsMappedToAppVersion or, for FindLastGoodAssociation,
 * compare versions numerically.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using MiniJSON;

namespace BravoNor.Game
{
    public class AssetVersionMap
    {
        private readonly List<AssetVersionAssociation> Associations = new List<AssetVersionAssociation>();

        public void AddAssociation( AssetVersionAssociation association )
        {
            // Insertion order matters, because both lookups favour earlier associations.
            Associations.Add( association );
        }

        public AssetVersionAssociation FindAssociation( string appVersion )
        {
            // Returns the first association, in insertion order, that maps this app version, or
            // null.
            foreach( var association in Associations )
            {
                if( association.IsMappedToAppVersion( appVersion ) )
                {
                    return association;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the association holding the largest listed app version not above the requested
        /// one. For example, with "1.4" requested, A ["1.2","1.5"] and B ["1.3"]: 1.2 picks A, 1.5
        /// is skipped, and 1.3 replaces it with B. System.Version throws on malformed strings, and
        /// "1.4" counts as lower than "1.4.0".
        /// </summary>
        public AssetVersionAssociation FindLastGoodAssociation( string appVersionString )
        {
            System.Version largestAppVersion = null;
            AssetVersionAssociation correctAssetAssociation = null;
            System.Version desiredAppVersion = new System.Version( appVersionString );

            foreach ( var association in Associations )
            {
                foreach ( string appVersionInString in association.AppVersions )
                {
                    var associationAppVersion = new System.Version( appVersionInString );
                    if ( associationAppVersion <= desiredAppVersion )
                    {
                        // The comparison is strict, so when two associations list the same best
                        // version, the earlier one is kept.
                        if ( largestAppVersion == null || associationAppVersion > largestAppVersion )
                        {
                            largestAppVersion = associationAppVersion;
                            correctAssetAssociation = association;
                        }
                    }
                 
                }
            }

            // Null when every listed version is above the requested one, or the map is empty.
            return correctAssetAssociation;
        }
    }

    public class AssetVersionMapReader
    {
        public static AssetVersionMap Read( string text, ChannelLogger logger )
        {
            var map = new AssetVersionMap();
            try
            {
                // Associations are added one by one, so a failure partway keeps those already
                // read. The map is returned either way.
                Deserialize( text, map );
            }
            catch( Exception )
            {
                logger.LogError( "RESOURCE_LOADING", "Invalid asset version map data: " + text );
            }

            return map;
        }

        private static void Deserialize( string text, AssetVersionMap map )
        {
            // Any text that is not an object of objects with these keys and types throws on a cast
            // or a lookup, and Read logs it.
            var json = (Dictionary<string, object>)Json.Deserialize( text );
            foreach( var pair in json )
            {
                var value = (Dictionary<string, object>)pair.Value;
                string serverVersion = (string)value["serverVersion"];
                var appVersions = (List<object>)value["appVersions"];
                // The JSON key is passed as the association's first constructor argument.
                var association = new AssetVersionAssociation( pair.Key, serverVersion, appVersions );
                map.AddAssociation( association );
            }
        }
    }
}
