/*
 * Builds an index from scraped bundle data and saves it in either binary or JSON form. The index
 * maps each runtime asset path, with its extension removed, to the bundle that holds it and that
 * extension, and keeps a dependency list for each bundle name. Populate sends each bundle through
 * StoreBundleData, which records the bundle's dependencies and then filters its asset paths by the
 * runtime prefixes before mapping them. Both formats carry the same two dictionaries. JSON
 * property names are matched without regard to case. GetAllDependencies and AssetPathsMap are the
 * lookup side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using FastJsonSerializer;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace BravoNor.Common {

  /// <summary>
  /// Maps asset paths without extension to their bundle, plus each bundle's dependency list.
  /// </summary>
  public class AssetPathsManifest : IBinarySerializable, IFastJsonDeserializable, IFastJsonSerializable {

    public const string FILENAME = "AssetPathsManifest";

    /// <summary>
    /// Key is the asset path without its extension; the value keeps the owning bundle name in Bn
    /// and the stripped extension in Ex.
    /// </summary>
    public Dictionary<string, BundleInfo> BundleNamesByAssetPath = new Dictionary<string, BundleInfo>();
    /// <summary>
    /// Keyed by bundle name; each list is a copy of the scraped bundle's dependencies.
    /// </summary>
    public Dictionary<string, List<string>> BundleNameToDependencies = new Dictionary<string, List<string>>();

#region IBinarySerializable implementation

    public virtual void Write(BinaryWriter writer) {

      // BundleNamesByAssetPath must be written and read first; the two dictionaries are
      // consecutive in the stream with no separator.
      BinarySerializationUtil.WriteDictionary(writer, BinarySerializationUtil.WriteString,
        BinarySerializationUtil.WriteObject, this.BundleNamesByAssetPath);
      // Dependency lists are written as string lists after the asset map, in the order Read
      // expects.
      BinarySerializationUtil.WriteDictionary(writer, BinarySerializationUtil.WriteString,
        BinarySerializationUtil.WriteListString, this.BundleNameToDependencies);

    }

    /// <summary>
    /// Reading merges into the current dictionaries: existing entries stay unless the stream has
    /// the same key.
    /// </summary>
    public virtual void Read(BinaryReader reader) {

      this.BundleNamesByAssetPath = BinarySerializationUtil.ReadDictionary(reader,
        BinarySerializationUtil.ReadString,
        BinarySerializationUtil.ReadObject<BundleInfo>,
        BundleNamesByAssetPath);
      this.BundleNameToDependencies = BinarySerializationUtil.ReadDictionary(reader,
        BinarySerializationUtil.ReadString,
        BinarySerializationUtil.ReadListString, this.BundleNameToDependencies);
    }

    public virtual int TypeCode {
      get {
        return (int) BinarySerializationUtil.BinarySerializationFactory.TypeCode.BravoNor_Common_AssetPathsManifest;
      }
    }
#endregion

#region IFastJsonSerializable implementation

    public virtual object Deserialize(JsonReader reader, JsonConverters converters = null) {
      // A reader that has not started yet reports TokenType None, so it is advanced once to let
      // the StartObject check see the first real token.
      if (reader.TokenType == JsonToken.None) {
        reader.Read();
      }

      ReaderUtil.EnsureToken(JsonToken.StartObject, reader);
      while (reader.Read()) {
        switch (reader.TokenType) {
          case JsonToken.PropertyName: {
            // Upper-casing lets "bundleNamesByAssetPath" and "BundleNamesByAssetPath" both hit the
            // upper-case cases in DeserializeProperty.
            var propertyName = ((string)reader.Value).ToUpperInvariant();

            // Unknown properties are skipped together with their whole value, so extra fields in
            // the JSON do not fail the read.
            if (!this.DeserializeProperty(propertyName, reader, converters))
              reader.Skip();
            break;
          }

          case JsonToken.EndObject: {
            return this;
          }

          // Comments between properties are ignored; any other token at this level, such as a bare
          // value, throws.
          case JsonToken.Comment: break;

          default:
            throw new JsonSerializationException(
              $"Unexpected token when deserializing object: {reader.TokenType}. {ReaderUtil.GetPositionInSource(reader)}");
        }
      }

      // Reached only when the input runs out before the closing brace.
      throw new JsonSerializationException("Unexpected end when deserializing object.");
    }

    /// <summary>
    /// Returns false for names it does not handle so that Deserialize skips them; it is virtual, so
    /// derived classes can add properties.
    /// </summary>
    protected virtual bool DeserializeProperty(string propertyName, JsonReader reader, JsonConverters converters) {
      switch (propertyName) {

        case "BUNDLENAMESBYASSETPATH": {
          // Moves from the property name onto its value. Unlike the binary Read, the result here
          // replaces the dictionary outright.
          reader.Read();
          this.BundleNamesByAssetPath = ReaderUtil.ReadDictionary<BundleInfo>(reader, converters);
          break;
        }

        case "BUNDLENAMETODEPENDENCIES": {
          reader.Read();
          this.BundleNameToDependencies = ReaderUtil.ReadDictionaryListString(reader, converters);
          break;
        }

        default: {
          return false;
        }
      }

      return true;
    }

    public virtual void Serialize(JsonWriter writer) {
      writer.WriteStartObject();
      SerializeProperties(writer);
      writer.WriteEndObject();
    }

    protected virtual void SerializeProperties(JsonWriter writer) {

      // A null dictionary leaves the property out entirely, and reading that JSON back keeps the
      // field's current value.
      if (BundleNamesByAssetPath != null) {
        writer.WritePropertyName("BundleNamesByAssetPath");

        writer.WriteStartObject();
        foreach (var p7 in BundleNamesByAssetPath) {
          writer.WritePropertyName(System.Convert.ToString(p7.Key));
          p7.Value.Serialize(writer);
        }

        writer.WriteEndObject();
      }

      if (BundleNameToDependencies != null) {
        writer.WritePropertyName("BundleNameToDependencies");

        writer.WriteStartObject();
        foreach (var p8 in BundleNameToDependencies) {
          writer.WritePropertyName(System.Convert.ToString(p8.Key));

          // Each dependency list becomes a JSON array, for example "ui": ["common", "fonts"].
          writer.WriteStartArray();
          foreach (var dependency in p8.Value) {
            writer.WriteValue(dependency);
          }
          writer.WriteEndArray();

        }

        writer.WriteEndObject();
      }

    }

#endregion

    /// <summary>
    /// Returns the live dictionary, so changes made through it alter the manifest.
    /// </summary>
    public Dictionary<string, BundleInfo> AssetPathsMap
    {
      get
      {
        return this.BundleNamesByAssetPath;
      }
    }

    /// <summary>
    /// An unknown bundle gets a fresh empty list; a known one returns the stored list itself, so
    /// changes to it alter the manifest.
    /// </summary>
    public List<string> GetAllDependencies(string bundleName)
    {
      List<string> result;
      if (this.BundleNameToDependencies.TryGetValue(bundleName, out result))
      {
        return result;
      }
      return new List<string>();
    }

    /// <summary>
    /// Order matters: when several bundles hold the same asset path, the earlier bundle keeps it. A
    /// repeated bundle name throws partway through, and the bundles already stored stay in place.
    /// </summary>
    public void Populate(IEnumerable<ScrapedBundleData> bundles)
    {
      foreach (var bundle in bundles)
      {
        this.StoreBundleData(bundle);
      }
    }

    /// <summary>
    /// Prefix match on the start of the path: "Assets/Scenes/Main.unity" is kept, while
    /// "Assets/Scenes2/x.unity" also matches since no separator is required.
    /// </summary>
    static readonly string[] PathsUsedAtRuntime =
    {
      "Assets/config", "Assets/Ship", "Assets/Scenes",
      "Assets/Resources", "Assets/InGameArt/animations/Quests"
    };

    private void StoreBundleData(ScrapedBundleData bundle)
    {
      // Throws if the same bundle name is stored twice.
      this.BundleNameToDependencies.Add(bundle.Name, new List<string>(bundle.Dependencies));

      // Dependencies are stored first, so a duplicate bundle name throws before any of its paths
      // are mapped.
      this.MapAssetPathsToBundle(bundle);
    }

    private void MapAssetPathsToBundle(ScrapedBundleData bundle)
    {
      foreach (var assetPath in bundle.IncludedAssetPaths)
      {
        // Only paths under the runtime prefixes are indexed; for example, "Assets/Editor/x.png" is
        // dropped.
        var include = ShouldIncludeAsset(assetPath);
        if (include)
        {
          this.MapAssetPathToBundle(bundle, assetPath);
        }
      }
    }

    private void MapAssetPathToBundle(ScrapedBundleData bundle, string assetPath)
    {
      // Path.GetExtension keeps the leading dot, so "Assets/Ship/Hull.prefab" gives ".prefab" and
      // is keyed as "Assets/Ship/Hull".
      var extension = Path.GetExtension(assetPath);
      if (string.IsNullOrEmpty(extension))
      {
        // Paths without an extension, such as folder entries, are logged as errors and not mapped.
        UnityEngine.Debug.LogErrorFormat("Weird extensionless path: {0}", assetPath);
        return;
      }
      // Replace removes every occurrence of the extension, not just the trailing one:
      // "Assets/a.png/b.png" becomes "Assets/a/b".
      var assetPathNoExt = assetPath.Replace(extension, string.Empty);
      var bundleInfo = new BundleInfo
      {
        Bn = bundle.Name,
        Ex = extension,
      };

      // The first bundle to claim a path wins; later ones only log a warning.
      if (this.BundleNamesByAssetPath.ContainsKey(assetPathNoExt))
      {
        // The warning names the bundle that already owns the path.
        UnityEngine.Debug.LogWarning("Trying to add multiple copies of " + assetPathNoExt + " also included in " + this.BundleNamesByAssetPath[assetPathNoExt].Bn);
      }
      else
      {
        this.BundleNamesByAssetPath.Add(assetPathNoExt, bundleInfo);
      }
    }

    private static bool ShouldIncludeAsset(string path)
    {
      foreach (var goodPath in PathsUsedAtRuntime)
      {
        // StartsWith(string) compares case-sensitively under the current culture, so
        // "assets/ship/x.png" does not match "Assets/Ship".
        if (!path.StartsWith(goodPath)) continue;
        return true;
      }
      return false;
    }
  }
}
